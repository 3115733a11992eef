/*
 * Covers the page commands: image and web export, reports, page copies, adding, finding and
 * renaming pages, comment handling, and copying page-sheet sections between pages. Each test calls
 * NewPage, which starts the application through Harness, adds a blank document and sets the static
 * app field that the other helpers need. The test then builds the page and registers answers for
 * each dialog the command will open. Finally it presses the ribbon button by id and checks files
 * on disk, output window text, Harness.Messages or the document itself.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA.Tests
{
    public class PageJobsTests
    {
        const short Action = 240, User = 242, Prop = 243;
        static Visio.Application app;

        static Visio.Page NewPage()
        {
            app = Harness.Start();
            app.Documents.Add("");
            return app.ActivePage;
        }

        /// <summary>
        /// Adds a page and makes the window show it, because the paste commands act on the page in
        /// the active window rather than on the newest page.
        /// </summary>
        static Visio.Page ShowNewPage()
        {
            var p = app.ActiveDocument.Pages.Add();
            app.ActiveWindow.Page = p;
            return p;
        }

        /// <summary>
        /// Output text uses CRLF line ends; removing \r lets the expected strings use \n alone.
        /// </summary>
        static string Out(string title) { return Harness.Output(title).Replace("\r", ""); }

        static string TempDir()
        {
            // A fresh GUID-named folder per call keeps files left by earlier runs from satisfying
            // File.Exists.
            string d = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        static string[] Names(Visio.Document d) { return d.Pages.Cast<Visio.Page>().Select(p => p.Name).ToArray(); }

        /// <summary>
        /// Registers the answer for the page-count dialog that the copy and add-pages commands
        /// open; n is typed into the box as text.
        /// </summary>
        static void HowMany(string n)
        {
            Harness.Answer("AskHowManyPagesForm", f => { Harness.Set(f, "HowManyTextBox", n); Harness.Click(f, "OKButton"); });
        }

        [Fact]
        public void ExportPagesAsImagesWritesActivePageImage()
        {
            NewPage();
            string dir = TempDir();
            Harness.Answer("ExportAsImagesForm", f => { Harness.Set(f, "PathTextBox", dir); Harness.Set(f, "FileNameTextBox", "pic"); Harness.Set(f, "FormatComboBox", "png"); Harness.Click(f, "OKButton"); });
            Harness.Press("ExportPagesAsImagesMenuButton");
            // The file name is the typed base name, a dash and the page number, with the chosen
            // format as its extension.
            Assert.True(File.Exists(Path.Combine(dir, "pic-1.png")));
        }

        [Fact]
        public void PageAlternativeWebPageExportWritesPageWithShapeText()
        {
            NewPage().DrawRectangle(0, 0, 1, 1).Text = "hello";
            string dir = TempDir();
            Harness.Answer("AlternativeWebpageOutputForm", f => { Harness.Set(f, "PathTextBox", dir); Harness.Click(f, "OKButton"); });
            Harness.Press("PageAlternativeWebPageExportMenuButton");
            // Both files take the new document's default name Drawing1. The page image adds -1 for
            // its page number.
            Assert.Contains("hello", File.ReadAllText(Path.Combine(dir, "Drawing1.html")));
            Assert.True(File.Exists(Path.Combine(dir, "Drawing1-1.png")));
        }

        [Fact]
        public void ShapesOnPageReportListsEveryLayerOfAShape()
        {
            var page = NewPage();
            var s = page.DrawRectangle(0, 0, 1, 1);
            page.Layers.Add("Walls").Add(s, 0);
            page.Layers.Add("Doors").Add(s, 0);
            Harness.Answer("ShapesOnPageOptionsForm", f => Harness.Click(f, "OKButton"));
            Harness.Press("ShapesOnPageReportMenuButton");
            // The shape's layers are listed comma-separated, in the order the shape joined them.
            Assert.Contains("   Layers = Walls, Doors\n", Out("Shapes report"));
        }

        [Fact]
        public void CountShapesOnPageReportCountsActivePage()
        {
            var page = NewPage();
            page.DrawRectangle(0, 0, 1, 1);
            page.DrawRectangle(2, 0, 3, 1);
            Harness.Press("CountShapesOnPageReportMenuButton");
            Assert.Contains("Top-level shapes = 2", Out("Count shapes report"));
        }

        [Fact]
        public void PageWordCountReportCountsWordsOnPage()
        {
            NewPage().DrawRectangle(0, 0, 1, 1).Text = "one two three";
            Harness.Press("PageWordCountReportMenuButton");
            // "one two three" counts as 3 words under the page's name.
            Assert.Contains("Page-1: 3 words", Out("Page word count"));
        }

        [Fact]
        public void ShapesTextExportThisPageExportsActivePageOnly()
        {
            NewPage().DrawRectangle(0, 0, 1, 1).Text = "alpha";
            // The second page is added without being shown, so the export must list "alpha" alone.
            app.ActiveDocument.Pages.Add().DrawRectangle(0, 0, 1, 1).Text = "beta";
            Harness.Press("ShapesTextExportThisPageMenuButton");
            Assert.Equal("alpha\nDone\n", Out("Text Report"));
        }

        // One "Yes to all" answers the four trim questions of both pages: a second dialog would go
        // unanswered and fail the press.
        [Fact]
        public void PageReportTrimsNamesShowsFractionScaleAndUnhides()
        {
            var page = NewPage();
            page.Name = " Plan ";
            var site = app.ActiveDocument.Pages.Add();
            site.Name = "Site ";
            // With PageScale 0.25 in and DrawingScale 1 ft, the report writes the page side as the
            // fraction 1/4.
            page.PageSheet.CellsU["DrawingScaleType"].FormulaU = "1";
            page.PageSheet.CellsU["PageScale"].FormulaU = "0.25 in";
            page.PageSheet.CellsU["DrawingScale"].FormulaU = "1 ft";
            site.PageSheet.CellsU["UIVisibility"].FormulaU = "1";
            Harness.Answer("YesNoYesToAllNoToAll", f => Harness.Click(f, "YesToAllButton"));
            // Plain message boxes the command shows are answered Yes.
            Harness.MessageBoxAnswer = DialogResult.Yes;
            Harness.Press("PageReportMenuButton");
            Assert.Equal(new[] { "Plan", "Plan", "Site", "Site" }, new[] { page.Name, page.NameU, site.Name, site.NameU });
            Assert.Contains("  scale = 1/4 in : 1 ft\n", Out("Page Report"));
            // The hidden page, whose UIVisibility is 1, is made visible again by writing 0.
            Assert.Equal("0", site.PageSheet.CellsU["UIVisibility"].FormulaU);
        }

        [Fact]
        public void PageShapeDataReportListsRowsAndCountsProblems()
        {
            var sheet = NewPage().PageSheet;
            sheet.AddRow(Prop, 0, 0);
            // The local name differs from the universal one. The report shows RowNameU and flags
            // two possible problems for this single row.
            sheet.CellsSRC[Prop, 0, 0].RowName = "Kosten";
            sheet.CellsSRC[Prop, 0, 0].RowNameU = "Cost";
            Harness.Press("PageShapeDataReportMenuButton");
            string text = Out("Page shapedata report");
            Assert.Contains("  RowNameU  = Cost\n", text);
            Assert.Contains("2 possible problems found.", text);
        }

        [Fact]
        public void PageConnectionsReportShowsConnectorBetweenShapes()
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            var b = page.DrawRectangle(3, 0, 4, 1);
            var c = page.DrawLine(1, 0.5, 3, 0.5);
            a.Name = "A"; b.Name = "B"; c.Name = "C";
            c.CellsU["BeginX"].GlueTo(a.CellsU["PinX"]);
            c.CellsU["EndX"].GlueTo(b.CellsU["PinX"]);
            Harness.Answer("ShapeConnectionsReportDialog", f => Harness.Click(f, "OKButton"));
            Harness.Press("PageConnectionsBetweenShapesReportMenuButton");
            // The chain lists the connector between the two shapes it is glued to, begin end
            // first.
            Assert.Contains("A -> C -> B\n", Out("Page connections Report"));
        }

        // Two unnamed layers: the error of the first is kept when the second adds its own.
        [Fact]
        public void PageCopyToThisDocumentCopiesShapesAndLayersAndReportsAllErrors()
        {
            var page = NewPage();
            page.DrawRectangle(0, 0, 1, 1).Text = "box";
            page.Layers.Add("");
            page.Layers.Add("");
            HowMany("1");
            Harness.Press("PageCopyToThisDocumentMenuButton");
            // With "1" typed, exactly one copy is added after the original, as page 2. Both
            // unnamed layers come with it.
            var copy = app.ActiveDocument.Pages[2];
            Assert.Equal("box", copy.Shapes[1].Text);
            Assert.Equal(2, copy.Layers.Count);
            Assert.Contains("Layer 1 has no name\nLayer 2 has no name\n", Out("Error report"));
            Assert.Contains("Page duplication done", Harness.Messages);
        }

        [Fact]
        public void SelectByMasterSelectsShapesOfChosenMaster()
        {
            var page = NewPage();
            // Masters.Drop turns the drawn rectangle into a document master. That rectangle is
            // Shapes[1] and is deleted, leaving only the two dropped instances and one plain
            // rectangle.
            var m = app.ActiveDocument.Masters.Drop(page.DrawRectangle(0, 0, 1, 1), 0, 0);
            m.Name = "Desk";
            page.Shapes[1].Delete();
            page.Drop(m, 1, 1);
            page.Drop(m, 2, 2);
            page.DrawRectangle(3, 3, 4, 4);
            // The only master sits at list index 0. The plain rectangle must stay unselected, so
            // exactly two shapes come back, both of master m.
            Harness.Answer("SelectByMasterForm", f => { Harness.Set(f, "MastersListBox", 0); Harness.Click(f, "SelectButton"); });
            Harness.Press("SelectByMasterMenuButton");
            var sel = app.ActiveWindow.Selection.Cast<Visio.Shape>().ToList();
            Assert.Equal(2, sel.Count);
            Assert.All(sel, s => Assert.Same(m, s.Master));
        }

        [Fact]
        public void PageCopyToOtherDocumentAddsPageToChosenDocument()
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            var b = page.DrawRectangle(3, 0, 4, 1);
            var c = page.DrawLine(1, 0.5, 3, 0.5);
            a.Text = "box";
            c.CellsU["BeginX"].GlueTo(a.CellsU["PinX"]);
            c.CellsU["EndX"].GlueTo(b.CellsU["PinX"]);
            var target = app.Documents.Add("");
            // Adding target made its window active. Activating window 1 puts the source drawing
            // back in front, so the command copies its page.
            app.Windows[1].Activate();
            Harness.Answer("NewDocSelectForm", f => { Harness.Set(f, "ItemsListBox", 1); Harness.Click(f, "OKButton"); });
            Harness.Press("PageCopyToOtherDocumentMenuButton");
            Assert.Equal(2, target.Pages.Count);
            var copy = target.Pages[2].Shapes;
            Assert.Equal("box", copy[1].Text);
            // The connector is the third shape, and its connects lead to the copied rectangles in
            // begin-then-end order. This shows the glue survives the copy.
            Assert.Equal(new[] { copy[1], copy[2] }, copy[3].Connects.Cast<Visio.Connect>().Select(x => x.ToSheet));
            Assert.Contains("Copy complete", Harness.Messages);
        }

        [Fact]
        public void PageCopyAsNewDocumentMakesDocumentWithThePage()
        {
            var page = NewPage();
            page.Name = "Plan";
            page.DrawRectangle(0, 0, 1, 1).Text = "box";
            Harness.Press("PageCopyAsNewDocumentMenuButton");
            // The new document comes second in app.Documents, and its page keeps the name Plan.
            var copy = app.Documents[2].Pages[1];
            Assert.Equal("Plan", copy.Name);
            Assert.Equal("box", copy.Shapes[1].Text);
        }

        [Fact]
        public void PageCopyAllPagesToSeparateDocumentsSavesOneFilePerPage()
        {
            NewPage().Name = "Plan";
            app.ActiveDocument.Pages.Add().Name = "Site";
            string dir = TempDir();
            Harness.MessageBoxAnswer = DialogResult.Yes;
            // No folder chosen: nothing is copied or saved.
            Harness.AnswerFileDialog("");
            Harness.Press("PageCopyAllPagesToSeparateDocumentsMenuButton");
            // Only the original document is open, so no page document was made.
            Assert.Equal(1, app.Documents.Count);
            Harness.AnswerFileDialog(dir);
            Harness.Press("PageCopyAllPagesToSeparateDocumentsMenuButton");
            // Two page documents open beside the original, each saved in the chosen folder as the
            // page name plus .vsdx.
            Assert.Equal(3, app.Documents.Count);
            Assert.True(File.Exists(Path.Combine(dir, "Plan.vsdx")));
            Assert.True(File.Exists(Path.Combine(dir, "Site.vsdx")));
        }

        [Fact]
        public void AddNewPagesAddsTheGivenNumber()
        {
            NewPage();
            HowMany("3");
            Harness.Press("AddNewPagesMenuButton");
            // Three added pages plus the one the document starts with give 4.
            Assert.Equal(4, app.ActiveDocument.Pages.Count);
        }

        [Fact]
        public void ListGotoPagesShowsChosenPage()
        {
            NewPage();
            app.ActiveDocument.Pages.Add();
            // Index 1 of the page list is the second page.
            Harness.Answer("NewDocSelectForm", f => { Harness.Set(f, "ItemsListBox", 1); Harness.Click(f, "OKButton"); });
            Harness.Press("ListGotoPagesMenuButton");
            Assert.Equal("Page-2", app.ActivePage.Name);
        }

        [Fact]
        public void RenamePagesReplacesTextInMatchingPageNames()
        {
            NewPage().Name = "Room 1";
            var doc = app.ActiveDocument;
            doc.Pages.Add().Name = "Room 2";
            doc.Pages.Add().Name = "Hall";
            Harness.Answer("RenameMultiplePages", f => { Harness.Set(f, "FindTextBox", "Room"); Harness.Set(f, "ReplaceTextBox", "Office"); Harness.Click(f, "OKButton"); });
            Harness.Press("RenamePagesMenuButton");
            // Only names containing "Room" change, and the rest of each name is kept. "Hall" is
            // left alone, and the message counts two renames.
            Assert.Equal(new[] { "Office 1", "Office 2", "Hall" }, doc.Pages.Cast<Visio.Page>().Select(p => p.NameU));
            Assert.Contains("2 pages renamed", Harness.Messages);
        }

        [Fact]
        public void ImportImagesPutsEachFileOnItsOwnNamedPage()
        {
            NewPage();
            string dir = TempDir(), a = Path.Combine(dir, "a.png"), b = Path.Combine(dir, "b.png");
            using (var bmp = new Bitmap(2, 2)) { bmp.Save(a, ImageFormat.Png); bmp.Save(b, ImageFormat.Png); }
            Harness.Answer("ImportImagesForm", f => Harness.Click(f, "OKButton"));
            Harness.AnswerFileDialog(a, b);
            Harness.Press("ImportImagesEachToNewPageButton");
            // Each page is named after its file without extension. The starting blank page does
            // not remain as an extra page, and each page holds only its imported picture.
            Assert.Equal(new[] { "a", "b" }, Names(app.ActiveDocument));
            Assert.All(app.ActiveDocument.Pages.Cast<Visio.Page>(), p => Assert.Equal(1, p.Shapes.Count));
        }

        [Fact]
        public void PageLayersReportListsLayers()
        {
            NewPage().Layers.Add("Walls");
            Harness.Press("PageLayersReportMenuButton");
            string text = Out("Page layers Report");
            // With a single layer, the report uses the wording "one layer".
            Assert.Contains("  There is one layer on this page\n", text);
            Assert.Contains("    Name:  Walls\n", text);
        }

        [Fact]
        public void PageCommentsReportListsCommentsWithTheirShape()
        {
            var page = NewPage();
            var s = page.DrawRectangle(0, 0, 1, 1);
            s.Name = "Box";
            page.Comments.Add("Check this", s);
            Harness.Press("PageCommentsReportMenuButton");
            string text = Out("Page comments Report");
            Assert.Contains("Comment text: Check this\n", text);
            Assert.Contains("Associated shape name: Box\n", text);
        }

        [Fact]
        public void PageConvertCommentsToTextBoxesDrawsBoxAtTheShape()
        {
            var page = NewPage();
            var s = page.DrawRectangle(2, 3, 3, 4);
            page.Comments.Add("Fix", s);
            Harness.Press("PageConvertCommentsToTextBoxesMenuButton");
            // The rectangle is Shapes[1], so the text box the command adds is Shapes[2]. It is
            // pinned at the centre of the commented shape, which spans (2, 3) to (3, 4), giving
            // 2.5 and 3.5. Its text ends with the comment after a line break.
            var box = page.Shapes[2];
            Assert.EndsWith("\nFix", box.Text);
            Assert.Equal(2.5, box.CellsU["PinX"].ResultIU);
            Assert.Equal(3.5, box.CellsU["PinY"].ResultIU);
            Assert.Contains("Done.", Harness.Messages);
        }

        [Fact]
        public void PageCopyAndPasteOfShapeDataUserCellsActionsAndLayers()
        {
            var sheet = NewPage().PageSheet;
            Harness.NamedRow(sheet, Prop, "Cost");
            sheet.CellsU["Prop.Cost"].Formula = "12";
            Harness.NamedRow(sheet, User, "Flag");
            sheet.CellsU["User.Flag"].Formula = "5";
            Harness.NamedRow(sheet, Action, "Run");
            sheet.CellsU["Actions.Run.Action"].Formula = "RUNADDON(\"Go\")";
            app.ActivePage.Layers.Add("Walls");
            // The four copies are held between presses and then pasted, kind by kind, onto the
            // page ShowNewPage brings up.
            foreach (string kind in new[] { "ShapeData", "UserDefinedCells", "Actions", "Layers" })
                Harness.Press("PageCopy" + kind + "MenuButton");
            var p2 = ShowNewPage();
            foreach (string kind in new[] { "ShapeData", "UserDefinedCells", "Actions", "Layers" })
                Harness.Press("PagePaste" + kind + "MenuButton");
            Assert.Equal("12", p2.PageSheet.CellsU["Prop.Cost"].Formula);
            Assert.Equal("5", p2.PageSheet.CellsU["User.Flag"].Formula);
            Assert.Equal("RUNADDON(\"Go\")", p2.PageSheet.CellsU["Actions.Run.Action"].Formula);
            Assert.Equal("Walls", p2.Layers[1].Name);
            // Pasted again onto the same layer, which keeps it and takes its cells back.
            p2.Layers[1][4].Formula = "0";
            Harness.Press("PagePasteLayersMenuButton");
            Assert.Equal(1, p2.Layers.Count);
            Assert.Equal("1", p2.Layers[1][4].Formula);
        }
    }
}
