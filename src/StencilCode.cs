/*
 * Carries out the Stencil menu jobs on the documents open in Visio. Each job first gathers the
 * open stencils or a folder's files and asks for choices through a dialog. It then reports, draws
 * on new pages of the active drawing, deletes or renumbers masters, or saves stencils. Choices and
 * the recent and start-up stencil lists are ELRITRA registry values; numbered lists go through
 * GetRegistryList and SetRegistryList, which rely on an empty entry to end a list. The menu jobs
 * call the registration check once their first checks pass, directly or through OpenStencils; the
 * two start-up hooks don't.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// The jobs of the Stencil menu and the recent-stencils button, and the two start-up hooks:
    /// ThisAddIn opens the start-up stencils and feeds every stencil that opens to the MRU list.
    /// </summary>
    public static class StencilCode
    {
        /// <summary>
        /// Reads a numbered list (prefix1, prefix2, ...) under key; the first missing or empty entry
        /// ends it.
        /// </summary>
        public static List<string> GetRegistryList(string key, string prefix)
        {
            // Example: prefix1 = a, prefix2 = b and no prefix3 give [a, b]; a missing value reads
            // as the default, so a gap at prefix2 hides prefix3 and beyond.
            List<string> items = new List<string>();
            for (int n = 1; ; n++)
            {
                string item = ELRITRA_Registry.GetELRITRARegistry(key, prefix + n, "");
                if (item == "")
                    return items;
                items.Add(item);
            }
        }

        /// <summary>
        /// Writes the list from 1 on and an empty entry after it, which ends the list for the reader
        /// and hides any older entries beyond it.
        /// </summary>
        public static void SetRegistryList(string key, string prefix, List<string> items)
        {
            // Example: [x, y] writes prefix1 = x, prefix2 = y and an empty prefix3; an empty list
            // writes only an empty prefix1, which reads back as an empty list.
            for (int n = 1; n <= items.Count; n++)
                ELRITRA_Registry.SetELRITRARegistry(key, prefix + n, items[n - 1]);
            ELRITRA_Registry.SetELRITRARegistry(key, prefix + (items.Count + 1), "");
        }

        /// <summary>
        /// The open stencils, after the registration check; none, with a message, when no stencil is
        /// open or, when the job draws, the active document is not a drawing.
        /// </summary>
        private static List<Visio.Document> OpenStencils(bool drawingNeeded)
        {
            List<Visio.Document> stencils = new List<Visio.Document>();
            Visio.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            // Jobs that draw add pages to the active document, so a stencil or no document at all
            // stops them here.
            if (drawingNeeded && (doc == null || doc.Type != Visio.VisDocumentTypes.visTypeDrawing))
            {
                MessageBox.Show("Please open a drawing to work with.");
                return stencils;
            }
            Visio.Documents documents = Globals.ThisAddIn.Application.Documents;
            for (int index = 1; index <= documents.Count; index++)
            {
                if (documents[index].Type == Visio.VisDocumentTypes.visTypeStencil)
                    stencils.Add(documents[index]);
            }
            // The registration check runs only when there is work to do.
            if (stencils.Count == 0)
                MessageBox.Show("No stencils open.");
            else
                ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            return stencils;
        }

        /// <summary>
        /// Shows the items in NewDocSelectForm, the first one selected, and returns the chosen ones;
        /// none when the dialog is cancelled.
        /// </summary>
        private static string[] PickFromList(string title, string okCaption, bool multiSelect, IEnumerable<string> items)
        {
            NewDocSelectForm dialog = new NewDocSelectForm { Text = title };
            if (!multiSelect)
                dialog.ResetMultiSelect();
            foreach (string item in items)
                dialog.AddToListBox(item);
            dialog.SelectItem(0);
            dialog.EnableOK();
            dialog.SetOKcaption(okCaption);
            dialog.DisableSave();
            // Any result but OK gives an empty array, so callers that loop over the result do
            // nothing.
            if (dialog.ShowDialog() != DialogResult.OK)
                return new string[0];
            return dialog.GetSelectedItems();
        }

        /// <summary>
        /// Lets the user choose one of the open stencils by name; null when none is open or the
        /// choice is cancelled.
        /// </summary>
        private static Visio.Document PickStencil(string title, string okCaption)
        {
            List<Visio.Document> stencils = OpenStencils(false);
            if (stencils.Count == 0)
                return null;
            string[] chosen = PickFromList(title, okCaption, false, stencils.Select(doc => doc.Name));
            // Matched back by name: if two open stencils share a name, the first in document order
            // is returned, and an empty choice gives null.
            return stencils.FirstOrDefault(doc => chosen.Contains(doc.Name));
        }

        private static string Inches(double value)
        {
            // Invariant culture keeps the decimal point as a dot, so 1.2 always gives the formula
            // 1.2 in, whatever the user's number format.
            return value.ToString(CultureInfo.InvariantCulture) + " in";
        }

        /// <summary>
        /// Scales the shape, keeping its proportions, to fit a size x size square: larger shapes
        /// always shrink, smaller ones grow only when enlarge is set.
        /// </summary>
        private static void FitShape(Visio.Shape shape, double size, bool enlarge)
        {
            // Example: 3 x 1.5 in fitted to 1.2 gives factors 0.4 and 0.8; the smaller, 0.4, makes
            // it 1.2 x 0.6 in, so the longer side meets the square and proportions hold.
            double width = shape.CellsU["Width"].ResultIU, height = shape.CellsU["Height"].ResultIU;
            // A shape with no width and no height gives an infinite factor and is left alone.
            double factor = Math.Min(size / width, size / height);
            // A factor below 1 means too large, so the shape always shrinks. With enlarge, a small
            // shape grows too: 0.3 x 0.6 fitted to 0.4 gives factor 0.667 and a 0.2 x 0.4 shape.
            if (factor < 1 || (enlarge && !double.IsInfinity(factor)))
            {
                shape.CellsU["Width"].FormulaU = Inches(width * factor);
                shape.CellsU["Height"].FormulaU = Inches(height * factor);
            }
        }

        private static Visio.Shape TextShape(Visio.Page page, double x1, double y1, double x2, double y2, string text)
        {
            // Line and fill pattern 0 turn off the border and the fill, leaving only the text
            // visible.
            Visio.Shape shape = page.DrawRectangle(x1, y1, x2, y2);
            shape.Text = text;
            shape.CellsU["LinePattern"].FormulaU = "0";
            shape.CellsU["FillPattern"].FormulaU = "0";
            return shape;
        }

        /// <summary>
        /// Called once at start by ThisAddIn: opens every start-up stencil docked and read-only when
        /// the list is switched on. A stencil that no longer opens is skipped.
        /// </summary>
        public static void OpenStartupStencils()
        {
            // The list stays off unless the switch was stored as true.
            if (!ELRITRA_Registry.GetELRITRARegistryBool(ELRITRA_Registry.StencilsStartup, ELRITRA_Registry.StencilStartupActive, false))
                return;
            // OpenDocked's result is ignored here, so a stencil that fails to open is skipped
            // without a message.
            foreach (string stencil in GetRegistryList(ELRITRA_Registry.StencilsStartup, ELRITRA_Registry.StencilStartupItem))
                OpenDocked(stencil);
        }

        /// <summary>
        /// Opens a stencil docked and read-only; false when it doesn't open.
        /// </summary>
        private static bool OpenDocked(string stencil)
        {
            try
            {
                // The two flags are combined bitwise: docked in the drawing window and read-only.
                Globals.ThisAddIn.Application.Documents.OpenEx(stencil, (short)(Visio.VisOpenSaveArgs.visOpenDocked | Visio.VisOpenSaveArgs.visOpenRO));
                return true;
            }
            catch
            {
                // Any exception counts as a failure to open.
                return false;
            }
        }

        private static string MRUSetting(string value, string defaultValue)
        {
            // All recent-list settings are string values under the StencilMRU key; callers compare
            // them with the texts True and False.
            return ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilMRU, value, defaultValue);
        }

        /// <summary>
        /// Handler of Application.DocumentOpened: puts an opened stencil first in the MRU list,
        /// without duplicates and capped at StencilMRUMaxCount, unless the list is switched off.
        /// </summary>
        public static void AddStencilToMRU(Visio.Document doc)
        {
            // Only the exact text False switches the list off; any other value, or none, leaves it
            // on.
            if (doc.Type != Visio.VisDocumentTypes.visTypeStencil
                || MRUSetting(ELRITRA_Registry.StencilMRUenabled, "True") == "False")
                return;
            List<string> items = GetRegistryList(ELRITRA_Registry.StencilMRU, ELRITRA_Registry.StencilMRUItem);
            // Removes the earlier entry with the same full path, so a reopened stencil moves to
            // the front instead of appearing twice. Example with a cap of 3: [a, b, c] and opening
            // b gives [b, a, c]; opening d gives [d, a, b].
            items.Remove(doc.FullName);
            items.Insert(0, doc.FullName);
            int maxCount = Convert.ToInt32(MRUSetting(ELRITRA_Registry.StencilMRUMaxCount, "3"));
            // Entries past the cap are dropped, and the terminator written after the last kept
            // entry hides any older stored ones.
            SetRegistryList(ELRITRA_Registry.StencilMRU, ELRITRA_Registry.StencilMRUItem, items.Take(maxCount).ToList());
        }

        public static void ProcessStencilMRU()
        {
            // As in AddStencilToMRU, only the text False counts as off.
            if (MRUSetting(ELRITRA_Registry.StencilMRUenabled, "True") == "False")
            {
                MessageBox.Show("The recent stencils list is switched off in Options.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            int maxCount = Convert.ToInt32(MRUSetting(ELRITRA_Registry.StencilMRUMaxCount, "3"));
            bool hideMissing = MRUSetting(ELRITRA_Registry.StencilMRUhideMissing, "True") != "False";
            // Take comes before Where, so missing files shorten the shown list instead of letting
            // entries beyond the cap take their places. With hideMissing off, missing files are
            // listed and fail when opened.
            List<string> items = GetRegistryList(ELRITRA_Registry.StencilMRU, ELRITRA_Registry.StencilMRUItem)
                .Take(maxCount).Where(item => !hideMissing || File.Exists(item)).ToList();
            if (items.Count == 0)
            {
                MessageBox.Show("No recently used stencils.");
                return;
            }
            // Several stencils can be chosen at once; each that fails gets its own message and the
            // rest still open.
            foreach (string stencil in PickFromList("Recent stencils", "Open", true, items))
                if (!OpenDocked(stencil))
                    MessageBox.Show("Could not open " + stencil);
        }

        public static void ManageStartupStencils()
        {
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            new ManageStartupStencilsForm().ShowDialog();
        }

        public static void CloseAllStencils()
        {
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            Visio.Documents documents = Globals.ThisAddIn.Application.Documents;
            // Backwards, as each close takes the document out of the collection.
            for (int index = documents.Count; index > 0; index--)
            {
                if (documents[index].Type == Visio.VisDocumentTypes.visTypeStencil)
                    documents[index].Close();
            }
        }

        public static void HideShapeSearchWindow()
        {
            Visio.Window window = Globals.ThisAddIn.Application.ActiveWindow;
            if (window == null)
            {
                MessageBox.Show("No drawing window open.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            // The Shape Search pane is found among the active window's sub-windows by its window
            // ID and hidden, not closed.
            window.Windows.get_ItemFromID((int)Visio.VisWinTypes.visWinIDShapeSearch).Visible = false;
        }

        private static void ReportField(OutputDialog od, bool leadIn, string label, object value)
        {
            // With lead-in the line reads, for example, "   Title = Shapes"; without it only the
            // value is written, with no label.
            od.OutputTextnl((leadIn ? "   " + label + " = " : "") + value);
        }

        public static void StencilReport()
        {
            List<Visio.Document> stencils = OpenStencils(false);
            if (stencils.Count == 0)
                return;
            if (new StencilReportOptionsForm().ShowDialog() != DialogResult.OK)
                return;

            // Read after the dialog has stored the choices, as the other reports do.
            Func<string, bool> option = value => ELRITRA_Registry.GetELRITRARegistryBool(ELRITRA_Registry.StencilReport, value, true);
            // Every option defaults to true, so options never stored show everything.
            bool header = option(ELRITRA_Registry.StencilReportShowStencilHeaderInfo);
            bool counts = option(ELRITRA_Registry.StencilReportShowCounts);
            bool name = option(ELRITRA_Registry.StencilReportShowName);
            bool nameU = option(ELRITRA_Registry.StencilReportShowNameU);
            bool baseID = option(ELRITRA_Registry.StencilReportShowBaseID);
            bool prompt = option(ELRITRA_Registry.StencilReportShowPrompt);
            bool shapeType = option(ELRITRA_Registry.StencilReportShowShapeType);
            bool keywords = option(ELRITRA_Registry.StencilReportShowKeywords);
            bool copyright = option(ELRITRA_Registry.StencilReportShowCopyright);
            bool icon = option(ELRITRA_Registry.StencilReportShowIcon);
            bool index = option(ELRITRA_Registry.StencilReportShowIndexWithinStencil);
            bool leadIn = option(ELRITRA_Registry.StencilReportShowLeadinText);
            bool checkNames = option(ELRITRA_Registry.StencilReportCheckNameNameU);

            OutputDialog od = new OutputDialog { Text = "Stencil report" };
            // Excel, stop and save are off while the report is written; save is switched on once
            // it has finished.
            od.EnableExcelButton(false);
            od.EnableStopButton(false);
            od.EnableOutputSaveTextButton(false);
            // Shown modeless, so the report stays open while the user goes on working in Visio.
            od.Show();
            od.BringToFront();

            int totalMasters = 0;
            foreach (Visio.Document stencil in stencils)
            {
                od.OutputTextnl("Stencil " + stencil.FullName);
                if (header)
                {
                    ReportField(od, leadIn, "Title", stencil.Title);
                    ReportField(od, leadIn, "Creator", stencil.Creator);
                    ReportField(od, leadIn, "Description", stencil.Description);
                }
                if (counts)
                    ReportField(od, leadIn, "Masters", stencil.Masters.Count);
                // Masters are added to the total even when counts are hidden; the total is printed
                // only with counts on.
                totalMasters += stencil.Masters.Count;
                // Masters count from 1; each master's fields follow in this order, each printed
                // only if its option is on.
                for (int i = 1; i <= stencil.Masters.Count; i++)
                {
                    Visio.Master master = stencil.Masters[i];
                    if (index) ReportField(od, leadIn, "Index", master.Index);
                    if (name) ReportField(od, leadIn, "Name", master.Name);
                    if (nameU) ReportField(od, leadIn, "NameU", master.NameU);
                    if (baseID) ReportField(od, leadIn, "BaseID", master.BaseID);
                    if (prompt) ReportField(od, leadIn, "Prompt", master.Prompt);
                    if (shapeType) ReportField(od, leadIn, "Type", master.Type);
                    if (keywords) ReportField(od, leadIn, "Keywords", master.Keywords);
                    if (copyright) ReportField(od, leadIn, "Copyright", master.Copyright);
                    if (icon) ReportField(od, leadIn, "Icon size", master.IconSize);
                    // Flags masters whose local and universal names differ; this line prints even
                    // when neither name field is shown.
                    if (checkNames && master.Name != master.NameU)
                        od.OutputTextnl("   Name and NameU differ: " + master.Name + " / " + master.NameU);
                }
            }
            if (counts)
                od.OutputTextnl("Stencils = " + stencils.Count + ", masters = " + totalMasters);
            od.OutputTextnl("Stencil report finished.");
            od.EnableOutputSaveTextButton(true);
        }

        /// <summary>
        /// Drops the chosen stencil's masters on new pages of the active drawing, Wide x High cells
        /// of 1.5 in to a page, with an optional header and grid; shapes are fitted to the cells.
        /// </summary>
        public static void StencilDisplay()
        {
            Visio.Application app = Globals.ThisAddIn.Application;
            List<Visio.Document> stencils = OpenStencils(true);
            if (stencils.Count == 0)
                return;
            StencilDisplayForm form = new StencilDisplayForm();
            foreach (Visio.Document doc in stencils)
                form.AddStencilName(doc.Name);
            if (form.ShowDialog() != DialogResult.OK)
                return;

            Visio.Document stencil = stencils.First(doc => doc.Name == form.GetSelectedStencil());
            // The grid defaults to 4 x 4 cells, and small shapes are not enlarged unless the
            // stored choice says so.
            int wide = Convert.ToInt32(ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayWide, "4"));
            int high = Convert.ToInt32(ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayHigh, "4"));
            bool showHeader = ELRITRA_Registry.GetELRITRARegistryBool(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayShowHeader, true);
            bool showGrid = ELRITRA_Registry.GetELRITRARegistryBool(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayShowGrid, true);
            bool expandSmall = ELRITRA_Registry.GetELRITRARegistryBool(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayExpandSmall, false);
            // Cell side in inches; a page is wide x high cells, with a 0.5 in header strip on top.
            const double cell = 1.5;

            Visio.Page page = null;
            for (int i = 0; i < stencil.Masters.Count; i++)
            {
                // n is the master's place on its page, and 0 starts a new page. With 4 x 4,
                // masters 0 to 15 go on the first page and 16 starts the second.
                int n = i % (wide * high);
                if (n == 0)
                {
                    // Because i starts at 0, the first pass always makes a page, so page is set
                    // before any Drop.
                    page = app.ActiveDocument.Pages.Add();
                    page.PageSheet.CellsU["PageWidth"].FormulaU = Inches(wide * cell);
                    page.PageSheet.CellsU["PageHeight"].FormulaU = Inches(high * cell + 0.5);
                    // The header fills the extra half inch of page height above the grid.
                    if (showHeader)
                        TextShape(page, 0, high * cell, wide * cell, high * cell + 0.5, stencil.Name);
                    if (showGrid)
                    {
                        for (int cellIndex = 0; cellIndex < wide * high; cellIndex++)
                        {
                            // Grid cells count from the bottom left: with wide 4, cell 5 is column
                            // 1, row 1, with its corner at (1.5, 1.5).
                            double x = cellIndex % wide * cell, y = cellIndex / wide * cell;
                            page.DrawRectangle(x, y, x + cell, y + cell).CellsU["FillPattern"].FormulaU = "0";
                        }
                    }
                    // Each new page is shown as it is made, so the last page is in view at the
                    // end.
                    app.ActiveWindow.Page = page;
                }
                // Shapes fill rows from the top left: with 4 x 4, n = 5 is column 1, row 1 from
                // the top, dropped at the cell centre (2.25, 3.75). Masters count from 1, hence i
                // + 1.
                Visio.Shape shape = page.Drop(stencil.Masters[i + 1], (n % wide + 0.5) * cell, (high - n / wide - 0.5) * cell);
                // Fitted to 1.2 in, which leaves a margin of 0.15 in on each side of the 1.5 in
                // cell.
                FitShape(shape, cell * 0.8, expandSmall);
            }
        }

        public static void CreateNewStencilMasterBaseIDs()
        {
            Visio.Document stencil = PickStencil("Stencil to give new BaseIDs", "New IDs");
            if (stencil == null)
                return;
            for (int i = 1; i <= stencil.Masters.Count; i++)
            {
                // Each master gets a fresh BaseID and UniqueID, in upper case inside braces; the
                // old IDs are not kept anywhere.
                stencil.Masters[i].BaseID = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
                stencil.Masters[i].UniqueID = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
            }
            MessageBox.Show(stencil.Masters.Count + " masters of " + stencil.Name + " have new BaseIDs.");
        }

        public static void DeleteItemFromStencil()
        {
            Visio.Document stencil = PickStencil("Stencil to delete from", "Select");
            // An empty stencil ends the job before any master list is shown.
            if (stencil == null || stencil.Masters.Count == 0)
                return;
            List<string> names = new List<string>();
            for (int i = 1; i <= stencil.Masters.Count; i++)
                names.Add(stencil.Masters[i].Name);
            // Single choice; the master is looked up by name and deleted, and a cancelled dialog
            // deletes nothing.
            foreach (string name in PickFromList("Master to delete from " + stencil.Name, "Delete", false, names))
                stencil.Masters[name].Delete();
        }

        /// <summary>
        /// Draws a picture of one stencil's masters, in a grid a chosen number of columns wide, on
        /// a new page of the active drawing. The dialog's choices are stored for next time.
        /// </summary>
        public static void CreateStencilIllustration()
        {
            Visio.Application app = Globals.ThisAddIn.Application;
            List<Visio.Document> stencils = OpenStencils(true);
            if (stencils.Count == 0)
                return;

            StencilIllustrationDialog dialog = new StencilIllustrationDialog();
            foreach (Visio.Document doc in stencils)
                dialog.AddStencilName(doc.Name);
            // The stored version and style preset the dialog's radio buttons; a stored value that
            // matches none of them leaves all of them unchecked.
            string version = ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilIllustration, ELRITRA_Registry.StencilIllustrationVersion, "2016");
            dialog.SetVisio2003(version == "2003");
            dialog.SetVisio2007(version == "2007");
            dialog.SetVisio2010(version == "2010");
            dialog.SetVisio2013(version == "2013");
            dialog.SetVisio2016(version == "2016");
            dialog.SetVisio2019(version == "2019");
            string style = ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilIllustration, ELRITRA_Registry.StencilIllustrationStyle, "IconsAndNames");
            dialog.SetIconsAndNames(style == "IconsAndNames");
            dialog.SetIconsOnly(style == "IconsOnly");
            dialog.SetNamesOnly(style == "NamesOnly");
            dialog.SetIconsAndDetails(style == "IconsAndDetails");
            dialog.SetNamesUnderIcons(style == "NamesUnderIcons");
            dialog.SetShapesWide(Convert.ToInt32(ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilIllustration, ELRITRA_Registry.StencilIllustrationWidth, "2")));
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            // Read back in the order shown; when none of the earlier options is checked, the last
            // one, 2019 or IconsAndNames, is taken.
            version = dialog.GetVisio2003() ? "2003" : dialog.GetVisio2007() ? "2007" : dialog.GetVisio2010() ? "2010"
                : dialog.GetVisio2013() ? "2013" : dialog.GetVisio2016() ? "2016" : "2019";
            style = dialog.GetIconsOnly() ? "IconsOnly" : dialog.GetNamesOnly() ? "NamesOnly" : dialog.GetIconsAndDetails() ? "IconsAndDetails"
                : dialog.GetNamesUnderIcons() ? "NamesUnderIcons" : "IconsAndNames";
            // At least one column, as wide is used below as a divisor and as a modulus.
            int wide = Math.Max(1, dialog.GetShapesWide());
            // Stored before drawing, so the dialog opens with these choices next time.
            ELRITRA_Registry.SetELRITRARegistry(ELRITRA_Registry.StencilIllustration, ELRITRA_Registry.StencilIllustrationVersion, version);
            ELRITRA_Registry.SetELRITRARegistry(ELRITRA_Registry.StencilIllustration, ELRITRA_Registry.StencilIllustrationStyle, style);
            ELRITRA_Registry.SetELRITRARegistry(ELRITRA_Registry.StencilIllustration, ELRITRA_Registry.StencilIllustrationWidth, wide.ToString());

            Visio.Document stencil = stencils.First(doc => doc.Name == dialog.GetSelectedStencil());
            bool icons = style != "NamesOnly", names = style != "IconsOnly", under = style == "NamesUnderIcons";
            bool actualShape = dialog.GetUseActualShape();
            // Cells are 1 in wide when names go under icons or there are no names, else 2.5 in;
            // they are 1 in high only with names under icons, else 0.6 in.
            double cellWidth = under || !names ? 1.0 : 2.5, cellHeight = under ? 1.0 : 0.6;
            // Rows are rounded up: 5 masters, 2 wide gives (5 + 1) / 2 = 3 rows.
            int rows = (stencil.Masters.Count + wide - 1) / wide;

            Visio.Page page = app.ActiveDocument.Pages.Add();
            // Any failure to name the page after the stencil is ignored, leaving the page its
            // default name.
            try
            {
                page.Name = dialog.GetUseFileExtension() ? stencil.Name : Path.GetFileNameWithoutExtension(stencil.Name);
            }
            catch
            {
            }
            page.PageSheet.CellsU["PageWidth"].FormulaU = Inches(wide * cellWidth);
            // At least one row of height, so a stencil with no masters still gets a page of
            // nonzero height.
            page.PageSheet.CellsU["PageHeight"].FormulaU = Inches(Math.Max(1, rows) * cellHeight);
            // Stencil panes before Visio 2013 had a shaded background; later ones are white.
            if (String.Compare(version, "2013") < 0)
                page.DrawRectangle(0, 0, wide * cellWidth, rows * cellHeight).CellsU["FillForegnd"].FormulaU = "RGB(214,223,247)";
            for (int i = 0; i < stencil.Masters.Count; i++)
            {
                Visio.Master master = stencil.Masters[i + 1];
                // Top-left corner of the master's cell.
                double x = i % wide * cellWidth, y = (rows - i / wide) * cellHeight;
                if (icons)
                {
                    // The icon's centre is iconX + 0.2. With names under icons it is centred in
                    // the cell; otherwise it is 0.3 in from the cell's left edge. Either way it
                    // sits 0.3 in below the cell's top edge.
                    double iconX = under ? x + cellWidth / 2 - 0.2 : x + 0.1;
                    Visio.Shape icon;
                    if (actualShape)
                        icon = page.Drop(master, iconX + 0.2, y - 0.3);
                    else
                    {
                        // Without the actual shape, the master's icon is exported to a uniquely
                        // named temporary BMP and imported as a shape. The file is then deleted
                        // and the shape moved to the same centre.
                        string iconFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
                        master.ExportIcon(iconFile, (short)Visio.VisMasterProperties.visIconFormatBMP);
                        icon = page.Import(iconFile);
                        File.Delete(iconFile);
                        icon.CellsU["PinX"].ResultIU = iconX + 0.2;
                        icon.CellsU["PinY"].ResultIU = y - 0.3;
                    }
                    // Either way the icon is fitted to a 0.4 in square, and enlarged if it is
                    // smaller.
                    FitShape(icon, 0.4, true);
                }
                // Beside an icon, the name box starts 0.6 in into the cell, past the icon. Under
                // an icon, it runs from 0.05 in above the cell bottom to 0.55 in below the cell
                // top, clear of the icon. Details add the prompt on a second line.
                if (names)
                    TextShape(page, under || !icons ? x : x + 0.6, y - cellHeight + 0.05, x + cellWidth, under ? y - 0.55 : y - 0.05,
                        style == "IconsAndDetails" ? master.Name + "\n" + master.Prompt : master.Name);
            }
            // The new page is shown once drawing is done.
            app.ActiveWindow.Page = page;
        }

        /// <summary>
        /// Saves every open stencil that has a file again, beside it, with the new extension.
        /// </summary>
        private static void SaveStencilsAs(string extension)
        {
            List<Visio.Document> stencils = OpenStencils(false);
            if (stencils.Count == 0)
                return;
            int saved = 0;
            foreach (Visio.Document stencil in stencils)
            {
                // A stencil that was never saved has an empty path and no folder to save beside,
                // so it is skipped and not counted.
                if (stencil.Path == "")
                    continue;
                // Example: a.vss with .vssx is saved as a.vssx in the same folder.
                stencil.SaveAs(Path.ChangeExtension(stencil.FullName, extension));
                saved++;
            }
            MessageBox.Show(saved + " stencils saved as " + extension + ".");
        }

        public static void SaveStencilsAsVSS()
        {
            SaveStencilsAs(".vss");
        }

        public static void SaveStencilsAsVSSX()
        {
            SaveStencilsAs(".vssx");
        }

        /// <summary>
        /// Converts each file of the chosen extension in a folder to the other stencil format.
        /// </summary>
        public static void BulkConvertStencilFormat()
        {
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            // Both choice lists offer the same three formats; the defaults are vss to vssx.
            string[] formats = { "vss", "vssx", "vssm" };
            if (new StencilFolderOptionsForm("Bulk convert stencil format", ELRITRA_Registry.BulkConvertStencil, "Stencil folder", ELRITRA_Registry.BulkConvertStencilStencilPath,
                new[] { "Convert from", ELRITRA_Registry.InputStencilFormat, "vss" }.Concat(formats).ToArray(),
                new[] { "Convert to", ELRITRA_Registry.OutputStencilFormat, "vssx" }.Concat(formats).ToArray()).ShowDialog() != DialogResult.OK)
                return;
            // The form has stored every choice.
            string input = "." + ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.BulkConvertStencil, ELRITRA_Registry.InputStencilFormat, "");
            string output = "." + ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.BulkConvertStencil, ELRITRA_Registry.OutputStencilFormat, "");
            string folder = ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.BulkConvertStencil, ELRITRA_Registry.BulkConvertStencilStencilPath, "");
            int converted = 0;
            // The stencils opened here are not the user's, so the recent stencils list is put back after them.
            List<string> recent = GetRegistryList(ELRITRA_Registry.StencilMRU, ELRITRA_Registry.StencilMRUItem);
            // Only the folder's top level is searched.
            foreach (string file in Directory.GetFiles(folder))
            {
                // Compared by extension, as a "*.vss" search pattern also finds ".vssx" files on Windows.
                if (Path.GetExtension(file).ToLower() != input)
                    continue;
                // Opened hidden, saved in the new format beside the original and closed, so
                // nothing stays open.
                Visio.Document stencil = Globals.ThisAddIn.Application.Documents.OpenEx(file, (short)Visio.VisOpenSaveArgs.visOpenHidden);
                stencil.SaveAs(Path.ChangeExtension(file, output));
                stencil.Close();
                converted++;
            }
            // The list read before the loop is written back, so any entry added during the loop is
            // overwritten or hidden.
            SetRegistryList(ELRITRA_Registry.StencilMRU, ELRITRA_Registry.StencilMRUItem, recent);
            MessageBox.Show(converted + " stencils converted to " + output + ".");
        }

        /// <summary>
        /// Makes a new stencil, in the chosen measurement system, with one master per image file
        /// named after the file, then saves it where the user says or leaves it open unsaved.
        /// </summary>
        public static void CreateStencilFromImages()
        {
            Visio.Application app = Globals.ThisAddIn.Application;
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            // Units default to US and the image format to *.png.
            if (new StencilFolderOptionsForm("Stencil from images", ELRITRA_Registry.StencilImportFromImages, "Image folder", ELRITRA_Registry.StencilImportFromImagesPath,
                new[] { "Units", ELRITRA_Registry.StencilImportFromImagesUnits, "US units", "US units", "Metric" },
                new[] { "Image format", ELRITRA_Registry.StencilImportFromImagesFormat, "*.png", "*.png", "*.jpg", "*.bmp", "*.gif", "*.*" }).ShowDialog() != DialogResult.OK)
                return;
            // The form has stored every choice.
            string units = ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilImportFromImages, ELRITRA_Registry.StencilImportFromImagesUnits, "");
            string format = ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilImportFromImages, ELRITRA_Registry.StencilImportFromImagesFormat, "");
            // The stored format is both the filter's text and its pattern: *.png gives Images
            // (*.png)|*.png.
            OpenFileDialog imageFiles = new OpenFileDialog
            {
                Multiselect = true,
                Title = "Images to make masters of",
                Filter = "Images (" + format + ")|" + format,
                InitialDirectory = ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilImportFromImages, ELRITRA_Registry.StencilImportFromImagesPath, "")
            };
            if (imageFiles.ShowDialog() != DialogResult.OK)
                return;

            // The new stencil starts empty, in the chosen measurement system: Metric gives metric,
            // any other value US.
            Visio.Document stencil = app.Documents.AddEx("", units == "Metric" ? Visio.VisMeasurementSystem.visMSMetric : Visio.VisMeasurementSystem.visMSUS,
                (int)Visio.VisOpenSaveArgs.visAddStencil, 0);
            // Each image is imported on a hidden scratch drawing and dropped from there onto the
            // stencil's masters.
            Visio.Document scratch = app.Documents.AddEx("", Visio.VisMeasurementSystem.visMSDefault, (int)Visio.VisOpenSaveArgs.visAddHidden, 0);
            foreach (string file in imageFiles.FileNames)
            {
                // Import places the image on the scratch page, and Masters.Drop makes that shape a
                // new master of the stencil. The master is named after the file without its
                // extension, so arrow.png gives arrow.
                Visio.Shape image = scratch.Pages[1].Import(file);
                Visio.Master master = stencil.Masters.Drop(image, 0, 0);
                master.Name = Path.GetFileNameWithoutExtension(file);
                // NameU gets the same text, so the local and universal names agree.
                master.NameU = master.Name;
                // The scratch copy is deleted once its master exists.
                image.Delete();
            }
            // Marking the scratch drawing as saved lets it close without being saved.
            scratch.Saved = true;
            scratch.Close();

            SaveFileDialog saveStencil = new SaveFileDialog
            {
                Title = "Save the new stencil",
                Filter = "Stencil (*.vssx)|*.vssx|Stencil 2003-2010 (*.vss)|*.vss",
                DefaultExt = ".vssx"
            };
            // A cancelled save leaves the new stencil open and unsaved.
            if (saveStencil.ShowDialog() == DialogResult.OK)
                stencil.SaveAs(saveStencil.FileName);
        }
    }
}
