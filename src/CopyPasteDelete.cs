/*
 * Copies and pastes parts of Visio ShapeSheets between the document sheet, the active page's sheet
 * and selected shapes: Shape Data, User-defined cells, Actions, page Layers, Connection Points,
 * Geometry and the text transform cells. Each copy command clears one list in MyGlobalData and
 * appends strings to it in a fixed order, usually a count header followed by names and cell
 * formulas. The matching paste reads that list back by index from 0 in the same order, so a copy
 * layout and its paste layout must always change together. Rows and Geometry sections are pasted
 * after whatever the target already has rather than replacing it, while Layers are matched by name
 * and the text transform cells are overwritten. Every paste and delete command wraps its edits in
 * one undo scope, and a completion popup appears only when the CopyPastePopup registry value is
 * "True".
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Holds only static command methods and their helpers. The copied data lives in MyGlobalData,
    /// one list per kind of data. The pastes here only read that list, and the next copy of the
    /// same kind clears and refills it, so one copy can be pasted onto several targets in turn.
    /// </summary>
    class CopyPasteDelete
    {
        // Copy a shape data rowset
        public static void CopyShapeDataCommon(Visio.Shape shpObj, string sheetKind)
        {
            // Clearing first means the list holds only this copy. The layout appended below is the
            // row count, the cell count, then for each row its universal name, its local name and
            // one formula per cell. For example, 2 rows of 3 cells give 2 + 2 × (2 + 3) = 12
            // entries.
            MyGlobalData.DoPropertiesClearAll();
            short usedCount = shpObj.get_RowCount((short)Visio.VisSectionIndices.visSectionProp);
            // The cell count of row 0 is used as the width of every row, so all rows are saved
            // with the same number of formula entries.
            short maxColumns = shpObj.get_RowsCellCount((short)Visio.VisSectionIndices.visSectionProp, 0);
            string entry;

            MyGlobalData.DoPropertiesAdd(Convert.ToString(usedCount));
            MyGlobalData.DoPropertiesAdd(Convert.ToString(maxColumns));

            for (short r = 0; r < usedCount; r++)
            {
                // Row names are read through cell 0 because a row's names belong to the row as a
                // whole. Both the universal and the local name are kept so the paste can restore a
                // local name that differs from the universal one.
                entry = shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionProp, r, 0).RowNameU;
                MyGlobalData.DoPropertiesAdd(entry);
                entry = shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionProp, r, 0).RowName;
                MyGlobalData.DoPropertiesAdd(entry);
                for (short c = 0; c < maxColumns; c++)
                {
                    try
                    {
                        // A formula that cannot be read is stored as an empty string. This way
                        // every row still adds exactly maxColumns entries, and the paste's index
                        // arithmetic stays aligned with the rows.
                        entry = shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionProp, r, c).Formula;
                    }
                    catch
                    {
                        entry = "";
                    }
                    MyGlobalData.DoPropertiesAdd(entry);
                }
            }

            return;
        }

        // Paste a shape data rowset
        public static void PasteShapeDataCommon(Visio.Shape shpObj, string sheetKind)
        {
            // Start add rows at this row
            short shpStart = 0;

            // Check if this shape contains a shape data section, create if needed
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionProp, 0) == 0)
            {
                // Create the shape data section
                try
                {
                    // If the section cannot be created, only a message is shown. shpStart stays 0,
                    // and the row and cell writes below are still tried, each inside its own try.
                    shpObj.AddSection((short)Visio.VisSectionIndices.visSectionProp);
                }
                catch
                {
                    MessageBox.Show("Exception creating Shape Data section");
                }
            }
            else
            {
                // Shape data section already exists; append to existing rows
                shpStart = shpObj.get_RowCount((short)Visio.VisSectionIndices.visSectionProp);
            }

            // Get the data
            short readIndex = 0;
            // The two header entries come first, and after them readIndex points at the first
            // row's universal name. If the target already has 4 rows, shpStart is 4, and 2 saved
            // rows are added at indexes 4 and 5.
            int savedRowCount = Convert.ToInt16(MyGlobalData.DoPropertiesGet(readIndex++));
            int savedColumnCount = Convert.ToInt16(MyGlobalData.DoPropertiesGet(readIndex++));

            // Add the rows and data
            for (short ir = 0; ir <= savedRowCount - 1; ir++)
            {
                string nameU = MyGlobalData.DoPropertiesGet(readIndex++);
                string name = MyGlobalData.DoPropertiesGet(readIndex++);

                // Add a row
                try
                {
                    // shpStart + ir is the current end of the section as long as every earlier
                    // AddRow succeeded, so pasted rows keep their saved order after the target's
                    // own rows. If AddRow fails, only a message is shown, and the name writes
                    // still aim at that index.
                    shpObj.AddRow((short)Visio.VisSectionIndices.visSectionProp, (short)(shpStart + ir), (short)Visio.VisRowTags.visTagDefault);
                }
                catch
                {
                    MessageBox.Show("Exception adding row");
                }
                // Set name
                try
                {
                    // Shape Data rows get the universal name first. The local name is written
                    // afterward only when the saved pair differs, so a row whose two names matched
                    // gets a single name write.
                    shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionProp, (short)(shpStart + ir), 0).RowNameU = nameU;
                }
                catch
                {
                    MessageBox.Show("Exception setting row " + Convert.ToString(shpStart + ir) + " nameU to " + nameU);
                }

                // If label was different than name, set label
                if (name != nameU)
                {
                    try
                    {
                        shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionProp, (short)(shpStart + ir), 0).RowName = name;
                    }
                    catch
                    {
                        MessageBox.Show("Exception setting row " + Convert.ToString(shpStart + ir) + " name to " + name);
                    }
                }
                // This first pass writes no cells. It only moves readIndex past the row's
                // savedColumnCount formulas, so the next iteration reads the next row's names.
                for (short ic = 0; ic <= savedColumnCount - 1; ic++)
                {
                    MyGlobalData.DoPropertiesGet(readIndex++);
                }
            }

            // The second pass restarts at index 0 and skips the two header entries. As a result,
            // every pasted row and its names exist before any formula is written, including
            // formulas that refer to rows later in the saved list.
            readIndex = 0;
            // Skip the data
            readIndex++;
            readIndex++;

            // Set the data
            for (short ir0 = 0; ir0 <= savedRowCount - 1; ir0++)
            {
                // Skip Name data
                readIndex++;
                // Each row's universal and local names were used in the first pass, so both are
                // skipped here to reach that row's formulas.
                readIndex++;

                // Set the row data
                for (short ic = 0; ic <= savedColumnCount - 1; ic++)
                {
                    // Get the data
                    string savedFormula = MyGlobalData.DoPropertiesGet(readIndex++);

                    // Paste the cell
                    // Formula is tried first; if it fails; use Value instead
                    // Formula for text or empty cell generates an exception
                    // Value for formula or empty cell generates an exception
                    try
                    {
                        shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionProp, (short)(shpStart + ir0), ic).Formula = "=" + savedFormula;
                    }
                    catch
                    {
                        try
                        {
                            shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionProp, (short)(shpStart + ir0), ic).set_Result("", Convert.ToDouble(savedFormula));
                        }
                        catch
                        { }
                    }
                }
            }

            return;
        }

        // Copy document-level shape data
        public static void DoDocCopyShapeData()
        {
            // With no active document there is no document sheet to read, so the command ends
            // after a message.
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to copy from.");
                return;
            }

            // The document's own ShapeSheet is handled as a Shape. This lets one copy routine
            // serve documents, pages and shapes alike.
            Visio.Shape shpObj = (Globals.ThisAddIn.Application.ActiveDocument.DocumentSheet);

            // Check if this shape contains a section
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionProp, 0) == 0)
            {
                MessageBox.Show("No shape data to copy.");
                return;
            }

            // Whatever Shape Data was copied before, from any source, is replaced, because the
            // common routine clears the Properties list first.
            CopyShapeDataCommon(shpObj, "document");

            // The popup appears only when the registry value is exactly "True". The default
            // "False", any other text, or "true" in another case all suppress it.
            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Copy done.");
            }

            return;
        }// End of DoDocCopyShapeData

        // Paste document-level shape data
        public static void DoDocPasteShapeData()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to paste to.");
                return;
            }

            // An empty Properties list ends the command before any undo scope is opened, so
            // nothing is recorded for undo.
            if (MyGlobalData.GetPropertiesSize() == 0)
            {
                MessageBox.Show("No data to paste.");
                return;
            }

            // Runs before BeginUndoScope, outside the undo step that the paste creates.
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            // BeginUndoScope returns an id that must be given back to EndUndoScope. Everything the
            // paste adds between the two calls then undoes as one step with this name. Passing
            // true to EndUndoScope keeps the changes instead of discarding them.
            int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste document shapedata");

            // The target is the document sheet, and the new rows are appended after any it already
            // has.
            PasteShapeDataCommon(Globals.ThisAddIn.Application.ActiveDocument.DocumentSheet, "document");

            Globals.ThisAddIn.Application.EndUndoScope(id, true);

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Paste done.");
            }

            return;
        }// End of DoDocPasteShapeData

        // Copy page-level shape data
        public static void DoPageCopyShapeData()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to copy from.");
                return;
            }

            // The source is the PageSheet of the application's active page, that is, the page
            // shown in the active window.
            Visio.Shape shpObj = (Globals.ThisAddIn.Application.ActivePage.PageSheet);

            // Check if this shape contains a section
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionProp, 0) == 0)
            {
                MessageBox.Show("No shape data to copy.");
                return;
            }

            // Fills the same Properties list as the document and shape copies, so page data can
            // later be pasted to a document, a page or shapes.
            CopyShapeDataCommon(shpObj, "page");

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Copy done.");
            }

            return;
        }// End of DoPageCopyShapeData

        // Paste page-level shape data
        public static void DoPagePasteShapeData()
        {
            // Make sure there is a document to paste to
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to paste to.");
                return;
            }

            // The page paste shares the Properties list with the document and shape pastes, so it
            // pastes whichever Shape Data copy was made last.
            if (MyGlobalData.GetPropertiesSize() == 0)
            {
                MessageBox.Show("No data to paste.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste page shapedata");

            // Rows are appended to the active page's PageSheet after any it already has.
            PasteShapeDataCommon(Globals.ThisAddIn.Application.ActivePage.PageSheet, "page");

            Globals.ThisAddIn.Application.EndUndoScope(id, true);

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Paste done.");
            }

            return;
        }// End of DoPagePasteShapeData

        // Copy shape data from shape
        public static void DoShapeCopyShapeData()
        {
            // Check if a document exists
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to copy from.");
                return;
            }

            // Target MUST BE a shape
            Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            // Copying needs exactly one source shape. Zero or several selected shapes end the
            // command with a message.
            if (selObj.Count != 1)
            {
                MessageBox.Show("Select one shape to copy shapedata from.");
                return;
            }
            // Selection is indexed from 1, so selObj[1] is the single selected shape.
            Visio.Shape shpObj = selObj[1];
            // Check if this shape contains a section
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionProp, 0) == 0)
            {
                MessageBox.Show("No shape data to copy.");
                return;
            }

            CopyShapeDataCommon(shpObj, "shape");

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Copy done.");
            }

            return;
        }// End of DoShapeCopyShapeData

        // Paste shape data to shape(s)
        public static void DoShapePasteShapeData()
        {
            // Check if a document exists
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to paste to.");
                return;
            }

            // Target MUST BE one or more shape(s)
            Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            // Pasting accepts any number of selected shapes, but at least one.
            if (selObj.Count < 1)
            {
                MessageBox.Show("Select one or more shapes to paste to.");
                return;
            }

            // Check if there is data to paste
            if (MyGlobalData.GetPropertiesSize() == 0)
            {
                MessageBox.Show("No shape data to paste.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste shape shapedata");

            // Every selected shape receives the same rows, because PasteShapeDataCommon starts
            // reading the list at index 0 on each call. With 3 shapes selected, each one gets its
            // own appended copy of the rows, all inside the one undo scope.
            for (int i = 1; i <= selObj.Count; i++)
            {
                PasteShapeDataCommon(selObj[(short)i], "shape");
            }

            Globals.ThisAddIn.Application.EndUndoScope(id, true);

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Paste done.");
            }

            return;
        }// End of DoShapePasteShapeData

        // Delete shape data from selected shapes
        public static void DoShapeDeleteShapeData()
        {
            // Check if a document exists
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document.");
                return;
            }

            // Target MUST BE one or more shape(s)
            Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (selObj.Count < 1)
            {
                MessageBox.Show("Select one or more shapes to delete data from.");
                return;
            }

            // Deleting reads nothing from MyGlobalData, so unlike paste, it has no check for
            // copied data.
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            // Go delete
            int id = Globals.ThisAddIn.Application.BeginUndoScope("Delete shape shapedata");
            for (int i = 1; i <= selObj.Count; i++)
            {
                Visio.Shape shpObj = selObj[(short)i];
                try
                {
                    // Each shape is cleared on its own. An exception from one shape is swallowed,
                    // and the loop moves on to the next shape.
                    DeleteSectionRows(shpObj, (short)Visio.VisSectionIndices.visSectionProp);
                }
                catch
                { }
            }
            Globals.ThisAddIn.Application.EndUndoScope(id, true);

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Data delete done.");
            }

            return;
        }// End of DoShapeDeleteShapeData

        // Copy a user-defined data rowset
        public static void CopyUserDefinedDataCommon(Visio.Shape shpObj, string sheetKind)
        {
            // Uses the same layout as the Shape Data copy, but in the separate UserDefined list. A
            // Shape Data copy and a User-defined copy can therefore be held at the same time.
            MyGlobalData.DoUserDefinedClearAll();
            short usedCount = shpObj.get_RowCount((short)Visio.VisSectionIndices.visSectionUser);
            short maxColumns = shpObj.get_RowsCellCount((short)Visio.VisSectionIndices.visSectionUser, 0);
            string entry;

            MyGlobalData.DoUserDefinedAdd(Convert.ToString(usedCount));
            MyGlobalData.DoUserDefinedAdd(Convert.ToString(maxColumns));

            for (short r = 0; r < usedCount; r++)
            {
                // Row names are read through each row's visUserValue cell. Any cell of a row
                // reports that row's names.
                entry = shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionUser, r, (short)Visio.VisCellIndices.visUserValue).RowNameU;
                MyGlobalData.DoUserDefinedAdd(entry);
                entry = shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionUser, r, (short)Visio.VisCellIndices.visUserValue).RowName;
                MyGlobalData.DoUserDefinedAdd(entry);
                for (short c = 0; c < maxColumns; c++)
                {
                    try
                    {
                        entry = shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionUser, r, c).Formula;
                    }
                    catch
                    {
                        entry = "";
                    }
                    MyGlobalData.DoUserDefinedAdd(entry);
                }
            }

            return;
        }// End of CopyUserDefinedDataCommon

        // Paste a user-defined data rowset
        public static void PasteUserDefinedDataCommon(Visio.Shape shpObj, string sheetKind)
        {
            // Start add rows at this row
            short shpStart = 0;

            // Check if this shape contains a user-defined data section, create if needed
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionUser, 0) == 0)
            {
                // Create the user-defined data section
                try
                {
                    shpObj.AddSection((short)Visio.VisSectionIndices.visSectionUser);
                }
                catch
                {
                    MessageBox.Show("Exception creating User-defined data section");
                }
            }
            else
            {
                // User-defined data section already exists; append to existing rows
                shpStart = shpObj.get_RowCount((short)Visio.VisSectionIndices.visSectionUser);
            }

            // Get the data
            short readIndex = 0;
            // Unlike the Shape Data paste, each row is added, named and filled with formulas in a
            // single pass. readIndex therefore moves through names and formulas strictly in list
            // order.
            int savedRowCount = Convert.ToInt16(MyGlobalData.DoUserDefinedGet(readIndex++));
            int savedColumnCount = Convert.ToInt16(MyGlobalData.DoUserDefinedGet(readIndex++));

            // Add the rows and data
            for (short ir = 0; ir <= savedRowCount - 1; ir++)
            {
                string nameU = MyGlobalData.DoUserDefinedGet(readIndex++);
                string name = MyGlobalData.DoUserDefinedGet(readIndex++);

                // Add a row
                try
                {
                    shpObj.AddRow((short)Visio.VisSectionIndices.visSectionUser, (short)(shpStart + ir), (short)Visio.VisRowTags.visTagDefault);
                }
                catch
                {
                    MessageBox.Show("Exception adding row");
                }
                // Set label
                try
                {
                    // Here the local name is written first, and the universal name only when the
                    // two differ. This is the reverse of the order used by the Shape Data paste.
                    shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionUser, (short)(shpStart + ir), (short)Visio.VisCellIndices.visUserValue).RowName = name;
                }
                catch
                {
                    MessageBox.Show("Exception setting row name");
                }

                // If label was different than name, set name
                if (name != nameU)
                {
                    try
                    {
                        shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionUser, (short)(shpStart + ir), (short)Visio.VisCellIndices.visUserValue).RowNameU = nameU;
                    }
                    catch
                    {
                        MessageBox.Show("Exception setting row nameU");
                    }
                }

                // Set the row data
                for (short ic = 0; ic <= savedColumnCount - 1; ic++)
                {
                    // Get the data
                    string savedFormula = MyGlobalData.DoUserDefinedGet(readIndex++);

                    // Paste the cell
                    // Formula is tried first; if it fails; use Value instead
                    // Formula for text or empty cell generates an exception
                    // Value for formula or empty cell generates an exception
                    try
                    {
                        // Uses the same formula-then-result fallback as the Shape Data paste, but
                        // applied as each row is created. When a formula here is written, only the
                        // rows pasted before it exist yet.
                        shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionUser, (short)(shpStart + ir), ic).Formula = "=" + savedFormula;
                    }
                    catch
                    {
                        try
                        {
                            shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionUser, (short)(shpStart + ir), ic).set_Result("", Convert.ToDouble(savedFormula));
                        }
                        catch
                        { }
                    }
                }
            }

            return;
        }// End of PasteUserDefinedDataCommon

        // Copy document-level user-defined data
        public static void DoDocCopyUserDefined()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to copy from.");
                return;
            }

            Visio.Shape shpObj = (Globals.ThisAddIn.Application.ActiveDocument.DocumentSheet);

            // Check if this shape contains a section
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionUser, 0) == 0)
            {
                MessageBox.Show("No user-defined data to copy.");
                return;
            }

            // Replaces any earlier User-defined copy but leaves the other kinds of copied data in
            // MyGlobalData untouched.
            CopyUserDefinedDataCommon(shpObj, "document");

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Copy done.");
            }

            return;
        }// End of DoDocCopyUserDefined

        // Paste document-level user-defined data
        public static void DoDocPasteUserDefined()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to paste to.");
                return;
            }

            // Checks the UserDefined list, not the Properties list, so a Shape Data copy alone is
            // not enough to paste here.
            if (MyGlobalData.GetUserDefinedSize() == 0)
            {
                MessageBox.Show("No data to paste.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste document user-defined data");

            // New User-defined rows go after the document sheet's existing rows.
            PasteUserDefinedDataCommon(Globals.ThisAddIn.Application.ActiveDocument.DocumentSheet, "document");

            Globals.ThisAddIn.Application.EndUndoScope(id, true);

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Paste done.");
            }

            return;
        }// End of DoDocPasteUserDefined

        // Copy page-level user-defined data
        public static void DoPageCopyUserDefined()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to copy from.");
                return;
            }

            // The source is the active page's PageSheet. The section check below ends the command
            // if that sheet has no User-defined section.
            Visio.Shape shpObj = (Globals.ThisAddIn.Application.ActivePage.PageSheet);

            // Check if this shape contains a section
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionUser, 0) == 0)
            {
                MessageBox.Show("No user-defined data to copy.");
                return;
            }

            CopyUserDefinedDataCommon(shpObj, "page");

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Copy done.");
            }

            return;
        }// End of DoPageCopyUserDefined

        // Paste page-level user-defined data
        public static void DoPagePasteUserDefined()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to paste to.");
                return;
            }

            if (MyGlobalData.GetUserDefinedSize() == 0)
            {
                MessageBox.Show("No data to paste.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste page user-defined data");

            // Appends to the active page's PageSheet. The section is created first if the page has
            // none.
            PasteUserDefinedDataCommon(Globals.ThisAddIn.Application.ActivePage.PageSheet, "page");

            Globals.ThisAddIn.Application.EndUndoScope(id, true);

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Paste done.");
            }

            return;
        }// End of DoPagePasteUserDefined

        // Copy user-defined data from shape
        public static void DoShapeCopyUserDefined()
        {
            // Check if a document exists
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to copy from.");
                return;
            }

            // Target MUST BE a shape
            Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            // Exactly one shape must be selected to copy from.
            if (selObj.Count != 1)
            {
                MessageBox.Show("Select one shape to copy user-defined data from.");
                return;
            }
            Visio.Shape shpObj = selObj[1];
            // Check if this shape contains a section
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionUser, 0) == 0)
            {
                MessageBox.Show("No user-defined data to copy.");
                return;
            }

            CopyUserDefinedDataCommon(shpObj, "shape");

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Copy done.");
            }

            return;
        }// End of DoShapeCopyUserDefined

        // Paste user-defined data to shape(s)
        public static void DoShapePasteUserDefined()
        {
            // Check if a document exists
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to paste to.");
                return;
            }

            // Target MUST BE one or more shape(s)
            Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (selObj.Count < 1)
            {
                MessageBox.Show("Select one or more shapes to paste to.");
                return;
            }

            // Check if there is data to paste
            if (MyGlobalData.GetUserDefinedSize() == 0)
            {
                MessageBox.Show("No user-defined data to paste.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste shape user-defined data");

            // The same saved rows are appended to each selected shape, read from index 0 every
            // time.
            for (int i = 1; i <= selObj.Count; i++)
            {
                PasteUserDefinedDataCommon(selObj[(short)i], "shape");
            }

            Globals.ThisAddIn.Application.EndUndoScope(id, true);

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Paste done.");
            }

            return;
        }// End of DoShapePasteUserDefined

        // Delete user-defined data from selected shapes
        public static void DoShapeDeleteUserDefined()
        {
            // Check if a document exists
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document.");
                return;
            }

            // Target MUST BE one or more shape(s)
            Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (selObj.Count < 1)
            {
                MessageBox.Show("Select one or more shapes to delete user-defined data from.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            // Go delete
            int id = Globals.ThisAddIn.Application.BeginUndoScope("Delete shape user-defined data");
            // One undo step covers the deletion on all selected shapes.
            for (int i = 1; i <= selObj.Count; i++)
            {
                Visio.Shape shpObj = selObj[(short)i];
                try
                {
                    // DeleteSectionRows either removes the whole section or empties it, depending
                    // on a registry value. Any exception for this shape is ignored.
                    DeleteSectionRows(shpObj, (short)Visio.VisSectionIndices.visSectionUser);
                }
                catch
                { }
            }
            Globals.ThisAddIn.Application.EndUndoScope(id, true);

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("User-defined data delete done.");
            }

            return;
        }// End of DoShapeDeleteUserDefined

        // Copy a action rowset
        public static void CopyActionDataCommon(Visio.Shape shpObj, string sheetKind)
        {
            // Uses the same layout as the Shape Data and User-defined copies, kept in the Actions
            // list. Row names are read through cell 0 of each row.
            MyGlobalData.DoActionsClearAll();
            short usedCount = shpObj.get_RowCount((short)Visio.VisSectionIndices.visSectionAction);
            short maxColumns = shpObj.get_RowsCellCount((short)Visio.VisSectionIndices.visSectionAction, 0);
            string entry;

            MyGlobalData.DoActionsAdd(Convert.ToString(usedCount));
            MyGlobalData.DoActionsAdd(Convert.ToString(maxColumns));

            for (short r = 0; r < usedCount; r++)
            {
                entry = shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionAction, r, 0).RowNameU;
                MyGlobalData.DoActionsAdd(entry);
                entry = shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionAction, r, 0).RowName;
                MyGlobalData.DoActionsAdd(entry);
                for (short c = 0; c < maxColumns; c++)
                {
                    try
                    {
                        entry = shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionAction, r, c).Formula;
                    }
                    catch
                    {
                        entry = "";
                    }
                    MyGlobalData.DoActionsAdd(entry);
                }
            }

            return;
        }// End of CopyActionDataCommon

        // Paste a action data rowset
        public static void PasteActionDataCommon(Visio.Shape shpObj, string sheetKind)
        {
            // Start add rows at this row
            short shpStart = 0;

            // Check if this shape contains a action data section, create if needed
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionAction, 0) == 0)
            {
                // Create the action data section
                try
                {
                    shpObj.AddSection((short)Visio.VisSectionIndices.visSectionAction);
                }
                catch
                {
                    MessageBox.Show("Exception creating Actions data section");
                }
            }
            else
            {
                // Action data section already exists; append to existing rows
                shpStart = shpObj.get_RowCount((short)Visio.VisSectionIndices.visSectionAction);
            }

            // Get the data
            short readIndex = 0;
            // The Actions paste works in one pass per row, like the User-defined paste: add the
            // row, name it, then write its formulas.
            int savedRowCount = Convert.ToInt16(MyGlobalData.DoActionsGet(readIndex++));
            int savedColumnCount = Convert.ToInt16(MyGlobalData.DoActionsGet(readIndex++));

            // Add the rows and data
            for (short ir = 0; ir <= savedRowCount - 1; ir++)
            {
                string nameU = MyGlobalData.DoActionsGet(readIndex++);
                string name = MyGlobalData.DoActionsGet(readIndex++);

                // Add a row
                try
                {
                    // The row is added at the current end of the target's Action section, so
                    // existing actions keep their positions and the pasted ones follow.
                    shpObj.AddRow((short)Visio.VisSectionIndices.visSectionAction, (short)(shpStart + ir), (short)Visio.VisRowTags.visTagDefault);
                }
                catch
                {
                    MessageBox.Show("Exception adding row");
                }
                // Set label
                try
                {
                    // Writes the local name first, then the universal name only when the saved
                    // pair differs.
                    shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionAction, (short)(shpStart + ir), 0).RowName = name;
                }
                catch
                {
                    MessageBox.Show("Exception setting row name");
                }
                // If label was different than name, set name
                if (name != nameU)
                {
                    try
                    {
                        shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionAction, (short)(shpStart + ir), 0).RowNameU = nameU;
                    }
                    catch
                    {
                        MessageBox.Show("Exception setting row nameU");
                    }
                }
                // Set row data
                for (short ic = 0; ic <= savedColumnCount - 1; ic++)
                {
                    // Get the data
                    string savedFormula = MyGlobalData.DoActionsGet(readIndex++);

                    // Paste the cell
                    // Formula is tried first; if it fails; use Value instead
                    // Formula for text or empty cell generates an exception
                    // Value for formula or empty cell generates an exception
                    try
                    {
                        // Uses the same formula-then-result fallback as the other data pastes. A
                        // failed fallback leaves the cell as created.
                        shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionAction, (short)(shpStart + ir), ic).Formula = "=" + savedFormula;
                    }
                    catch
                    {
                        try
                        {
                            shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionAction, (short)(shpStart + ir), ic).set_Result("", Convert.ToDouble(savedFormula));
                        }
                        catch
                        { }
                    }
                }
            }

            return;
        }// End of PasteActionDataCommon

        // Copy page-level action data
        public static void DoPageCopyActions()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to copy from.");
                return;
            }

            // Actions are copied from the active page's PageSheet. The section check ends the
            // command when the page has no Action section.
            Visio.Shape shpObj = (Globals.ThisAddIn.Application.ActivePage.PageSheet);

            // Check if this shape contains a section
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionAction, 0) == 0)
            {
                MessageBox.Show("No action data to copy.");
                return;
            }

            CopyActionDataCommon(shpObj, "page");

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Copy done.");
            }

            return;
        }// End of DoPageCopyActions

        // Paste page-level action data
        public static void DoPagePasteActions()
        {
            // Make sure there is a document to paste to
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to paste to.");
                return;
            }

            // Checks the Actions list, so only an Actions copy enables this paste.
            if (MyGlobalData.GetActionsSize() == 0)
            {
                MessageBox.Show("No action data to paste.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste page actions");

            // The saved actions are appended to the active page's PageSheet.
            PasteActionDataCommon(Globals.ThisAddIn.Application.ActivePage.PageSheet, "page");

            Globals.ThisAddIn.Application.EndUndoScope(id, true);

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Paste done.");
            }

            return;
        }// End of DoPagePasteActions

        // Copy action data from shape
        public static void DoShapeCopyActions()
        {
            // Check if a document exists
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to copy from.");
                return;
            }

            // Target MUST BE a shape
            Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            // Exactly one selected shape is needed as the source.
            if (selObj.Count != 1)
            {
                MessageBox.Show("Select one shape to copy action data from.");
                return;
            }
            Visio.Shape shpObj = selObj[1];
            // Check if this shape contains a section
            if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionAction, 0) == 0)
            {
                MessageBox.Show("No action data to copy.");
                return;
            }

            CopyActionDataCommon(shpObj, "shape");

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Copy done.");
            }

            return;
        }// End of DoShapeCopyActions

        // Paste action data to shape(s)
        public static void DoShapePasteActions()
        {
            // Check if a document exists
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to paste to.");
                return;
            }

            // Target MUST BE one or more shape(s)
            Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (selObj.Count < 1)
            {
                MessageBox.Show("Select one or more shapes to paste to.");
                return;
            }

            // Check if there is data to paste
            if (MyGlobalData.GetActionsSize() == 0)
            {
                MessageBox.Show("No action data to paste.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste shape actions");

            // Each selected shape gets the full set of saved actions appended, read from index 0
            // every time.
            for (int i = 1; i <= selObj.Count; i++)
            {
                PasteActionDataCommon(selObj[(short)i], "shape");
            }

            Globals.ThisAddIn.Application.EndUndoScope(id, true);

            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
                MessageBox.Show("Paste done.");
            }

            return;
        }// End of DoShapePasteActions

        // Delete all rows in a section
        private static void DeleteSectionRows(Visio.Shape shpObj, short section)
        {
            // The registry value Misc/DeleteSectionWhenDeletingAllRows decides how the rows go.
            // Only an exact "True" removes the whole section in one call; the default "False"
            // keeps the section and deletes its rows one by one.
            if (ELRITRA_Registry.GetELRITRARegistry("Misc", "DeleteSectionWhenDeletingAllRows", "False") == "True")
            {
                // Quick way
                shpObj.DeleteSection(section);
            }
            else
            {
                // Slow way
                // Delete rows if there are any
                for (int i = shpObj.get_RowCount(section) - 1; i >= 0; --i)
                {
                    // Rows are deleted from last to first, so removing one never shifts the index
                    // of a row still to be deleted. With 3 rows, the order is 2, 1, 0.
                    shpObj.DeleteRow(section, (short)i);
                }
            }

            return;
        }//End of DeleteSectionRows

    // Delete action data from selected shapes
    public static void DoShapeDeleteActions()
        {
        // Check if a document exists
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
            MessageBox.Show("No document.");
            return;
            }

        // Target MUST BE one or more shape(s)
        Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
        if (selObj.Count < 1)
            {
            MessageBox.Show("Select one or more shapes to delete action data from.");
            return;
            }

        ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

        // Go clear action data
        int id = Globals.ThisAddIn.Application.BeginUndoScope("Delete shape actions");
        for (int i = 1; i <= selObj.Count; i++)
            {
            Visio.Shape shpObj = selObj[(short)i];
            try
                {
                // Exceptions for a single shape are swallowed, so one failing shape does not stop
                // the rest of the selection.
                DeleteSectionRows(shpObj, (short)Visio.VisSectionIndices.visSectionAction);
                }
            catch
                { }
            }
        Globals.ThisAddIn.Application.EndUndoScope(id, true);

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
            MessageBox.Show("Action data delete done.");
            }

        return;
        }// End of DoShapeDeleteActions

    // Copy a layer data rowset
    public static void CopyLayerDataCommon(Visio.Page pagObj, string sheetKind)
        {
        // The header is the layer count from the Layers collection and the cell count of row 0 of
        // the Layer section. Each layer then adds 20 entries: its universal name, its local name,
        // and for each of nine layer cells its universal formula followed by its local formula.
        // For example, 3 layers give 2 + 3 × 20 = 62 entries.
        MyGlobalData.DoLayersClearAll();

        int layerCount = pagObj.Layers.Count;
        short maxColumns = pagObj.PageSheet.get_RowsCellCount((short)Visio.VisSectionIndices.visSectionLayer, 0);
        MyGlobalData.DoLayersAdd(Convert.ToString(layerCount));
        MyGlobalData.DoLayersAdd(Convert.ToString(maxColumns));

        // The Layers collection is indexed from 1 and takes an object index, so r runs from 1 to
        // layerCount and is boxed.
        for (int r = 1; r <= layerCount; r++)
            {
            // Save name and NameU
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r].NameU);
            // The universal name comes first because the paste looks up or creates the layer by
            // that name before it reads the local name.
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r].Name);

            // Save the other layer cells
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerColor].FormulaU);
            // Each layer cell is saved twice, universal formula then local formula. The paste
            // writes both to the same cell in the same order.
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerColor].Formula);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerStatus].FormulaU);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerStatus].Formula);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerVisible].FormulaU);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerVisible].Formula);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerPrint].FormulaU);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerPrint].Formula);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerActive].FormulaU);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerActive].Formula);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerLock].FormulaU);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerLock].Formula);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerSnap].FormulaU);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerSnap].Formula);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerGlue].FormulaU);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerGlue].Formula);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerColorTrans].FormulaU);
            MyGlobalData.DoLayersAdd(pagObj.Layers[(object)r][(short)Visio.VisCellIndices.visLayerColorTrans].Formula);
            }

        return;
        }// End of CopyLayerDataCommon

        // Paste a layer data rowset
        public static void PasteLayerDataCommon(Visio.Page pagObj, string sheetKind)
        {
        // Check if this page contains a layer data section, create if needed
        if (pagObj.PageSheet.get_SectionExists((short)Visio.VisSectionIndices.visSectionLayer, 0) == 0)
            {
            // Create the layer data section
            try
                {
                // If creating the Layer section fails, only a message is shown. The layer writes
                // below are still attempted.
                pagObj.PageSheet.AddSection((short)Visio.VisSectionIndices.visSectionLayer);
                }
            catch
                {
                MessageBox.Show("Exception creating Layer data section");
                }
            }

        // Get the data
        short readIndex = 0;
        // The saved layer count drives the loop, and r runs from 1 to match the copy.
        int savedRowCount = Convert.ToInt16(MyGlobalData.DoLayersGet(readIndex++));
        // The cell count entry is read only to move readIndex past it.
        string savedColumnCount = MyGlobalData.DoLayersGet(readIndex++);

        // Add the rows and data
        for (int ir = 1; ir <= savedRowCount; ir++)
            {
            string nameU = MyGlobalData.DoLayersGet(readIndex++);
            // Add the new layer
            Visio.Layer layObj;
            try
                {
                // Layers are matched by universal name rather than appended by position. Add
                // creates a new layer under the saved universal name, and the catch below takes
                // the page's existing layer of that name instead.
                layObj = pagObj.Layers.Add(nameU);
                }
            catch
                {
                // A layer with that name is already on the page, so its cells are written below.
                layObj = pagObj.Layers[nameU];
                }

            string name = MyGlobalData.DoLayersGet(readIndex++);
            // Set the name
            try
                {
                // Renaming can throw. The empty catch keeps the layer's current name, and the cell
                // writes go on.
                layObj.Name = name;
                }
            catch
                { } 

            // FormulaForceU and FormulaForce write even into guarded cells. The local-formula
            // write follows and replaces the universal one on the same cell. Both reads are still
            // needed so that readIndex advances 20 entries per layer.
            layObj[(short)Visio.VisCellIndices.visLayerColor].FormulaForceU = MyGlobalData.DoLayersGet(readIndex++);
            layObj[(short)Visio.VisCellIndices.visLayerColor].FormulaForce = MyGlobalData.DoLayersGet(readIndex++);

            layObj[(short)Visio.VisCellIndices.visLayerStatus].FormulaForceU = MyGlobalData.DoLayersGet(readIndex++);
            layObj[(short)Visio.VisCellIndices.visLayerStatus].FormulaForce = MyGlobalData.DoLayersGet(readIndex++);

            layObj[(short)Visio.VisCellIndices.visLayerVisible].FormulaForceU = MyGlobalData.DoLayersGet(readIndex++);
            layObj[(short)Visio.VisCellIndices.visLayerVisible].FormulaForce = MyGlobalData.DoLayersGet(readIndex++);

            layObj[(short)Visio.VisCellIndices.visLayerPrint].FormulaForceU = MyGlobalData.DoLayersGet(readIndex++);
            layObj[(short)Visio.VisCellIndices.visLayerPrint].FormulaForce = MyGlobalData.DoLayersGet(readIndex++);

            layObj[(short)Visio.VisCellIndices.visLayerActive].FormulaForceU = MyGlobalData.DoLayersGet(readIndex++);
            layObj[(short)Visio.VisCellIndices.visLayerActive].FormulaForce = MyGlobalData.DoLayersGet(readIndex++);

            layObj[(short)Visio.VisCellIndices.visLayerLock].FormulaForceU = MyGlobalData.DoLayersGet(readIndex++);
            layObj[(short)Visio.VisCellIndices.visLayerLock].FormulaForce = MyGlobalData.DoLayersGet(readIndex++);

            layObj[(short)Visio.VisCellIndices.visLayerSnap].FormulaForceU = MyGlobalData.DoLayersGet(readIndex++);
            layObj[(short)Visio.VisCellIndices.visLayerSnap].FormulaForce = MyGlobalData.DoLayersGet(readIndex++);

            layObj[(short)Visio.VisCellIndices.visLayerGlue].FormulaForceU = MyGlobalData.DoLayersGet(readIndex++);
            layObj[(short)Visio.VisCellIndices.visLayerGlue].FormulaForce = MyGlobalData.DoLayersGet(readIndex++);

            layObj[(short)Visio.VisCellIndices.visLayerColorTrans].FormulaForceU = MyGlobalData.DoLayersGet(readIndex++);
            layObj[(short)Visio.VisCellIndices.visLayerColorTrans].FormulaForce = MyGlobalData.DoLayersGet(readIndex++);
            }

        return;
        }// End of PasteLayerDataCommon

    // Copy page-level layer data
    public static void DoPageCopyLayers()
        {
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
            MessageBox.Show("No document to copy from.");
            return;
            }

        // The Page object is passed on, not its PageSheet, because the layers and their cells are
        // reached through Page.Layers.
        Visio.Page pagObj = (Globals.ThisAddIn.Application.ActivePage);

        // Check if this page contains a section
        if (Globals.ThisAddIn.Application.ActivePage.PageSheet.get_SectionExists((short)Visio.VisSectionIndices.visSectionLayer, 0) == 0)
            {
            MessageBox.Show("No layer data to copy.");
            return;
            }

        // Replaces any earlier Layers copy held in MyGlobalData.
        CopyLayerDataCommon(pagObj, "page");

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
            MessageBox.Show("Copy done.");
            }

        return;
        }// End of DoPageCopyLayers

        // Paste page-level layer data
        public static void DoPagePasteLayers()
        {
        // Make sure there is a document to paste to
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
            MessageBox.Show("No page to paste to.");
            return;
            }

        // An empty Layers list ends the command before the undo scope opens.
        if (MyGlobalData.GetLayersSize() == 0)
            {
            MessageBox.Show("No layer data to paste.");
            return;
            }

        ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

        int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste page layers");

        // Layers are applied to the active page. Layers whose universal names already exist there
        // are updated rather than duplicated.
        PasteLayerDataCommon(Globals.ThisAddIn.Application.ActivePage, "page");

        Globals.ThisAddIn.Application.EndUndoScope(id, true);

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
            MessageBox.Show("Paste done.");
            }

        return;
        }// End of DoPagePasteLayers

        // Copy connection point data from shape
        public static void DoShapeCopyConnectionPoints()
        {
        // Check if a document exists
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
            MessageBox.Show("No page to copy from.");
            return;
            }

        // Target MUST BE a shape
        Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
        // Exactly one shape must be selected as the source.
        if (selObj.Count != 1)
            {
            MessageBox.Show("Select one shape to copy connection point data from.");
            return;
            }
        Visio.Shape shpObj = selObj[1];

        // Unlike the other copy commands, this copy calls the registration check before reading.
        ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

        MyGlobalData.DoConnectionPointsClearAll();
        // No check for the section comes before this read. If the shape has no rows, the count of
        // zero is stored, the list still holds that one entry, and a later paste adds no rows.
        short usedCount = shpObj.get_RowCount((short)Visio.VisSectionIndices.visSectionConnectionPts);

        // Only a row count is stored as the header, with no cell count, because each row saves
        // exactly six cell formulas, cells 0 through 5. Each row adds eight entries: universal
        // name, local name and six formulas. For example, 2 rows give 1 + 2 × 8 = 17 entries.
        MyGlobalData.DoConnectionPointsAdd(Convert.ToString(usedCount));

        for (short r = 0; r < usedCount; r++)
        {
            MyGlobalData.DoConnectionPointsAdd(shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, r, 0).RowNameU);
            MyGlobalData.DoConnectionPointsAdd(shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, r, 0).RowName);
            MyGlobalData.DoConnectionPointsAdd(shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, r, 0).Formula);
            MyGlobalData.DoConnectionPointsAdd(shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, r, 1).Formula);
            MyGlobalData.DoConnectionPointsAdd(shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, r, 2).Formula);
            MyGlobalData.DoConnectionPointsAdd(shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, r, 3).Formula);
            MyGlobalData.DoConnectionPointsAdd(shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, r, 4).Formula);
            MyGlobalData.DoConnectionPointsAdd(shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, r, 5).Formula);
        }

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
        {
            MessageBox.Show("Copy done.");
        }

            return;
        }// End of DoShapeCopyConnectionPoints

        // Paste connection points to shape(s)
        public static void PasteConnectionPointsDataCommon(Visio.Shape shpObj, string sheetKind)
        {
        // Start add rows at this row
        short shpStart = 0;

        // Check if this shape contains a connection point section, create if needed
        if (shpObj.get_SectionExists((short)Visio.VisSectionIndices.visSectionConnectionPts, 0) == 0)
            {
            // Create the connection points section
            try
                {
                // If creating the section fails, only a message is shown, shpStart stays 0, and
                // the row writes below are still attempted.
                shpObj.AddSection((short)Visio.VisSectionIndices.visSectionConnectionPts);
                }
            catch
                {
                MessageBox.Show("Exception creating connection points section");
                }
            }
        else
            {
            // Connection Points section already exists; append to existing rows
            shpStart = shpObj.get_RowCount((short)Visio.VisSectionIndices.visSectionConnectionPts);
            }

        // Get the data
        short readIndex = 0;
        // Reads the single header entry. After it, readIndex points at the first row's universal
        // name.
        int savedRowCount = Convert.ToInt16(MyGlobalData.DoConnectionPointsGet(readIndex++));

        // Add the rows and data
        for (short ir = 0; ir <= savedRowCount - 1; ir++)
            {
            string nameU = MyGlobalData.DoConnectionPointsGet(readIndex++);
            string name = MyGlobalData.DoConnectionPointsGet(readIndex++);

            // Add a row
            try
                {
                // The row is added at the current end of the target's Connection Points section,
                // so the target's own points keep their indexes.
                shpObj.AddRow((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)(shpStart + ir), (short)Visio.VisRowTags.visTagDefault);
                }
            catch
                {
                MessageBox.Show("Exception adding row");
                }
            // Set name
            try
                {
                // Writes the local name first, then the universal name only when the saved pair
                // differs.
                shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)(shpStart + ir), 0).RowName = name;
                }
            catch
                {
                MessageBox.Show("Exception setting row name");
                }
            // If label was different than name, set name
            if (name != nameU)
                {
                try
                    {
                    shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)(shpStart + ir), 0).RowNameU = nameU;
                    }
                catch
                    {
                    MessageBox.Show("Exception setting row nameU");
                    }
                }
            // Set the data
            string savedFormula = MyGlobalData.DoConnectionPointsGet(readIndex++);
            try
                {
                // Each of the six cells is written separately with an "=" prefix. A failure is
                // skipped silently, with no numeric-result fallback, and one failed cell does not
                // stop the others.
                shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)(shpStart + ir), 0).Formula = "=" + savedFormula;
                }
            catch
                { }
            savedFormula = MyGlobalData.DoConnectionPointsGet(readIndex++);
            try
                {
                shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)(shpStart + ir), 1).Formula = "=" + savedFormula;
                }
            catch
                { }
            savedFormula = MyGlobalData.DoConnectionPointsGet(readIndex++);
            try
                {
                shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)(shpStart + ir), 2).Formula = "=" + savedFormula;
                }
            catch
                { }
            savedFormula = MyGlobalData.DoConnectionPointsGet(readIndex++);
            try
                {
                shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)(shpStart + ir), 3).Formula = "=" + savedFormula;
                }
            catch
                { }
            savedFormula = MyGlobalData.DoConnectionPointsGet(readIndex++);
            try
                {
                shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)(shpStart + ir), 4).Formula = "=" + savedFormula;
                }
            catch
                { }
            savedFormula = MyGlobalData.DoConnectionPointsGet(readIndex++);
            try
                {
                shpObj.get_CellsSRC((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)(shpStart + ir), 5).Formula = "=" + savedFormula;
                }
            catch
                { }
            }

        return;
        }// End of PasteConnectionPointsDataCommon

    // Paste connection points to shape(s)
    public static void DoShapePasteConnectionPoints()
        {
        // Check if a document exists
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
            MessageBox.Show("No page to paste to.");
            return;
            }

        // Target MUST BE one or more shape(s)
        Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
        if (selObj.Count < 1)
            {
            MessageBox.Show("Select one or more shapes to paste connection point data to.");
            return;
            }

        // An empty ConnectionPoints list ends the command before the undo scope opens.
        if (MyGlobalData.GetConnectionPointsSize() == 0)
            {
            MessageBox.Show("No connection point data to paste.");
            return;
            }

        ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

        int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste shape connection points");

        // Every selected shape gets the same saved points appended, because the paste reads from
        // index 0 on each call.
        for (int i = 1; i <= selObj.Count; i++)
            {
            PasteConnectionPointsDataCommon(selObj[(short)i], "shape");
            }

        Globals.ThisAddIn.Application.EndUndoScope(id, true);

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
            {
            MessageBox.Show("Paste done.");
            }

        return;
        }// End of DoShapePasteConnectionPoints

        // Clear connection points in a shape
        public static void DeleteSubshapeConnectionPoints(Visio.Shape shpObj)
    {
        // Clears only the sub-shapes of shpObj. The caller clears shpObj's own rows.
        if (shpObj.Shapes.Count > 0)
        {
            for (int i = 1; i <= shpObj.Shapes.Count; i++)
            {
                // The Shapes collection is indexed from 1.
                Visio.Shape subshape = shpObj.Shapes[(short)i];

                // Delete ConnectionPoints rows one by one
                if (subshape.get_RowCount((short)Visio.VisSectionIndices.visSectionConnectionPts) > 0)
                {
                    // Rows go from last to first, so a deletion never shifts a row still to be
                    // deleted; with 3 rows the order is 2, 1, 0. Each failed deletion is ignored.
                    for (int j = subshape.RowCount[(short)Visio.VisSectionIndices.visSectionConnectionPts] - 1; j >= 0; j--)
                    {
                        try
                        {
                            subshape.DeleteRow((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)j);
                        }
                        catch
                        { }
                    }
                }
                // Recursing into a sub-shape's own sub-shapes clears connection points at every
                // level of nested groups.
                if (subshape.Shapes.Count > 0)
                {
                    DeleteSubshapeConnectionPoints(subshape);
                }
            }
        }
        return;
    }// End of DeleteSubshapeConnectionPoints

    // Delete connection points from selected shapes
    public static void DoShapeDeleteConnectionPoints()
    {
        // Check if a document exists
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
        {
            MessageBox.Show("No page to delete from.");
            return;
        }

        // Target MUST BE one or more shape(s)
        Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
        if (selObj.Count < 1)
        {
            MessageBox.Show("Select one or more shapes to delete connection point data from.");
            return;
        }

        ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

        // Clear connecton points
        int id = Globals.ThisAddIn.Application.BeginUndoScope("Delete shape connection points");
        // The top-level rows of each selected shape are cleared here, and its sub-shapes are
        // cleared by DeleteSubshapeConnectionPoints.
        for (int i = 1; i <= selObj.Count; i++)
        {
            Visio.Shape shpObj = selObj[(short)i];

            // Delete ConnectionPoints rows one by one
            if (shpObj.RowCount[(short)Visio.VisSectionIndices.visSectionConnectionPts] > 0)
            {
                // Deletes from the highest row index down, so indexes stay valid while rows are
                // removed.
                for (int j = shpObj.RowCount[(short)Visio.VisSectionIndices.visSectionConnectionPts] - 1; j >= 0; j--)
                {
                    try
                    {
                        shpObj.DeleteRow((short)Visio.VisSectionIndices.visSectionConnectionPts, (short)j);
                    }
                    catch
                    { }
                }
            }

            // Dig through subshapes for connection points
            if (shpObj.Shapes.Count > 0)
            {
                // Descends into group members, so connection points inside groups are removed
                // along with the group's own.
                DeleteSubshapeConnectionPoints(shpObj);
            }
        }
        Globals.ThisAddIn.Application.EndUndoScope(id, true);

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
        {
            MessageBox.Show("All connection points deleted.");
        }

        return;
    }// End of DoShapeDeleteConnectionPoints

    // Copy geometry from shape
    public static void DoShapeCopyGeometry()
    {
        // Check if a document exists
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
        {
            MessageBox.Show("No document to copy from.");
            return;
        }

        // Target MUST BE a shape
        Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
        if (selObj.Count != 1)
        {
            MessageBox.Show("Select one shape to copy geometry from.");
            return;
        }
        Visio.Shape shpObj = selObj[1];
        // A shape with no Geometry sections ends the command before the Geometry list is cleared,
        // so an earlier geometry copy stays available.
        if (shpObj.GeometryCount == 0)
        {
            MessageBox.Show("No geometry to copy.");
            return;
        }

        // The layout is the section count, then for each section its row count and, for each
        // row, its row type, its cell count and the formula of each cell.
        MyGlobalData.DoGeometryClearAll();
        MyGlobalData.DoGeometryAdd(Convert.ToString(shpObj.GeometryCount));
        for (int i = 0; i < shpObj.GeometryCount; i++)
        {
            // Geometry sections use consecutive section indexes starting at
            // visSectionFirstComponent, so section i is that base plus i.
            short sec = (short)((short)Visio.VisSectionIndices.visSectionFirstComponent + i);
            short usedCount = shpObj.get_RowCount(sec);
            MyGlobalData.DoGeometryAdd(Convert.ToString(usedCount));
            for (short r = 0; r < usedCount; r++)
            {
                // The cell count is read per row and saved with the row, so rows of different
                // types in one section keep their own widths. For example, 1 section with 2 rows
                // of 3 and 5 cells gives 1 + 1 + (2 + 3) + (2 + 5) = 13 entries.
                short maxColumns = shpObj.get_RowsCellCount(sec, r);
                // The row type is saved so the paste can recreate the same kind of row through
                // AddRow.
                MyGlobalData.DoGeometryAdd(Convert.ToString(shpObj.get_RowType(sec, r)));
                MyGlobalData.DoGeometryAdd(Convert.ToString(maxColumns));
                for (short c = 0; c < maxColumns; c++)
                {
                    MyGlobalData.DoGeometryAdd(shpObj.get_CellsSRC(sec, r, c).Formula);
                }
            }
        }

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
        {
            MessageBox.Show("Copy done.");
        }

        return;
    }// End of DoShapeCopyGeometry

    // Paste geometry to a shape; the saved sections are added after the shape's own
    public static void PasteGeometryDataCommon(Visio.Shape shpObj, string sheetKind)
    {
        short readIndex = 0;
        // The first entry is the section count. Each section then contributes its row count, and
        // each row its type, its cell count and its formulas, read in that order.
        int savedSectionCount = Convert.ToInt16(MyGlobalData.DoGeometryGet(readIndex++));
        for (int i = 0; i < savedSectionCount; i++)
        {
            // The index is recomputed from the target's current GeometryCount on every pass. Each
            // added section therefore lands after the target's own sections and after those pasted
            // before it. For example, a shape with 2 sections that receives 2 more gets sections
            // at base+2 and base+3.
            short sec = (short)((short)Visio.VisSectionIndices.visSectionFirstComponent + shpObj.GeometryCount);
            try
            {
                shpObj.AddSection(sec);
            }
            catch
            {
                MessageBox.Show("Exception creating geometry section");
            }
            // The row count is read even if AddSection failed, so readIndex stays aligned for the
            // sections that follow.
            int savedRowCount = Convert.ToInt16(MyGlobalData.DoGeometryGet(readIndex++));
            for (short ir = 0; ir < savedRowCount; ir++)
            {
                short rowType = Convert.ToInt16(MyGlobalData.DoGeometryGet(readIndex++));
                int savedColumnCount = Convert.ToInt16(MyGlobalData.DoGeometryGet(readIndex++));
                try
                {
                    // Each row is added at index ir with its saved row type, so the rows keep
                    // their saved order and kinds.
                    shpObj.AddRow(sec, ir, rowType);
                }
                catch
                {
                    MessageBox.Show("Exception adding row");
                }
                for (short ic = 0; ic < savedColumnCount; ic++)
                {
                    string savedFormula = MyGlobalData.DoGeometryGet(readIndex++);
                    try
                    {
                        // Each cell gets its saved formula with an "=" prefix. Failures are
                        // skipped silently, with no numeric fallback.
                        shpObj.get_CellsSRC(sec, ir, ic).Formula = "=" + savedFormula;
                    }
                    catch
                    { }
                }
            }
        }

        return;
    }// End of PasteGeometryDataCommon

    // Paste geometry to shape(s)
    public static void DoShapePasteGeometry()
    {
        // Check if a document exists
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
        {
            MessageBox.Show("No document to paste to.");
            return;
        }

        // Target MUST BE one or more shape(s)
        Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
        if (selObj.Count < 1)
        {
            MessageBox.Show("Select one or more shapes to paste to.");
            return;
        }

        // Check if there is data to paste
        if (MyGlobalData.GetGeometrySize() == 0)
        {
            // An empty Geometry list ends the command before the undo scope opens.
            MessageBox.Show("No geometry to paste.");
            return;
        }

        ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

        int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste shape geometry");

        // Each selected shape gets every saved section appended after its own geometry, read from
        // index 0 every time.
        for (int i = 1; i <= selObj.Count; i++)
        {
            PasteGeometryDataCommon(selObj[(short)i], "shape");
        }

        Globals.ThisAddIn.Application.EndUndoScope(id, true);

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
        {
            MessageBox.Show("Paste done.");
        }

        return;
    }// End of DoShapePasteGeometry

    // Delete geometry from selected shapes
    public static void DoShapeDeleteGeometry()
    {
        // Check if a document exists
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
        {
            MessageBox.Show("No document.");
            return;
        }

        // Target MUST BE one or more shape(s)
        Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
        if (selObj.Count < 1)
        {
            MessageBox.Show("Select one or more shapes to delete geometry from.");
            return;
        }

        ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

        int id = Globals.ThisAddIn.Application.BeginUndoScope("Delete shape geometry");
        for (int i = 1; i <= selObj.Count; i++)
        {
            Visio.Shape shpObj = selObj[(short)i];
            // Sections are deleted from the last one down, so the remaining indexes stay valid.
            for (int g = shpObj.GeometryCount - 1; g >= 0; g--)
            {
                try
                {
                    // For example, with a GeometryCount of 3, base+2, base+1 and base+0 are
                    // deleted in that order. A failed deletion is ignored and the loop continues.
                    shpObj.DeleteSection((short)((short)Visio.VisSectionIndices.visSectionFirstComponent + g));
                }
                catch
                { }
            }
        }
        Globals.ThisAddIn.Application.EndUndoScope(id, true);

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
        {
            MessageBox.Show("Geometry delete done.");
        }

        return;
    }// End of DoShapeDeleteGeometry

    // Copy Text transform to shape(s)
    public static void CopyTextTransformDataCommon(Visio.Shape shpObj, string sheetKind)
    {
        // Clearing first means a failed read below leaves the list holding only the values read
        // before the failure.
        MyGlobalData.DoTextTransformClearAll();

        // Fetch the seven Text Transform values  
        try
        {
            // The seven cells are addressed by universal name, and their universal formulas are
            // stored in this fixed order. One try covers all the reads, so if one throws, the
            // later cells are not stored and a message is shown.
            MyGlobalData.DoTextTransformAdd(shpObj.get_CellsU("TxtPinX").FormulaU);
            MyGlobalData.DoTextTransformAdd(shpObj.get_CellsU("TxtPinY").FormulaU);

            MyGlobalData.DoTextTransformAdd(shpObj.get_CellsU("TxtWidth").FormulaU);
            MyGlobalData.DoTextTransformAdd(shpObj.get_CellsU("TxtHeight").FormulaU);

            MyGlobalData.DoTextTransformAdd(shpObj.get_CellsU("TxtLocPinX").FormulaU);
            MyGlobalData.DoTextTransformAdd(shpObj.get_CellsU("TxtLocPinY").FormulaU);

            MyGlobalData.DoTextTransformAdd(shpObj.get_CellsU("TxtAngle").FormulaU);
        }
        catch
        {
            MessageBox.Show("Exception copying shape text transform data.");
        }

        return;
    }// End of CopyTextTransformDataCommon

    // Paste Text transform to shape(s)
    public static void PasteTextTransformDataCommon(Visio.Shape shpObj, string sheetKind)
    {
        try
        {
            //Assign the values to the TxtTransform cells
            short readIndex = 0;
            // Values are read by index 0 to 6, in the copy's order, and written with
            // FormulaForceU, which writes even into guarded cells. One try covers all seven
            // writes: if one fails, the earlier cells keep their new formulas, the later ones are
            // left untouched, and a message is shown.
            shpObj.get_CellsU("TxtPinX").FormulaForceU = MyGlobalData.DoTextTransformGet(readIndex++);
            shpObj.get_CellsU("TxtPinY").FormulaForceU = MyGlobalData.DoTextTransformGet(readIndex++);

            shpObj.get_CellsU("TxtWidth").FormulaForceU = MyGlobalData.DoTextTransformGet(readIndex++);
            shpObj.get_CellsU("TxtHeight").FormulaForceU = MyGlobalData.DoTextTransformGet(readIndex++);

            shpObj.get_CellsU("TxtLocPinX").FormulaForceU = MyGlobalData.DoTextTransformGet(readIndex++);
            shpObj.get_CellsU("TxtLocPinY").FormulaForceU = MyGlobalData.DoTextTransformGet(readIndex++);

            shpObj.get_CellsU("TxtAngle").FormulaForceU = MyGlobalData.DoTextTransformGet(readIndex++);
        }
        catch
        {
            MessageBox.Show("Exception pasting shape text transform data.");
        }

        return;
    }// End of PasteTextTransformDataCommon

    // Copy text transforms from shape
    public static void DoShapeCopyTxtTransform()
    {
        // Check if a document exists
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
        {
            MessageBox.Show("No document to copy from.");
            return;
        }

        // Target MUST BE one shape
        Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
        // Exactly one selected shape is the source.
        if (selObj.Count != 1)
        {
            MessageBox.Show("Select one shape to copy text transform data from.");
            return;
        }

        // There is no section check, because these cells are read by name from the shape itself.
        // Read failures are reported inside CopyTextTransformDataCommon.
        CopyTextTransformDataCommon(selObj[1], "shape");

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
        {
            MessageBox.Show("Copy done.");
        }

        return;
    }// End of DoShapeCopyTxtTransform

    // Paste text transform to shape(s)
    public static void DoShapePasteTxtTransform()
    {
        // Check if a document exists
        if (Globals.ThisAddIn.Application.ActiveDocument == null)
        {
            MessageBox.Show("No document to paste to.");
            return;
        }

        // Target MUST BE one or more shape(s)
        Visio.Selection selObj = Globals.ThisAddIn.Application.ActiveWindow.Selection;
        if (selObj.Count < 1)
        {
            MessageBox.Show("Select one or more shapes to paste to.");
            return;
        }

        // Check if there is data to paste
        if (MyGlobalData.GetTextTransformSize() == 0)
        {
            MessageBox.Show("No text transform data to paste.");
            return;
        }

        ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

        int id = Globals.ThisAddIn.Application.BeginUndoScope("Paste shape text transform");

        // Every selected shape gets the same seven formulas, read from index 0 for each shape,
        // inside one undo step.
        for (int i = 1; i <= selObj.Count; i++)
        {
            PasteTextTransformDataCommon(selObj[(short)i], "shape");
        }

        Globals.ThisAddIn.Application.EndUndoScope(id, true);

        if (ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", "False") == "True")
        {
            MessageBox.Show("Paste done.");
        }

        return;
    }// End of DoShapePasteTxtTransform
}
}
