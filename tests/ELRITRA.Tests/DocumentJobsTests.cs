/*
 * Exercises the document-wide ribbon jobs on drawings built through the Visio object model. These
 * cover closing and marking documents, image and HTML export, text, shape, word, connection,
 * comment and layer reports, page copying between documents, shape data copy and paste, and image
 * extraction. NewDoc restarts the harness and stores the application in the static field that
 * Activate and Group use, so each test calls it first. Dialog answers are queued before the press
 * that opens them. Results are read from output windows, messages, files in a fresh temp folder or
 * the documents themselves.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA.Tests
{
    public class DocumentJobsTests
    {
        const short User = 242, Prop = 243;
        /// <summary>
        /// Set only by NewDoc, so helpers used before it would act on the previous test's instance.
        /// </summary>
        static Visio.Application app;

        // A fresh add-in with one new drawing, which is active.
        static Visio.Document NewDoc()
        {
            app = Harness.Start();
            return app.Documents.Add("");
        }

        /// <summary>
        /// Strips "\r" so expected report text can use "\n" alone.
        /// </summary>
        static string Out(string title) { return Harness.Output(title).Replace("\r", ""); }

        static string TempDir()
        {
            // A GUID name gives each test its own empty folder, so a file listing sees only what
            // the job wrote.
            string d = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        static void Activate(Visio.Document d)
        {
            // Brings the window showing d to the front so the next job takes d as the active
            // document; First throws if no window shows d.
            app.Windows.Cast<Visio.Window>().First(w => w.Document == d).Activate();
        }

        static Visio.Shape Group(params Visio.Shape[] shapes)
        {
            // Adds each shape to the active window's selection, so the shapes must lie on the page
            // that window shows.
            foreach (Visio.Shape s in shapes)
                app.ActiveWindow.Select(s, (short)Visio.VisSelectArgs.visSelect);
            // Grouping the selection returns the new group shape; its sub-shapes are reachable
            // through its Shapes collection.
            return app.ActiveWindow.Selection.Group();
        }

        [Fact]
        public void CloseAllDocumentsClosesUnsavedDocumentsAndStencils()
        {
            NewDoc().Pages[1].DrawRectangle(0, 0, 1, 1);
            // visAddStencil creates an untitled stencil. Both it and the edited, unsaved drawing
            // must close, leaving a count of 0.
            app.Documents.AddEx("", Visio.VisMeasurementSystem.visMSDefault, (int)Visio.VisOpenSaveArgs.visAddStencil, 0);
            Harness.Press("CloseAllDocumentsMenuButton");
            Assert.Equal(0, app.Documents.Count);
        }

        [Fact]
        public void MarkAllDocumentsSavedMarksDrawingsOnly()
        {
            var d = NewDoc();
            d.Pages[1].DrawRectangle(0, 0, 1, 1);
            var stencil = app.Documents.AddEx("", Visio.VisMeasurementSystem.visMSDefault, (int)Visio.VisOpenSaveArgs.visAddStencil, 0);
            // Dropping the rectangle into the stencil as a master leaves the stencil unsaved. The
            // job must mark only the drawing saved.
            stencil.Masters.Drop(d.Pages[1].Shapes[1], 0, 0);
            Harness.Press("MarkAllDocumentsSavedMenuButton");
            Assert.True(d.Saved);
            Assert.False(stencil.Saved);
            Assert.Contains("All documents marked as saved", Harness.Messages);
        }

        [Fact]
        public void ExportDocumentAsImagesWritesEveryPage()
        {
            // A second page makes two pages, so the export must write one file per page: the
            // chosen name, a dash and the page number from 1.
            NewDoc().Pages.Add();
            string dir = TempDir();
            Harness.Answer("ExportAsImagesForm", f =>
            {
                Harness.Set(f, "DocumentRadioButton", true); Harness.Set(f, "PathTextBox", dir);
                Harness.Set(f, "FileNameTextBox", "pic"); Harness.Set(f, "FormatComboBox", "jpg"); Harness.Click(f, "OKButton");
            });
            Harness.Press("ExportDocumentAsImagesMenuButton");
            Assert.Equal(new[] { "pic-1.jpg", "pic-2.jpg" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            // The chosen format must also be stored in the add-in's registry settings under
            // Export.
            Assert.Equal("jpg", ELRITRA_Registry.GetELRITRARegistry("Export", "ExportImageExtension", ""));
        }

        [Fact]
        public void AlternativeWebPageExportWritesOneFileForTheDocument()
        {
            var d = NewDoc();
            // The "&" must come out escaped as &amp; inside the table cell.
            d.Pages[1].DrawRectangle(0, 0, 1, 1).Text = "one & two";
            d.Pages.Add().DrawRectangle(0, 0, 1, 1).Text = "three";
            string dir = TempDir(), header = Path.Combine(dir, "header.inc");
            File.WriteAllText(header, "<p>MY HEADER</p>");
            Harness.Answer("AlternativeWebpageOutputForm", f =>
            {
                Harness.Set(f, "PathTextBox", dir); Harness.Set(f, "DocumentRadioButton", true); Harness.Set(f, "OneFileRadioButton", true);
                // Tables are on and separators off, hence a table row per text and no <hr>. The
                // header file's content is copied into the page.
                Harness.Set(f, "UseTablesCheckBox", true); Harness.Set(f, "UseSeparatorCheckBox", false); Harness.Set(f, "HeaderIncludeTextBox", header);
                Harness.Click(f, "OKButton");
            });
            Harness.Press("AlternativeWebPageExportMenuButton");
            string html = File.ReadAllText(Path.Combine(dir, d.Name + ".html"));
            Assert.Contains("<p>MY HEADER</p>", html);
            Assert.Contains("<tr><td>one &amp; two</td></tr>", html);
            // Page 2 is exported as an image named after the document with the page number, and
            // referenced from the single HTML file.
            Assert.Contains("<img src=\"" + d.Name + "-2.png\"", html);
            Assert.DoesNotContain("<hr>", html);
            Assert.True(File.Exists(Path.Combine(dir, d.Name + "-2.png")));
        }

        [Fact]
        public void ShapesTextExportReportsThisDocumentAllDocumentsAndFiles()
        {
            string file = Path.Combine(TempDir(), "three.vsdx");
            var d3 = NewDoc();
            d3.Pages[1].DrawRectangle(0, 0, 1, 1).Text = "three";
            // d3 is saved and closed, so the from-files job has to open it from disk.
            d3.SaveAs(file);
            d3.Close();
            var d1 = app.Documents.Add("");
            d1.Pages[1].DrawRectangle(0, 0, 1, 1).Text = "one";
            var d2 = app.Documents.Add("");
            // d2's only text sits on a sub-shape of a group, so the report must descend into
            // groups.
            var g = Group(d2.Pages[1].DrawRectangle(0, 0, 1, 1), d2.Pages[1].DrawRectangle(1, 1, 2, 2));
            g.Shapes[2].Text = "two";
            Harness.Press("ShapesTextExportThisDocumentMenuButton");
            // The this-document report covers only the active d2.
            Assert.Equal("two\nDone\n", Out("Text Report"));
            Harness.Press("ShapesTextExportAllOpenDocumentsMenuButton");
            // The all-documents report lists d1's text before d2's, in the order they were opened.
            Assert.Equal("one\ntwo\nDone\n", Out("Text Report"));
            Harness.AnswerFileDialog(file);
            Harness.Press("ShapesTextExportFromFilesMenuButton");
            Assert.Equal("three\nDone\n", Out("Text Report"));
            // The file the job opened is closed again, which leaves only d1 and d2.
            Assert.Equal(2, app.Documents.Count);
        }

        [Fact]
        public void ShapesInDocumentReportCountsEveryPage()
        {
            var d = NewDoc();
            d.Pages[1].DrawRectangle(0, 0, 1, 1);
            d.Pages.Add().DrawRectangle(0, 0, 1, 1);
            // Page 2 ends up with two shapes and page 1 with one, giving the document count of 3.
            d.Pages[2].DrawRectangle(1, 1, 2, 2);
            // Accepts the options form with its default settings.
            Harness.Answer("ShapesOnPageOptionsForm", f => Harness.Click(f, "OKButton"));
            Harness.Press("ShapesInDocumentReportMenuButton");
            Assert.Contains("Page Page-2\n", Out("Shapes report"));
            Assert.Contains("Document shape count = 3\n", Out("Shapes report"));
        }

        [Fact]
        public void CountShapesInDocumentReportCountsByKindPerPageAndInTotal()
        {
            var d = NewDoc();
            Visio.Page p1 = d.Pages[1], p2 = d.Pages.Add();
            var rect = p1.DrawRectangle(0, 0, 1, 1);
            p1.DrawLine(0, 0, 2, 2);
            Group(p1.DrawRectangle(3, 3, 4, 4), p1.DrawRectangle(5, 5, 6, 6));
            // Masters.Drop turns rect into a document master; dropping that master on page 2 gives
            // the one shape with a master.
            p2.Drop(d.Masters.Drop(rect, 0, 0), 1, 1);
            Harness.Press("CountShapesInDocumentReportMenuButton");
            string o = Out("Count shapes report");
            Assert.Contains("Page Page-2\n   Top-level shapes = 1\n   Shapes = 1\n   Groups = 0\n   1-D shapes = 0\n   Shapes with a master = 1\n", o);
            // Shapes = 5 counts rect, the line, the two grouped rectangles and the master
            // instance, but not the group. Top-level shapes are rect, line, group and instance: 4.
            // Only the line is 1-D.
            Assert.Contains("Document\n   Top-level shapes = 4\n   Shapes = 5\n   Groups = 1\n   1-D shapes = 1\n   Shapes with a master = 1\n   Sub-shapes = 2\n", o);
        }

        [Fact]
        public void DocumentWordCountCountsSubShapeTextPerPageAndInTotal()
        {
            var d = NewDoc();
            Visio.Page p1 = d.Pages[1];
            // Double spaces and line breaks both separate words, so this text counts 3; with
            // "four" in the group, page 1 has 4. "five six" gives page 2 its 2, for a total of 6.
            p1.DrawRectangle(0, 0, 1, 1).Text = "one  two\nthree";
            Group(p1.DrawRectangle(3, 3, 4, 4), p1.DrawRectangle(5, 5, 6, 6)).Shapes[1].Text = "four";
            d.Pages.Add().DrawRectangle(0, 0, 1, 1).Text = "five six";
            Harness.Press("DocumentWordCountReportMenuButton");
            string o = Out("Document word count");
            Assert.Contains("Page Page-1: 4 words\nPage Page-2: 2 words\nDocument word count = 6\n", o);
        }

        [Fact]
        public void CopyDocumentToEndAndBegOtherDocumentAddsThePages()
        {
            var target = NewDoc();
            var source = app.Documents.Add("");
            source.Pages[1].Name = "A";
            source.Pages[1].DrawRectangle(0, 0, 1, 1).Text = "a";
            // Confirms the select form with its default choice, which must be the other open
            // drawing, target.
            Harness.Answer("NewDocSelectForm", f => Harness.Click(f, "OKButton"));
            Harness.Press("CopyDocumentToEndOtherDocumentMenuButton");
            // Copying to the end appends source's page "A" after target's own Page-1, with the
            // shape and its text.
            Assert.Equal(new[] { "Page-1", "A" }, target.Pages.Cast<Visio.Page>().Select(p => p.Name));
            Assert.Equal("a", target.Pages["A"].Shapes[1].Text);
            Assert.Contains("Success - Document\n" + source.Name + "\nmerged into \n" + target.FullName, Harness.Messages);

            // Renaming source's page and making source active again prepares the second copy,
            // which puts the active document's pages in front.
            source.Pages[1].Name = "B";
            Activate(source);
            Harness.Answer("NewDocSelectForm", f => Harness.Click(f, "OKButton"));
            Harness.Press("CopyDocumentToBegOtherDocumentMenuButton");
            // The copy to the beginning inserts B before the existing pages.
            Assert.Equal(new[] { "B", "Page-1", "A" }, target.Pages.Cast<Visio.Page>().Select(p => p.Name));
        }

        [Fact]
        public void DocumentConnectionsReportUsesTheChosenNaming()
        {
            Visio.Page p = NewDoc().Pages[1];
            var a = p.DrawRectangle(0, 0, 1, 1);
            var b = p.DrawRectangle(3, 0, 4, 1);
            var line = p.DrawLine(1, 0.5, 3, 0.5);
            a.Text = "A"; b.Text = "B"; line.Text = "link";
            // Gluing the line's begin and end to the two shapes' PinX cells connects A to B
            // through the line.
            line.get_CellsU("BeginX").GlueTo(a.get_CellsU("PinX"));
            line.get_CellsU("EndX").GlueTo(b.get_CellsU("PinX"));
            // Text naming makes the report print the shapes' texts rather than their names.
            Harness.Answer("ShapeConnectionsReportDialog", f => { Harness.Set(f, "TextRadioButton", true); Harness.Click(f, "OKButton"); });
            Harness.Press("DocumentConnectionsBetweenShapesReportMenuButton");
            Assert.Contains("Page: Page-1\nA -> link -> B\n", Out("Document connections Report"));
        }

        [Fact]
        public void ListGotoDocumentActivatesTheChosenDocument()
        {
            var d1 = NewDoc();
            app.Documents.Add("");
            // Index 0 picks d1, the first drawing opened, while the second drawing is active.
            Harness.Answer("NewDocSelectForm", f => { Harness.Set(f, "ItemsListBox", 0); Harness.Click(f, "OKButton"); });
            Harness.Press("ListGotoDocumentMenuButton");
            Assert.Same(d1, app.ActiveDocument);
        }

        [Fact]
        public void ListAllOpenDocumentsSavesTheListAndCloses()
        {
            var d = NewDoc();
            var stencil = app.Documents.AddEx("", Visio.VisMeasurementSystem.visMSDefault, (int)Visio.VisOpenSaveArgs.visAddStencil, 0);
            string file = Path.Combine(TempDir(), "list.txt");
            bool closed = false;
            Harness.AnswerFileDialog(file);
            // SaveButton writes the list to the path queued for the file dialog. Pressing OK must
            // then close the form, which closed records.
            Harness.Answer("NewDocSelectForm", f => { Harness.Click(f, "SaveButton"); Harness.Click(f, "OKButton"); closed = !f.Visible; });
            Harness.Press("ListAllOpenDocumentsMenuButton");
            // The file holds the full names of the drawing and the stencil, one per line, in the
            // order they were opened.
            Assert.Equal(new[] { d.FullName, stencil.FullName }, File.ReadAllLines(file));
            Assert.True(closed);
        }

        [Fact]
        public void DocumentCommentsReportListsCommentsWithTheirShape()
        {
            Visio.Page p = NewDoc().Pages[1];
            p.Comments.Add("Check this", p.DrawRectangle(0, 0, 1, 1));
            Harness.Press("DocumentCommentsReportMenuButton");
            string o = Out("Document comments Report");
            // The "1" line after the count is the comment's number on the page.
            Assert.Contains("Page: Page-1\nComments: 1\n1\n", o);
            Assert.Contains("Comment text: Check this\nAssociated shape ID: 1\nAssociated shape name: Sheet.1\n", o);
        }

        [Fact]
        public void DocumentLayersReportListsLayersOfEveryPage()
        {
            var d = NewDoc();
            // Page 2 gets L1 and L2 while page 1 keeps none. The expected "Layer:  2" shows the
            // layers numbered from 1.
            d.Pages.Add().Layers.Add("L1");
            d.Pages[2].Layers.Add("L2");
            Harness.Press("DocumentLayersReportMenuButton");
            string o = Out("Document layers Report");
            Assert.Contains("Page Page-1\n  There are 0 layers on this page\nPage Page-2\n  There are 2 layers on this page\n", o);
            Assert.Contains("  Layer:  2\n    Name:  L2\n    NameU:  L2\n", o);
        }

        [Fact]
        public void DocumentConvertCommentsToTextBoxesDrawsABoxPerComment()
        {
            var d = NewDoc();
            // The only comment is on page 2, so page 1 must stay empty and page 2's first shape
            // must be the text box.
            d.Pages.Add().Comments.Add("Fix me");
            Harness.Press("DocumentConvertCommentsToTextBoxesMenuButton");
            Assert.Equal(0, d.Pages[1].Shapes.Count);
            Assert.Contains("Fix me", d.Pages[2].Shapes[1].Text);
            Assert.Contains("Done.", Harness.Messages);
        }

        [Fact]
        public void DocumentCopyAndPasteShapeDataAndUserCellsKeepEveryRow()
        {
            // The nested loops below give both the Shape Data and User sections the rows Cost and
            // Owner, each with a quoted string formula such as "Cost value".
            var sheet = NewDoc().DocumentSheet;
            foreach (short sec in new[] { Prop, User })
                foreach (string row in new[] { "Cost", "Owner" })
                    sheet.get_CellsSRC(sec, Harness.NamedRow(sheet, sec, row), 0).Formula = "\"" + row + " value\"";
            Harness.Press("DocumentCopyShapeDataMenuButton");
            Harness.Press("DocumentCopyUserDefinedCellsMenuButton");
            // The new drawing becomes active, so the pastes go into its document sheet.
            var target = app.Documents.Add("").DocumentSheet;
            Harness.Press("DocumentPasteShapeDataMenuButton");
            Harness.Press("DocumentPasteUserDefinedCellsMenuButton");
            foreach (short sec in new[] { Prop, User })
            {
                // Both rows must arrive in each section, in order, with the same names and values.
                Assert.Equal(2, target.get_RowCount(sec));
                for (short r = 0; r < 2; r++)
                {
                    Assert.Equal(sheet.get_CellsSRC(sec, r, 0).RowNameU, target.get_CellsSRC(sec, r, 0).RowNameU);
                    Assert.Equal(sheet.get_CellsSRC(sec, r, 0).get_ResultStr(""), target.get_CellsSRC(sec, r, 0).get_ResultStr(""));
                }
            }
        }

        [Fact]
        public void DocumentExtractImagesWritesTheSavedDocumentsImages()
        {
            var d = NewDoc();
            string dir = TempDir(), png = Path.Combine(dir, "logo.png"), outDir = Path.Combine(dir, "out");
            Directory.CreateDirectory(outDir);
            // Writes a 4×4 PNG; the extracted file must match its bytes exactly.
            using (var b = new Bitmap(4, 4)) b.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            d.Pages[1].Import(png);
            // The drawing is saved to a .vsdx file before the press, after the PNG has been
            // imported into it.
            d.SaveAs(Path.Combine(dir, "pics.vsdx"));
            // The queued path is answered in the folder dialog the job shows.
            Harness.AnswerFileDialog(outDir);
            Harness.Press("DocumentExtractImages");
            Assert.Equal(File.ReadAllBytes(png), File.ReadAllBytes(Path.Combine(outDir, "logo.png")));
        }
    }
}
