/*
 * Checks the compare jobs. The page and document variants take their second side from the
 * NewDocSelectForm answer; the shape variant compares the two selected shapes. Each writes a
 * report into an output window whose text the tests search. The fixtures build pages holding a
 * rectangle named "Box", in one drawing or in two. One side then gets changed page cells, section
 * rows or text. Each test asserts the reported lines and the closing difference and warning
 * counts.
 */
using Xunit;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA.Tests
{
    public class CompareTests
    {
        /// <summary>
        /// Visio section indices for User-defined cells (visSectionUser) and Shape Data
        /// (visSectionProp), passed to Harness.NamedRow and the cell getters.
        /// </summary>
        const short User = 242, Prop = 243;

        // Two drawings, each with one page holding a rectangle "Box"; the second one (p1) is active.
        static void Two(out Visio.Page p1, out Visio.Page p2)
        {
            var app = Harness.Start();
            // p2's document is added first, so the document holding p1, added last, is the active
            // one when the job runs.
            p2 = app.Documents.Add("").Pages[1];
            p1 = app.Documents.Add("").Pages[1];
            // Both rectangles carry the same name, which the reports print as 'Box' when a shape
            // is missing on one side.
            p2.DrawRectangle(0, 0, 1, 1).Name = p1.DrawRectangle(0, 0, 1, 1).Name = "Box";
        }

        // A drawing whose active first page and second page hold a rectangle "Box".
        static Visio.Page[] OneDoc()
        {
            var app = Harness.Start();
            var d = app.Documents.Add("");
            var p = new[] { d.Pages[1], d.Pages.Add() };
            foreach (var pg in p) pg.DrawRectangle(0, 0, 1, 1).Name = "Box";
            return p;
        }

        static void Choose()
        {
            // Queues the answer before the press. When the form appears, the harness selects the
            // first list entry and confirms.
            Harness.Answer("NewDocSelectForm", f => { Harness.Set(f, "ItemsListBox", 0); Harness.Click(f, "OKButton"); });
        }

        static string Run(string id, string title)
        {
            Choose();
            Harness.Press(id);
            return Harness.Output(title).Replace("\r", "");
        }

        [Fact]
        public void CompareDocumentsCountsDifferencesAndWarningsApart()
        {
            Visio.Page p1, p2;
            Two(out p1, out p2);
            // Only p2's language cell changes, so the report lists p1's untouched value first and
            // then 1031.
            p2.Document.DocumentSheet.get_CellsU("DocLangID").Formula = "1031";
            Harness.NamedRow(p2.Document.DocumentSheet, User, "Color");
            p2.NameU = "Other";
            p2.Shapes[1].Text = "b";
            string o = Run("CompareDocumentsMenuButton", "Document Compare Report");
            Assert.Contains("Document Language ID cells are different\n  1033\n  1031", o);
            Assert.Contains("Document User section existence different\n", o);
            Assert.Contains("Text different.", o);
            // Language, User section and text give the three differences, which leaves the renamed
            // page as the single warning.
            Assert.Contains("3 differences\n1 warning", o);
        }

        [Fact]
        public void CompareShapesReportsDifferencesOfTwoSelectedShapes()
        {
            var app = Harness.Start();
            app.Documents.Add("");
            var a = app.ActivePage.DrawRectangle(0, 0, 1, 1);
            var b = app.ActivePage.DrawRectangle(2, 0, 3, 1);
            b.Text = "b";
            Harness.NamedRow(b, User, "Color");
            // Both rectangles are added to the window selection, which is where the shape compare
            // takes its two shapes.
            app.ActiveWindow.Select(a, (short)Visio.VisSelectArgs.visSelect);
            app.ActiveWindow.Select(b, (short)Visio.VisSelectArgs.visSelect);
            Harness.Press("CompareShapesMenuButton");
            string o = Harness.Output("Shape compare report").Replace("\r", "");
            // Unnamed rectangles get the default names Sheet.1 and Sheet.2, which the report
            // prints under the master names line.
            Assert.Contains("Master names different\n  Sheet.1\n  Sheet.2", o);
            // a has no text, hence the empty line between the heading and "b".
            Assert.Contains("Text different.\n  \n  b", o);
            Assert.Contains("User Defined section existence different\n", o);
            Assert.DoesNotContain("Exception", o);
            Assert.Contains("3 differences", o);
        }

        [Fact]
        public void ComparePagesReportsPageCellsShapesAndAddedShapes()
        {
            var p = OneDoc();
            // Only the second page's width changes, so the report shows the first page's unchanged
            // width and then "11 in".
            p[1].PageSheet.get_CellsU("PageWidth").Formula = "11 in";
            p[1].Shapes[1].Text = "b";
            p[1].DrawRectangle(2, 2, 3, 3).Name = "Extra";
            string o = Run("ComparePagesMenuButton", "Compare Pages Report");
            Assert.Contains("Page PageWidth cells are different\n  8.5 in\n  11 in", o);
            Assert.Contains("Shape 'Box':\nText different.", o);
            // 'Extra' exists only on page 2, so it is reported as added. Width, Box's text and
            // Extra make up the three differences.
            Assert.Contains("(added) Page 2 has new shape 'Extra'", o);
            Assert.Contains("3 differences\n0 warnings", o);
        }

        [Fact]
        public void CompareOtherDocPagesFindsNoneOnEqualPagesThenDeletedShape()
        {
            Visio.Page p1, p2;
            Two(out p1, out p2);
            // With nothing changed, the run still names the chosen page from the other drawing and
            // counts nothing.
            Assert.Contains("Page 2 = Drawing1: Page-1", Run("CompareOtherDocPagesMenuButton", "Compare Pages Report"));
            // Reads the same still-open report again without a new press.
            Assert.Contains("0 differences\n0 warnings", Harness.Output("Compare Pages Report").Replace("\r", ""));
            // Box now remains only on p1, so page 2 is reported as lacking it.
            p2.Shapes[1].Delete();
            string o = Run("CompareOtherDocPagesMenuButton", "Compare Pages Report");
            Assert.Contains("(deleted) Page 2 does not have shape 'Box'", o);
            Assert.Contains("1 difference\n", o);
        }

        [Fact]
        public void ComparePagePropertiesLeavesShapesOut()
        {
            var p = OneDoc();
            // Only the second page sheet gets a User row, giving one difference.
            Harness.NamedRow(p[1].PageSheet, User, "Color");
            p[1].Shapes[1].Text = "b";
            string o = Run("ComparePagePropertiesMenuButton", "Compare Page Properties Report");
            Assert.Contains("Page User section existence different", o);
            // Shapes are left out of the page properties compare, so Box's text change must not
            // appear.
            Assert.DoesNotContain("Text different", o);
            Assert.Contains("1 difference\n", o);
        }

        [Fact]
        public void CompareOtherDocPagePropertiesComparesSectionCells()
        {
            Visio.Page p1, p2;
            Two(out p1, out p2);
            // Both page sheets get a Cost row, so the section exists on each side and only its
            // value can differ.
            foreach (var pg in new[] { p1, p2 })
                Harness.NamedRow(pg.PageSheet, Prop, "Cost");
            p2.PageSheet.get_CellsU("Prop.Cost").Formula = "2";
            string o = Run("CompareOtherDocPagePropertiesMenuButton", "Compare Page Properties Report");
            // The Cost row's value is reported as row 0, cell CustPropsValue: empty on p1, 2 on
            // p2.
            Assert.Contains("Page Shapedata section row item different, Row = 0, Cell name = CustPropsValue\n  \n  2", o);
            Assert.Contains("1 difference\n", o);
        }
    }
}
