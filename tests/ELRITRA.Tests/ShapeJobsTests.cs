/*
 * Tests the shape commands that act on the window selection: reports, master substitution,
 * small-detail removal, ShapeSheet section copy, paste and delete, transforms, alignment and
 * selection highlighting. NewPage starts the application through Harness, opens a blank document
 * and stores the Application in the shared app field. Select replaces the window selection with
 * the given shapes. Each test then presses a ribbon button and checks cells, shapes, output or
 * Harness.Messages. OrgChartTests imports NewPage, Select and app, so they stay internal static.
 */
using System;
using System.Linq;
using Xunit;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA.Tests
{
    public class ShapeJobsTests
    {
        // Also used by OrgChartTests.
        internal static Visio.Application app;

        internal static Visio.Page NewPage()
        {
            app = Harness.Start();
            app.Documents.Add("");
            return app.ActivePage;
        }

        internal static void Select(params Visio.Shape[] shapes)
        {
            // Deselecting first makes the selection exactly the given shapes, in the given order,
            // whatever an earlier press left selected.
            app.ActiveWindow.DeselectAll();
            foreach (var s in shapes)
                app.ActiveWindow.Select(s, (short)Visio.VisSelectArgs.visSelect);
        }

        /// <summary>
        /// Reads a cell's result in millimetres, whatever unit its formula uses.
        /// </summary>
        static double Mm(Visio.Shape s, string cell) { return s.CellsU[cell].Result["mm"]; }

        [Fact]
        public void SelectedShapesTextReportListsSelectedTextOnly()
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            a.Text = "alpha";
            page.DrawRectangle(2, 0, 3, 1).Text = "beta";
            Select(a);
            Harness.Press("SelectedShapesTextReportMenuButton");
            Assert.Equal("alpha\nDone\n", Harness.Output("Text Report").Replace("\r", ""));
        }

        [Fact]
        public void GroupedShapeReportListsSubShapesAndSetsNameU()
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            Select(a, page.DrawRectangle(2, 0, 3, 1));
            var g = app.ActiveWindow.Selection.Group();
            // NameU is made to differ from Name. Answering the command's message box Yes sets it
            // back to Name.
            a.NameU = "other";
            Harness.MessageBoxAnswer = System.Windows.Forms.DialogResult.Yes;
            Harness.Press("GroupedShapeReportMenuButton");
            Assert.Contains("2:", Harness.Output("Grouped shape report"));
            Assert.Contains("Group report finished.", Harness.Output("Grouped shape report"));
            Assert.Equal(a.Name, a.NameU);
        }

        [Fact]
        public void ShapeSubstituteDropsChosenMasterInPlace()
        {
            var page = NewPage();
            var src = page.DrawRectangle(0, 0, 1, 1);
            var master = app.ActiveDocument.Masters.Drop(src, 0, 0);
            master.Name = "Star";
            src.Delete();
            var old = page.DrawRectangle(1, 2, 3, 2.5);
            old.Text = "hi";
            Select(old);
            Harness.Answer("ShapeSubstituteForm", f => { Harness.Set(f, "MastersListBox", 0); Harness.Click(f, "OKButton"); });
            Harness.Press("ShapeSubstituteMenuButton");
            // The old rectangle from (1, 2) to (3, 2.5) has PinX 2, PinY 2.25, width 2 and height
            // 0.5. The master's instance takes those values and the text, and replaces the old
            // shape, so the page keeps one shape.
            var s = page.Shapes[1];
            Assert.Equal(1, page.Shapes.Count);
            Assert.Equal("Star", s.Master.Name);
            Assert.Equal("hi", s.Text);
            Assert.Equal(new[] { 2, 2.25, 2, 0.5 }, new[] { "PinX", "PinY", "Width", "Height" }.Select(c => s.CellsU[c].ResultIU));
        }

        [Fact]
        public void RemoveSmallDetailsDeletesShapesBelowBothLimits()
        {
            var page = NewPage();
            var small = page.DrawRectangle(0, 0, 0.02, 0.02);
            var thin = page.DrawRectangle(1, 0, 1.02, 2);
            // small is 0.02 by 0.02 in, about 0.5 mm each way, so it is under the 1 mm limit on
            // both sides. thin is just as narrow but 2 in tall, so it is kept.
            Select(small, thin);
            // The units are chosen from the list: a typed "mmm" leaves the stored "mm".
            Harness.Answer("DetailSizeForm", f => { Harness.Set(f, "WidthUpDown", 1); Harness.Set(f, "WidthUnitsComboBox", "mmm"); Harness.Click(f, "OKButton"); });
            Harness.Press("RemoveSmallDetailsFromShapesMenuButton");
            Assert.Equal("1 shapes deleted.", Harness.Messages.Last());
            Assert.Same(thin, page.Shapes[1]);
            Assert.Equal(1, page.Shapes.Count);
        }

        // Copy the section of a (two rows) to b, then delete it from b.
        [Theory]
        [InlineData("ShapeData", 243)]
        [InlineData("UserDefinedCells", 242)]
        [InlineData("Actions", 240)]
        [InlineData("ConnectionPoints", 7)]
        [InlineData("Geometry", 10)]
        public void CopyPasteDeleteSectionBetweenShapes(string kind, short sec)
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            var b = page.DrawRectangle(2, 0, 4, 1);
            // Section 10 is b's own first geometry section and already holds its rectangle, so the
            // pasted geometry is checked in section 11 after it. Both shapes start with the other
            // sections empty, so the copy lands in the same section.
            short target = sec == 10 ? (short)11 : sec;
            // Geometry gets no rows here, because a's rectangle already has them. The other
            // sections get two rows, R0 and R1, with formulas 5 and 6 in cell 0.
            for (short r = 0; r < 2 && sec != 10; r++)
            {
                a.AddRow(sec, r, 0);
                a.CellsSRC[sec, r, 0].RowNameU = "R" + r;
                a.CellsSRC[sec, r, 0].Formula = (r + 5).ToString();
            }
            if (kind == "ConnectionPoints")
            {
                // Nothing copied yet, as at start.
                typeof(Ribbon1).Assembly.GetType("ELRITRA.MyGlobalData").GetMethod("DoConnectionPointsClearAll").Invoke(null, null);
                Select(b);
                Harness.Press("ShapePasteConnectionPointsMenuButton");
                Assert.Equal("No connection point data to paste.", Harness.Messages.Last());
            }
            Select(a);
            Harness.Press("ShapeCopy" + kind + "MenuButton");
            Select(b);
            Harness.Press("ShapePaste" + kind + "MenuButton");
            // Row counts must match, and so must the row names and the formulas of cells 0 and 1
            // in each row.
            Assert.Equal(a.RowCount[sec], b.RowCount[target]);
            for (short r = 0; r < a.RowCount[sec]; r++)
            {
                Assert.Equal(a.CellsSRC[sec, r, 0].RowNameU, b.CellsSRC[target, r, 0].RowNameU);
                Assert.Equal(a.CellsSRC[sec, r, 0].Formula, b.CellsSRC[target, r, 0].Formula);
                Assert.Equal(a.CellsSRC[sec, r, 1].Formula, b.CellsSRC[target, r, 1].Formula);
            }
            Harness.Press("ShapeDelete" + kind + "MenuButton");
            // Delete clears the section on b. For geometry every section goes, b's own outline
            // included, so GeometryCount is 0.
            Assert.Equal(0, sec == 10 ? b.GeometryCount : b.RowCount[sec]);
        }

        [Fact]
        public void TextTransformCopiesAndPastes()
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            var b = page.DrawRectangle(2, 0, 3, 1);
            a.CellsU["TxtAngle"].FormulaU = "30 deg";
            Select(a);
            Harness.Press("ShapeCopyTextTransformMenuButton");
            Select(b);
            Harness.Press("ShapePasteTextTransformMenuButton");
            Assert.Equal("30 deg", b.CellsU["TxtAngle"].FormulaU);
        }

        [Fact]
        public void SetShapesCommentWritesCommentOfEachSelectedShape()
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            var b = page.DrawRectangle(2, 0, 3, 1);
            Select(a, b);
            Harness.Answer("ShapeCommentForm", f => { Harness.Set(f, "CommentTextBox", "Say \"hi\""); Harness.Click(f, "OKButton"); });
            Harness.Press("SetShapesCommentMenuButton");
            // The quotes in the typed comment must come through as text in the cell result rather
            // than break the formula.
            Assert.Equal("Say \"hi\"", a.CellsU["Comment"].ResultStr[""]);
            Assert.Equal("Say \"hi\"", b.CellsU["Comment"].ResultStr[""]);
        }

        [Fact]
        public void NudgeMovesSelectionByDistanceInUnits()
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            Select(a);
            Harness.Answer("Nudge", f => { Harness.Click(f, "RightButton"); Harness.Set(f, "UnitsComboBox", 1); Harness.Click(f, "DownButton"); });
            Harness.Press("ShapesNudgeMenuButton");
            // The pin starts at 0.5 in, which is 12.7 mm. Right at the starting unit adds 1 mm to
            // PinX; after units entry 1 is chosen, Down takes 10 mm from PinY. Six places absorb
            // conversion rounding.
            Assert.Equal(12.7 + 1, Mm(a, "PinX"), 6);
            Assert.Equal(12.7 - 10, Mm(a, "PinY"), 6);
        }

        [Fact]
        public void ClearShapesTextFormattingResetsCharacterCells()
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            a.Text = "text";
            a.AddRow(3, 0, 0);
            a.CellsU["Char.Size"].FormulaU = "20 pt";
            a.CellsU["Char.Color"].FormulaU = "4";
            Select(a);
            Harness.Press("ClearShapesTextFormattingMenuButton");
            // The command resets the character cells to 8 pt and colour 0.
            Assert.Equal(8, a.CellsU["Char.Size"].Result["pt"], 6);
            Assert.Equal(0, a.CellsU["Char.Color"].ResultIU);
            Assert.Equal("Done", Harness.Messages.Last());
        }

        [Fact]
        public void AlignAndGlueAlignsBoxesAndGluesLineEnds()
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            var b = page.DrawRectangle(3, 0.5, 4, 1.5);
            var line = page.DrawLine(1.1, 0.5, 2.9, 1);
            Select(a, b, line);
            Harness.Press("AlignAndGlueMenuButton");
            // b's PinY of 1 moves to a's 0.5, and the line's ends are glued to a and b in
            // begin-then-end order.
            Assert.Equal(0.5, b.CellsU["PinY"].ResultIU);
            Assert.Equal(new[] { a, b }, line.Connects.Cast<Visio.Connect>().Select(c => c.ToSheet));
        }

        // The corners of a selected square land on the face: for Top a rhombus with edges at 30 and
        // 150 degrees, for Right upright sides with the others sloping at +30 degrees.
        [Theory]
        [InlineData("TopButton", new[] { 0.8660254, 1.7320508, 0.8660254, 0 }, new[] { 0, 0.5, 1, 0.5 })]
        [InlineData("RightButton", new[] { 0, 0.8660254, 0.8660254, 0 }, new[] { 0, 0.5, 1.5, 1 })]
        public void InstantIsometricsMapsSelectedShapeOntoFace(string button, double[] xs, double[] ys)
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            var b = page.DrawRectangle(2, 0, 3, 1);
            // A circle: one Ellipse row with its centre in X,Y and two points on it in A,B and C,D.
            var e = page.DrawRectangle(4, 0, 5, 1);
            e.DeleteSection(10);
            short g = e.AddSection(10);
            e.AddRow(g, 0, 0);
            e.AddRow(g, 1, (short)Visio.VisRowTags.visTagEllipse);
            // The centre is (0.5, 0.5), with points (1, 0.5) and (0.5, 1), in the local frame of
            // the one-inch shape.
            double[] circle = { 0.5, 0.5, 1, 0.5, 0.5, 1 };
            for (short c = 0; c < 6; c++)
                e.get_CellsSRC(g, 1, c).ResultIU = circle[c];
            Select(a, e);
            Harness.Answer("InstantIsometricsForm", f => Harness.Click(f, button));
            Harness.Press("InstantIsometricsMenuButton");
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(xs[i], a.CellsU["Geometry1.X" + (i + 1)].ResultIU, 6);
                Assert.Equal(ys[i], a.CellsU["Geometry1.Y" + (i + 1)].ResultIU, 6);
            }
            // The circle's three points take the same map as the square's corners.
            for (short c = 0; c < 6; c++)
            {
                double[] v = c % 2 == 0 ? xs : ys;
                // c − c % 2 is the even index of the pair, so both cells of a pair read the same
                // (x, y).
                double x = circle[c - c % 2], y = circle[c - c % 2 + 1];
                // For Top, the centre (0.5, 0.5) gives X 0.866 + 0.5·0.866 + 0.5·(−0.866) = 0.866
                // and Y 0 + 0.25 + 0.25 = 0.5.
                Assert.Equal(v[0] + x * (v[1] - v[0]) + y * (v[3] - v[0]), e.get_CellsSRC(g, 1, c).ResultIU, 6);
            }
            // The square keeps Angle 0, so the slant lives in its geometry. b, which is not
            // selected, keeps its height of 1.
            Assert.Equal(0, a.CellsU["Angle"].ResultIU);
            Assert.Equal(1, b.CellsU["Height"].ResultIU);
        }

        [Theory]
        [InlineData("SelectedShapesPageAlignMiddleHorzButton", "PinX", "ThePage!PageWidth/2")]
        [InlineData("SelectedShapesPageAlignMiddleVertButton", "PinY", "ThePage!PageHeight/2")]
        public void SelectedShapesPageAlignSetsPageMiddleFormula(string id, string cell, string formula)
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            var b = page.DrawRectangle(2, 3, 3, 4);
            Select(a, b);
            Harness.Press(id);
            // A leading '=' is trimmed, so the check holds whether or not the formula is returned
            // with one.
            Assert.Equal(formula, a.CellsU[cell].Formula.TrimStart('='));
            Assert.Equal(formula, b.CellsU[cell].Formula.TrimStart('='));
        }

        [Theory]
        [InlineData("SelectionPageAlignMiddleHorzButton", "PinX", "PinY", "PageWidth")]
        [InlineData("SelectionPageAlignMiddleVertButton", "PinY", "PinX", "PageHeight")]
        public void SelectionPageAlignCentresSelectionAsOneBlock(string id, string cell, string other, string pageCell)
        {
            var page = NewPage();
            var a = page.DrawRectangle(0, 0, 1, 1);
            var b = page.DrawRectangle(2, 2, 3, 3);
            Select(a, b);
            Harness.Press(id);
            Assert.Equal(2, page.Shapes.Count);
            // a and b start at 0.5 and 2.5 on both axes. The pair moves as one block: their mean
            // lands at half the page size and their spacing of 2 stays. The other axis is
            // untouched, and no group is left behind, since the shape count stays 2.
            Assert.Equal(page.PageSheet.CellsU[pageCell].ResultIU / 2, (a.CellsU[cell].ResultIU + b.CellsU[cell].ResultIU) / 2, 6);
            Assert.Equal(2, b.CellsU[cell].ResultIU - a.CellsU[cell].ResultIU, 6);
            Assert.Equal(new[] { 0.5, 2.5 }, new[] { a, b }.Select(s => Math.Round(s.CellsU[other].ResultIU, 6)));
        }

        [Fact]
        public void HighlightGlowsSelectedShapeAndRestoresThePreviousOne()
        {
            var page = NewPage();
            page.DrawRectangle(0, 0, 1, 1).Delete();
            var a = page.DrawRectangle(0, 0, 1, 1);
            var b = page.DrawRectangle(2, 0, 3, 1);
            Func<Visio.Shape, string> glow = s => s.CellsSRC[(short)Visio.VisSectionIndices.visSectionObject,
                (short)Visio.VisRowIndices.visRowOtherEffectProperties, (short)Visio.VisCellIndices.visGlowSize].FormulaU;
            // After HighlightEnable, each selection change gives the new shape an 18 pt glow and
            // sets the one it left to "0". HighlightDisable clears the last glow.
            Harness.Press("HighlightEnable");
            Select(a);
            Assert.Equal("18 pt", glow(a));
            Select(b);
            Assert.Equal("0", glow(a));
            Assert.Equal("18 pt", glow(b));
            Harness.Press("HighlightDisable");
            Assert.Equal("0", glow(b));
        }
    }
}
