/*
 * Tests the org chart head count, subordinate count, picture removal and sort commands. They run
 * on boxes that carry the User and Prop rows the commands look for, with reporting lines made by
 * glued connectors. Page creation, the shared Application and selection come from ShapeJobsTests
 * through the static import. Each test presses one ribbon button, then reads an output window, the
 * message list, shape positions or the registry.
 */
using System.IO;
using System.Linq;
using Xunit;
using static ELRITRA.Tests.ShapeJobsTests;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA.Tests
{
    public class OrgChartTests
    {
        // An org chart box as the Org Chart template makes it; type 0 Executive ... 6 Staff.
        static Visio.Shape Person(Visio.Page page, double x, double y, int type, string start = null)
        {
            // The box is 0.8 by 0.6 inches centred on (x, y), so in the sort test x also fixes the
            // starting PinX.
            var s = page.DrawRectangle(x - 0.4, y - 0.3, x + 0.4, y + 0.3);
            foreach (string n in new[] { "HasSubordinates", "ShowSubordinates", "ShapeType", "Solsh" })
                Harness.NamedRow(s, (short)Visio.VisSectionIndices.visSectionUser, n);
            s.CellsU["User.ShapeType"].FormulaU = type.ToString();
            s.CellsU["User.Solsh"].FormulaU = "\"{0BF98B35-200C-41D5-8A23-20EF77CBC94A}\"";
            Harness.NamedRow(s, (short)Visio.VisSectionIndices.visSectionProp, "Start");
            // A null start gives the formula "" (an empty string), because concatenating null adds
            // nothing.
            s.CellsU["Prop.Start"].FormulaU = "\"" + start + "\"";
            return s;
        }

        static void Link(Visio.Page page, Visio.Shape boss, Visio.Shape sub)
        {
            // Both ends are glued to PinX cells, which ties the line to the two boxes as wholes.
            // The begin end marks the boss and the end end the subordinate.
            var line = page.DrawLine(0, 0, 1, 1);
            line.CellsU["BeginX"].GlueTo(boss.CellsU["PinX"]);
            line.CellsU["EndX"].GlueTo(sub.CellsU["PinX"]);
        }

        // Executive, manager, two positions and an assistant on page 1, a staff member on page 2.
        [Theory]
        [InlineData("OrgChartDocumentHeadCount", "Document Head Count", "Document head count = 6", "  Staff: 1")]
        [InlineData("OrgChartPageHeadCount", "Page Head Count", "Page head count = 5", "  Positions: 2")]
        [InlineData("OrgChartSelectionHeadCount", "Selection Head Count", "Selection head count = 1", "  Executives: 1")]
        public void HeadCountsCountPeopleByRole(string id, string title, string total, string role)
        {
            var page = NewPage();
            var exec = Person(page, 1, 5, 0);
            foreach (int type in new[] { 1, 2, 2, 5 })
                Person(page, type, 3, type);
            // The plain rectangle lacks the User rows, so it is not counted: with exec and plain
            // selected, the selection count is 1.
            var plain = page.DrawRectangle(5, 5, 6, 6);
            // Page 2 holds the sixth person, whom only the document count sees. Page 1 stays the
            // shown page, as the page count of 5 confirms.
            Person(app.ActiveDocument.Pages.Add(), 1, 1, 6);
            Select(exec, plain);
            Harness.Press(id);
            var lines = Harness.Output(title).Replace("\r", "").Split('\n');
            Assert.Equal(total, lines[0]);
            Assert.Contains(role, lines);
        }

        [Fact]
        public void SubordinatesHeadCountFollowsReportingLines()
        {
            var page = NewPage();
            var exec = Person(page, 3, 5, 0);
            var manager = Person(page, 3, 3, 1);
            Link(page, exec, manager);
            Link(page, manager, Person(page, 2, 1, 2));
            Link(page, manager, Person(page, 4, 1, 2));
            Select(manager);
            Harness.Press("OrgChartSubordinatesHeadCount");
            var lines = Harness.Output("Subordinate Head Count").Replace("\r", "").Split('\n');
            // The count of 3 includes the selected manager's own box and the two positions, but
            // not the executive above.
            Assert.Contains("Subordinate head count = 3", lines);
            Assert.Contains("  Managers: 1", lines);
            Assert.Contains("  Positions: 2", lines);
        }

        [Fact]
        public void RemoveAllPicturesDeletesPictureSubShapes()
        {
            var page = NewPage();
            string file = Path.Combine(Path.GetTempPath(), "elritra-photo.png");
            using (var bmp = new System.Drawing.Bitmap(2, 2)) bmp.Save(file);
            Select(page.DrawRectangle(0, 0, 1, 1), page.Import(file));
            var box = app.ActiveWindow.Selection.Group();
            // The HasSubordinates row marks the group as a box the command treats as a person, so
            // its picture sub-shape gets removed.
            Harness.NamedRow(box, (short)Visio.VisSectionIndices.visSectionUser, "HasSubordinates");
            Harness.Press("OrgChartDocumentRemoveAllPictures");
            Assert.Equal("1 pictures removed.", Harness.Messages.Last());
            Assert.Equal((short)Visio.VisShapeTypes.visTypeShape, box.Shapes.Cast<Visio.Shape>().Single().Type);
        }

        // Sorted as dates (chosen in the type dialog) the order differs from the text order. Each
        // shift moves only the box being sorted, not the one moved before it.
        [Fact]
        public void SortReordersSubordinatesByChosenDateProperty()
        {
            var page = NewPage();
            var exec = Person(page, 2, 5, 0, "1/1/2000");
            var people = new[] { "1/15/2020", "12/1/2019", "3/1/2020", "2/1/2020" }.Select((d, i) => Person(page, i + 1, 3, 2, d)).ToList();
            foreach (var p in people)
                Link(page, exec, p);
            Select(exec);
            Harness.Answer("OrgChartSortPropTypeForm", f => { Harness.Set(f, "TypeComboBox", 2); Harness.Click(f, "OKButton"); });
            // Posted, so the type dialog opens in the sort form's own loop and the harness can answer it.
            Harness.Answer("OrgChartSortForm", f => f.BeginInvoke((System.Action)(() => { Harness.Click(f, "buttonPropType1"); Harness.Click(f, "buttonOk"); })));
            Harness.Press("OrgChartSort");
            // The boxes start at PinX 1 to 4 with dates 1/15/2020, 12/1/2019, 3/1/2020 and
            // 2/1/2020. As dates they order 12/1/2019, 1/15/2020, 2/1/2020, 3/1/2020, giving
            // people 1, 0, 3, 2. As text, "1/15/2020" would come before "12/1/2019".
            Assert.Equal(new[] { people[1], people[0], people[3], people[2] }, people.OrderBy(p => p.CellsU["PinX"].ResultIU));
            // The chosen type is kept in the registry under a key built from the sort slot and the
            // property's cell name. Here it is stored as "5" for combo entry 2.
            Assert.Equal("5", ELRITRA_Registry.GetELRITRARegistry("OrgChart", "OrgChartSortProperty1_Prop.Start_Type", ""));
        }
    }
}
