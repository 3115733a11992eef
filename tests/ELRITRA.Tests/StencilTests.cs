/*
 * Drives the stencil commands end to end against the harness's Visio application. Each test calls
 * Start to get a fresh add-in with one blank drawing, builds stencils with Stencil, and queues
 * form and file-dialog answers. It then presses a ribbon control and checks documents, pages,
 * registry lists or messages. Answers are queued before Press because the command shows its forms
 * while the press runs. The static app is shared by the helpers and replaced by every Start, so
 * Stencil and the tests need Start to run first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA.Tests
{
    public class StencilTests
    {
        static Visio.Application app;
        /// <summary>
        /// Set once for the class. The "N" format gives 32 hex digits without hyphens, so the
        /// folder name is path-safe and unique per run.
        /// </summary>
        static readonly string dir = Path.Combine(Path.GetTempPath(), "elritra-stencils-" + Guid.NewGuid().ToString("N"));

        // A fresh add-in with a drawing open.
        static void Start()
        {
            app = Harness.Start();
            app.Documents.Add("");
            Directory.CreateDirectory(dir);
        }

        // An open stencil with one master per name, saved as file in the temp folder when one is given.
        static Visio.Document Stencil(string file, params string[] masters)
        {
            // visAddStencil makes AddEx create a stencil document rather than a drawing.
            var stencil = app.Documents.AddEx("", Visio.VisMeasurementSystem.visMSDefault, (int)Visio.VisOpenSaveArgs.visAddStencil, 0);
            foreach (string name in masters)
            {
                // A temporary 0.2 by 0.1 rectangle on the active page is the source of each
                // master. Drop copies it into the stencil and the rectangle is then deleted, so
                // the page keeps none of these shapes.
                var shape = app.ActivePage.DrawRectangle(0, 0, 0.2, 0.1);
                stencil.Masters.Drop(shape, 0, 0).Name = name;
                shape.Delete();
            }
            // With a null file the stencil is never saved and has no file on disk. A name such as
            // "bulk/a.vss" lands in a subfolder that must already exist.
            if (file != null)
                stencil.SaveAs(Path.Combine(dir, file));
            return stencil;
        }

        static void Ok(string formType, string button = "OKButton", Action<Form> set = null)
        {
            // set runs before the click, so control values are in place when the button's handler
            // reads them.
            Harness.Answer(formType, f => { set?.Invoke(f); Harness.Click(f, button); });
        }

        [Fact]
        public void StartupStencilsAreStoredAndOpenAtStart()
        {
            Start();
            string path = Stencil("start.vssx", "A").FullName;
            Harness.AnswerFileDialog(path);
            // Posted, so that the file dialog the Add button opens is answered outside this answer.
            Harness.Answer("ManageStartupStencilsForm", f => f.BeginInvoke((Action)(() =>
            {
                Harness.Click(f, "AddButton");
                Harness.Set(f, "ActiveCheckBox", true);
                Harness.Click(f, "OKButton");
            })));
            Harness.Press("ManageStartupStencilsMenuButton");
            // A second application with its own add-in started against it can only open the
            // stencil from the stored list, which proves the setting outlived the first
            // application.
            var next = new Visio.Application();
            new ThisAddIn(next).Startup();
            Assert.Equal(path, next.Documents[1].FullName);
            Assert.Equal(Visio.VisDocumentTypes.visTypeStencil, next.Documents[1].Type);
        }

        [Fact]
        public void OpenedStencilsFeedTheMRUListWhichOpensTheChosenOne()
        {
            Start();
            string[] files = "abcd".Select(n => Stencil(n + ".vssx").FullName).ToArray();
            Func<string[]> mru = () => StencilCode.GetRegistryList("StencilMRU", "StencilMRUItem").ToArray();
            // Nothing above shows up in the list checked below, so only the Open calls add
            // entries. Opening 0, then 1, then reopening 0 gives [0, 1].
            Harness.Press("CloseAllStencilsMenuButton");
            app.Documents.Open(files[0]);
            app.Documents.Open(files[1]);
            Harness.Press("CloseAllStencilsMenuButton");
            app.Documents.Open(files[0]);
            // Most recent first, no duplicates.
            Assert.Equal(new[] { files[0], files[1] }, mru());
            // Opening 2 gives [2, 0, 1]. Opening 3 gives [3, 2, 0], and 1 falls off the end.
            app.Documents.Open(files[2]);
            app.Documents.Open(files[3]);
            // At most StencilMRUMaxCount (3).
            Assert.Equal(new[] { files[3], files[2], files[0] }, mru());
            Harness.Press("CloseAllStencilsMenuButton");
            File.Delete(files[2]);
            int listed = 0;
            // The count is read while the form is open, before OK is clicked with the default
            // selection. The opened stencil is Documents[2] because the drawing is Documents[1].
            Ok("NewDocSelectForm", set: f => listed = ((ListBox)f.Controls.Find("ItemsListBox", true)[0]).Items.Count);
            Harness.Press("StencilMRUButton");
            // The missing file is hidden; the first entry is chosen and opened.
            Assert.Equal(2, listed);
            Assert.Equal(files[3], app.Documents[2].FullName);
            // Shown when not hidden: a missing file picked is skipped and the others open.
            ELRITRA_Registry.SetELRITRARegistry("StencilMRU", "StencilMRUhideMissing", "False");
            Harness.Press("CloseAllStencilsMenuButton");
            Ok("NewDocSelectForm", set: f => { var list = (ListBox)f.Controls.Find("ItemsListBox", true)[0]; list.ClearSelected(); list.SetSelected(1, true); list.SetSelected(2, true); });
            Harness.Press("StencilMRUButton");
            Assert.Equal("Could not open " + files[2], Harness.Messages.Last());
            Assert.Equal(files[0], app.Documents[2].FullName);
        }

        [Fact]
        public void CloseAllStencilsLeavesDrawings()
        {
            Start();
            // One unsaved and one saved stencil, so closing must not depend on a stencil having a
            // file.
            Stencil(null, "A");
            Stencil("s.vssx", "B");
            Harness.Press("CloseAllStencilsMenuButton");
            Assert.Equal(1, app.Documents.Count);
            Assert.Equal(Visio.VisDocumentTypes.visTypeDrawing, app.Documents[1].Type);
        }

        [Fact]
        public void HideShapeSearchWindowHidesIt()
        {
            Start();
            Harness.Press("HideShapeSearchWindowMenuButton");
            // get_ItemFromID is the interop accessor for the indexed ItemFromID property.
            Assert.False(app.ActiveWindow.Windows.get_ItemFromID((int)Visio.VisWinTypes.visWinIDShapeSearch).Visible);
        }

        [Fact]
        public void StencilReportListsMastersAndCounts()
        {
            Start();
            // Masters is 1-based. Renaming the second master's NameU leaves Name "Circle" and
            // NameU "Round".
            Stencil(null, "Box", "Circle").Masters[2].NameU = "Round";
            Ok("StencilReportOptionsForm");
            Harness.Press("StencilReportMenuButton");
            string report = Harness.Output("Stencil report");
            Assert.Contains("   Name = Box", report);
            Assert.Contains("Name and NameU differ: Circle / Round", report);
            Assert.Contains("Stencils = 1, masters = 2", report);
        }

        [Fact]
        public void StencilDisplayLaysMastersOutWideByHigh()
        {
            Start();
            // Three masters at 2 wide by 1 high need two pages, which with the drawing's own page
            // makes three.
            Stencil(null, "A", "B", "C");
            Ok("StencilDisplayForm", set: f => { Harness.Set(f, "WideNumericUpDown", 2); Harness.Set(f, "HighNumericUpDown", 1); Harness.Set(f, "ExpandSmallCheckBox", true); });
            Harness.Press("StencilDisplayMenuButton");
            var pages = app.ActiveDocument.Pages;
            Assert.Equal(3, pages.Count);
            // Header, two grid cells and the masters: two on the first page, one on the second.
            Assert.Equal(5, pages[2].Shapes.Count);
            // Header, two grid cells, then C as the fourth shape. ExpandSmall scales the 0.2 by
            // 0.1 master by 6, keeping its shape ratio. The checks compare to 6 decimal places.
            var c = pages[3].Shapes[4];
            Assert.Equal("C", c.Master.Name);
            Assert.Equal(1.2, c.CellsU["Width"].ResultIU, 6);
            Assert.Equal(0.6, c.CellsU["Height"].ResultIU, 6);
        }

        [Fact]
        public void NewBaseIDsForEveryMaster()
        {
            Start();
            var stencil = Stencil(null, "A", "B");
            // Each new id must be absent from this joined string, so none may match any old id.
            string before = stencil.Masters[1].BaseID + stencil.Masters[2].BaseID + stencil.Masters[2].UniqueID;
            Ok("NewDocSelectForm");
            Harness.Press("CreateNewStencilMasterBaseIDsMenuButton");
            Assert.DoesNotContain(stencil.Masters[1].BaseID, before);
            Assert.DoesNotContain(stencil.Masters[2].BaseID, before);
            Assert.DoesNotContain(stencil.Masters[2].UniqueID, before);
        }

        [Fact]
        public void DeleteItemFromStencilDeletesTheChosenMaster()
        {
            Start();
            var stencil = Stencil(null, "A", "B");
            // The first answer accepts the first selection form as shown. The second picks list
            // index 1, which is B, so A remains.
            Ok("NewDocSelectForm");
            Ok("NewDocSelectForm", set: f => Harness.Set(f, "ItemsListBox", 1));
            Harness.Press("DeleteItemFromStencilMenuButton");
            Assert.Equal(1, stencil.Masters.Count);
            Assert.Equal("A", stencil.Masters[1].Name);
        }

        [Fact]
        public void StencilIllustrationPageShowsNamesUnderShapes()
        {
            Start();
            Stencil("Shapes.vssx", "A", "B", "C");
            Ok("StencilIllustrationDialog", "button1", f =>
            {
                Harness.Set(f, "NamesUnderIconsRadioButton", true);
                Harness.Set(f, "TheActualShapeRadioButton", true);
                Harness.Set(f, "ShapesWideNumericUpDown", 2);
            });
            Harness.Press("CreateStencilIllustrationMenuButton");
            var shapes = app.ActiveDocument.Pages["Shapes"].Shapes.Cast<Visio.Shape>().ToList();
            // Only the name labels carry text, and they come in master order.
            Assert.Equal(new[] { "A", "B", "C" }, shapes.Where(s => s.Text != "").Select(s => s.Text));
            Assert.Equal(3, shapes.Count(s => s.Master != null));
            // The chosen style is kept in the registry for the next run.
            Assert.Equal("NamesUnderIcons", ELRITRA_Registry.GetELRITRARegistry("StencilIllustration", "StencilIllustrationStyle", ""));
            // The master's icon (the default) is an imported picture.
            Ok("StencilIllustrationDialog", "button1");
            Harness.Press("CreateStencilIllustrationMenuButton");
            // The new illustration page is active. Shapes without text are the icons, and type 4
            // is visTypeForeignObject.
            var icons = app.ActivePage.Shapes.Cast<Visio.Shape>().Where(s => s.Text == "");
            Assert.Equal(new short[] { 4, 4, 4 }, icons.Select(s => s.Type));
        }

        [Fact]
        public void SaveStencilsAsVssAndVssx()
        {
            Start();
            // The .vss path swaps only the extension, so save.vssx gives save.vss.
            string vssx = Stencil("save.vssx", "A").FullName, vss = Path.ChangeExtension(vssx, ".vss");
            Harness.Press("SaveStencilAsVSS");
            Assert.True(File.Exists(vss));
            // Deleting the .vssx first proves the second command writes it anew.
            File.Delete(vssx);
            Harness.Press("SaveStencilAsVSSX");
            Assert.True(File.Exists(vssx));
        }

        [Fact]
        public void BulkConvertSavesEveryStencilOfTheInputFormat()
        {
            Start();
            string folder = Path.Combine(dir, "bulk");
            Directory.CreateDirectory(folder);
            foreach (string name in new[] { "bulk/a.vss", "bulk/b.vss", "bulk/c.vssx" })
                Stencil(name, "A");
            // mine.vssx is opened after a close-all, so it is the only entry the list should keep.
            string mine = Stencil("mine.vssx").FullName;
            Harness.Press("CloseAllStencilsMenuButton");
            app.Documents.Open(mine);
            Harness.Press("CloseAllStencilsMenuButton");
            Ok("StencilFolderOptionsForm", set: f => Harness.Set(f, "FolderTextBox", folder));
            Harness.Press("BulkConvertStencilFormat");
            // Only the .vss stencils gain .vssx copies. c.vssx is already the output format and
            // gets no extra file.
            Assert.Equal(new[] { "a.vss", "a.vssx", "b.vss", "b.vssx", "c.vssx" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
            // The converted stencils are closed again, leaving only the drawing.
            Assert.Equal(1, app.Documents.Count);
            Assert.Contains("2 stencils converted to .vssx.", Harness.Messages);
            // The converted stencils are not added to the recent stencils list.
            Assert.Equal(new[] { mine }, StencilCode.GetRegistryList("StencilMRU", "StencilMRUItem"));
        }

        [Fact]
        public void StencilFromImagesHasAMasterPerImage()
        {
            Start();
            string red = Path.Combine(dir, "red.png"), blue = Path.Combine(dir, "blue.png"), saved = Path.Combine(dir, "images.vssx");
            // Two blank 8 by 8 PNG files, one for each master.
            foreach (string image in new[] { red, blue })
                using (var bitmap = new System.Drawing.Bitmap(8, 8))
                    bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            Ok("StencilFolderOptionsForm");
            // The first file dialog picks both images and the second gives the save path, in that
            // order.
            Harness.AnswerFileDialog(red, blue);
            Harness.AnswerFileDialog(saved);
            Harness.Press("CreateStencilFromImages");
            var stencil = app.Documents["images.vssx"];
            // Master names are the file names without extension, in the order the files were
            // picked.
            Assert.Equal(new[] { "red", "blue" }, stencil.Masters.Cast<Visio.Master>().Select(m => m.Name));
            Assert.Equal(2, app.Documents.Count);
        }
    }
}
