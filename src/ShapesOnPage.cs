/*
 * Builds a text report of the shapes on the active Visio page, or on every page of the active
 * document, and writes it line by line to an OutputDialog. Control runs from a check for an open
 * window, through a registration call and an options dialog, into a page loop and a nested shape
 * loop. Inside the loop, registry flags read after the options dialog closes decide which shape
 * properties are printed. A single string is rebuilt for each printed property, and a running
 * shape total is printed at the end in document mode.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Visio;
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable CA1822 // Mark members as static

namespace ELRITRA
{
    /// <summary>
    /// Holds one static entry point; pageOrDoc set to true scans the whole document, and false
    /// scans only the active page.
    /// </summary>
    class ShapesOnPage
    {

        // Do the operation.
        public static void DoShapesOnPageOrDocCommon(bool pageOrDoc)
        {
            // Check the document has been implemented.
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                // With no active window the method stops here, before the registration call and
                // before any output form exists.
                MessageBox.Show("No document to analyse.");
                return; // Leave the sub.
            }

            // Is ELRITRA registered, in delay, or not registered?
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            // Get an Output form.
            OutputDialog OD = new OutputDialog();
            // The dialog is shown before the options form, so a cancel still leaves a visible
            // window that explains what happened.
            OD.Text = "Shapes report";
            // Excel, stop and save-text are disabled while the report runs; only save-text is
            // turned back on, and only when the report reaches its end.
            OD.EnableExcelButton(false);
            OD.EnableStopButton(false);
            OD.EnableOutputSaveTextButton(false);
            OD.Show();
            OD.BringToFront();

            // Variables.
            int StartIndex;
            // StartIndex and EndIndex are inclusive 1-based page indexes for the Visio Pages
            // collection.
            int EndIndex;

            // Get the document.
            Microsoft.Office.Interop.Visio.Document D = Globals.ThisAddIn.Application.ActiveDocument;

            // Set the range of pages to scan.
            int PageIndex = Globals.ThisAddIn.Application.ActivePage.Index;
            // By default the range is the single active page, for example 3 to 3 when the third
            // page is active.
            StartIndex = PageIndex; EndIndex = PageIndex;

            // What are we doing document or pages?
            if (pageOrDoc)
            {
                // Do the whole document.
                StartIndex = 1; EndIndex = D.Pages.Count;
            }

            // Set options.
            ShapesOnPageOptionsForm SOPO = new ShapesOnPageOptionsForm();
            // ShowDialog blocks, so the page loop cannot start until the options form is closed.
            DialogResult DR = SOPO.ShowDialog();

            // Check for cancel.
            if (DR == DialogResult.Cancel)
            {
                // On cancel the report stops with only this line, and the save-text button stays
                // disabled.
                OD.OutputTextnl("Shapes report cancelled.");
                return; // Leave the sub.
            }

            // Every flag is read here, after the options form has closed, so each reflects
            // whatever the registry holds at this point; each read passes true as its last
            // argument.
            bool ItemCount = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "ItemCount", true);
            bool masterNameU = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "masterNameU", true);
            bool masterName = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "masterName", true);
            bool nameU = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "nameU", true);
            bool name = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "name", true);
            bool index = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "index", true);
            bool ID = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "id", true);
            bool NameID = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "nameID", true);
            bool UniqueID = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "uniqueID", true);
            bool GroupStatus = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "groupStatus", true);
            bool layers = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "layers", true);
            bool LangID = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "langID", true);
            bool ShapeText = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "shapeText", true);
            // LeadInText only adds a label such as "   NameU = " in front of each value; the
            // group-status lines carry their own fixed wording either way.
            bool LeadInText = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "leadInText", true);

            // Variables.
            int totalShapesCount = 0;
            // s is reused for every property line, and each block sets it back to "" before
            // building its line.
            string s;

            // Iterate through the pages.
            for (int i = StartIndex; i <= EndIndex; i++)
            {
                // For each page, get the shapes collection.

                // Get the page.
                Page P = D.Pages.get_ItemU(i);

                // Output.
                if (pageOrDoc)
                {
                    // The page header is written only in document mode; a single-page report
                    // starts directly with the shapes.
                    OD.OutputTextnl("Page " + P.Name);
                }

                // Get the shapes collection.
                Shapes SS = P.Shapes;

                // Check if we have any shapes.
                if (SS.Count > 0)
                {
                    // The total covers only the pages in the scanned range and is printed only in
                    // document mode; a page with no shapes adds nothing and prints nothing beyond
                    // its header.
                    totalShapesCount += SS.Count;

                    // Iterate through the shape collection.
                    for (int j = 1; j <= SS.Count; j++)
                    {
                        // Get the shape.
                        Shape S = SS.get_ItemU(j);

                        // The item number is the 1-based position in the page's Shapes collection,
                        // printed as for example "3:".
                        if (ItemCount)
                        {
                            // Output.
                            OD.OutputTextnl(System.Convert.ToString(j) + ":");
                        }

#pragma warning disable IDE0017 // Simplify object initialization
                        // Each property block follows the same pattern: an optional lead-in, then
                        // the value in a try, then "?" if reading the value throws.
                        if (masterNameU)
                        {
                            // Master NameU.
                            s = "";

                            if (LeadInText)
                            {
                                s = "   MasterU = ";
                            }

                            // A shape with no master makes the Master access fail here, so the
                            // line prints as "   MasterU = ?" and the shape loop goes on.
                            try
                            {
                                s = s + S.Master.NameU;
                            }
                            catch (Exception)
                            {
                                s = s + "?";
                            }

                            // Output.
                            OD.OutputTextnl(s);
                        }

                        // This is the same as the block above but uses Master.Name rather than
                        // Master.NameU.
                        if (masterName)
                        {
                            // Master Name.
                            s = "";

                            if (LeadInText)
                            {
                                s = "   Master = ";
                            }

                            try
                            {
                                s = s + S.Master.Name;
                            }
                            catch (Exception)
                            {
                                s = s + "?";
                            }

                            // Output.
                            OD.OutputTextnl(s);
                        }

                        // For example, a shape whose NameU is "Sheet.3" prints "   NameU =
                        // Sheet.3" with lead-in text, or just "Sheet.3" without it.
                        if (nameU)
                        {
                            // Name U.
                            s = "";

                            if (LeadInText)
                            {
                                s = "   NameU = ";
                            }

                            try
                            {
                                s = s + S.NameU;
                            }
                            catch (Exception)
                            {
                                s = s + "?";
                            }

                            // Output.
                            OD.OutputTextnl(s);
                        }

                        // Name is read separately from NameU, so both lines can appear for the
                        // same shape, and each falls back to "?" on its own.
                        if (name)
                        {
                            // Name.
                            s = "";

                            if (LeadInText)
                            {
                                s = "   Name = ";
                            }

                            try
                            {
                                s = s + S.Name;
                            }
                            catch (Exception)
                            {
                                s = s + "?";
                            }

                            // Output.
                            OD.OutputTextnl(s);
                        }

                        // The LangID cell is read by its universal name, and its FormulaU string
                        // is printed rather than an evaluated result.
                        if (LangID)
                        {
                            // LangID.
                            s = "";

                            if (LeadInText)
                            {
                                s = "   LangID = ";
                            }

                            try
                            {
                                // If the cell cannot be read, the catch turns the line into the
                                // lead-in followed by "?".
                                s = s + S.get_CellsU("LangID").FormulaU;
                            }
                            catch (Exception)
                            {
                                s = s + "?";
                            }

                            // Output.
                            OD.OutputTextnl(s);

                        }

                        // Index is converted to a string so that it can be joined to the lead-in
                        // text.
                        if (index)
                        {
                            // Index.
                            s = "";

                            if (LeadInText)
                            {
                                s = "   Index = ";
                            }

                            try
                            {
                                s = s + System.Convert.ToString(S.Index);
                            }
                            catch (Exception)
                            {
                                s = s + "?";
                            }

                            // Output.
                            OD.OutputTextnl(s);
                        }

                        // ID is converted to a string here in the same way as Index above.
                        if (ID)
                        {
                            // ID.
                            s = "";

                            if (LeadInText)
                            {
                                s = "   ID = ";
                            }

                            try
                            {
                                s = s + System.Convert.ToString(S.ID);
                            }
                            catch (Exception)
                            {
                                s = s + "?";
                            }

                            // Output.
                            OD.OutputTextnl(s);
                        }

                        // NameID is appended directly, since it is already a string.
                        if (NameID)
                        {
                            // Name ID.
                            s = "";

                            if (LeadInText)
                            {
                                s = "   NameID = ";
                            }

                            try
                            {
                                s = s + S.NameID;
                            }
                            catch (Exception)
                            {
                                s = s + "?";
                            }

                            // Output.
                            OD.OutputTextnl(s);
                        }

                        // get_UniqueID is called with 0, and any exception from it prints "?" in
                        // place of the value.
                        if (UniqueID)
                        {
                            // Unique ID.
                            s = "";

                            if (LeadInText)
                            {
                                s = "   UniqueID = ";
                            }

                            try
                            {
                                s = s + S.get_UniqueID(0);
                            }
                            catch (Exception)
                            {
                                s = s + "?";
                            }

                            // Output.
                            OD.OutputTextnl(s);
                        }

                        // Shape text goes into one output line, so any line breaks in the text
                        // carry over into the report.
                        if (ShapeText)
                        {
                            // Text.
                            s = "";

                            if (LeadInText)
                            {
                                s = "   Shape text = ";
                            }

                            try
                            {
                                s = s + S.Text;
                            }
                            catch (Exception)
                            {
                                s = s + "?";
                            }

                            // Output.
                            OD.OutputTextnl(s);
                        }

                        // No lead-in flag applies here; when no listed type matches and the shape
                        // is not a container, s stays "" and nothing is written.
                        if (GroupStatus)
                        {
                            // Shape type.
                            s = "";

                            // These are separate ifs rather than else-ifs, so if more than one
                            // test matched, the later message would replace the earlier one.
                            if (S.Type == 32)
                            {
                                s = "   Shape is a bitmap";
                            }
                            if (S.Type == 6)
                            {
                                s = "   Shape is a document";
                            }
                            // The foreign-object and group tests compare against the library enum,
                            // cast to short to match the type of S.Type.
                            if (S.Type == (short)VisShapeTypes.visTypeForeignObject)
                            {
                                s = "   Shape is a foreign object";
                            }
                            if (S.Type == (short)VisShapeTypes.visTypeGroup)
                            {
                                s = "   Shape is a group";
                            }
                            if (S.Type == 5)
                            {
                                s = "   Shape is a guide";
                            }
                            if (S.Type == 64)
                            {
                                s = "   Shape is an ink object";
                            }
                            if (S.Type == 0)
                            {
                                s = "   Shape is an invalid object";
                            }
                            if (S.Type == 1024)
                            {
                                s = "   Shape is a control";
                            }
                            if (S.Type == 512)
                            {
                                s = "   Shape is an embedded object";
                            }
                            if (S.Type == 256)
                            {
                                s = "   Shape is a link";
                            }
                            if (S.Type == 16)
                            {
                                s = "   Shape is a metafile";
                            }
                            if (S.Type == 1)
                            {
                                s = "   Shape is a page";
                            }

                            // The container note is appended after the type text; if no type
                            // matched, the output starts with the newline, giving a blank line
                            // before "   Shape is a container".
                            if (S.ContainerProperties != null)
                            {
                                s = s + "\n   Shape is a container";
                            }

                            // Output.
                            if (s != "")
                            {
                                OD.OutputTextnl(s);
                            }
                        }


                        // Layer names are joined in order from 1 to LayerCount, so a shape on
                        // layers A and B prints "   Layers = A, B".
                        if (layers)
                        {
                            // Layers.
                            s = "";

                            // layerNames is kept apart from s so that the lead-in is added only
                            // once the whole list has been built.
                            string layerNames = "";

                            try
                            {
                                // A shape with no layers skips the block, leaves s empty, and
                                // writes no line.
                                if (S.LayerCount > 0)
                                {
                                    for (int k = 1; k <= S.LayerCount; k++)
                                    {
                                        // The first name is stored bare and each later name is
                                        // added after ", ", so the list never begins with a
                                        // separator.
                                        if (layerNames == "")
                                        {
                                            layerNames = S.get_Layer((short)k).Name;
                                        }
                                        else
                                        {
                                            layerNames = layerNames + ", " + S.get_Layer((short)k).Name;
                                        }
                                    } // Next k

                                    // s is set only after the loop finishes, so a failure partway
                                    // through the loop leaves s empty.
                                    if (layerNames != "")
                                    {
                                        if (LeadInText)
                                        {
                                            s = "   Layers = ";
                                        }

                                        s = s + layerNames;
                                    }
                                }
                            }
                            catch
                            {
                            }

                            // Output.
                            if (s != "")
                            {
                                // The catch above is empty, so a shape whose layers cannot be read
                                // simply gets no layers line.
                                OD.OutputTextnl(s);
                            }
                        } // Pagelayers

                    } // shape loop
                } // Check shape count & pages don't have shapes.
            } // page loop

            // If doing the document.
            if (pageOrDoc)
            {
                // The total is the sum of SS.Count over every page in the document, for example 4
                // + 0 + 7 = 11 for three pages.
                OD.OutputTextnl("Document shape count = " + System.Convert.ToString(totalShapesCount));
            }

            // Finished.
            OD.OutputTextnl("Shapes report finished.");

            // Output.
            OD.EnableOutputSaveTextButton(true);

#pragma warning restore IDE0017 // Simplify object initialization
        }
    }
}
