/*
 * Tests that starting the add-in ties it to the harness's Visio application, stores the Visio
 * major version in the registry and hands over a ribbon whose XML matches Ribbon1. Other tests
 * check that custom UI is registered and removed per document, that a hidden command sends its
 * command number, that the layer label follows the active window, and that a button shows its
 * message. Each test calls Harness.Start first, so none depends on state left by another.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ELRITRA.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReadsLicenceWritesVersionAndHandsOverRibbon()
        {
            var app = Harness.Start();
            Assert.Same(app, Globals.ThisAddIn.Application);
            // The harness start leaves the licence invalid, yet startup must still go on to write
            // the version and build the ribbon.
            Assert.False(Globals.ThisAddIn.LicenseInfo.IsValid);
            // Only the part before the first dot is stored, so a Version of "16.0" gives "16".
            // "none" comes back only if the value was never written.
            Assert.Equal(app.Version.Split('.')[0], ELRITRA_Registry.GetELRITRARegistry("Misc", "VisioVersion", "none"));
            var xml = XDocument.Parse(Harness.RibbonXml).Descendants();
            // Each attribute starting with "on" or "get", such as onAction or getLabel, names a
            // callback. It must resolve to a public method on Ribbon1, or GetMethod returns null.
            // An overloaded name would make GetMethod throw instead.
            foreach (var a in xml.Attributes().Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get")))
                Assert.NotNull(typeof(Ribbon1).GetMethod(a.Value));
            // Elements without an id add null entries, which the Contains checks below ignore.
            var ids = xml.Select(e => (string)e.Attribute("id")).ToList();
            foreach (string id in ("ApplicationButton AddonsReportMenuButton DocumentExtractImages CompareDocumentsMenuButton PagePasteLayersMenuButton " +
                "SelectedShapesPageAlignMiddleVertButton CreateStencilFromImages StencilMRUButton OptionsMenuButton ConnectShapes AboutMenuButton " +
                "HighlightDisable OrgChartSort").Split(' '))
                Assert.Contains(id, ids);
        }

        [Fact]
        public void CustomUIRegistersAndUnregistersRibbonForDocument()
        {
            var app = Harness.Start();
            var doc = app.Documents.Add("");
            var customUI = new CustomUI();
            customUI.DemoCustomUIStart(doc);
            // Single fails if the document has no entry or more than one, so exactly one Ribbon1
            // must be keyed to this document.
            Assert.IsType<Ribbon1>(app.RibbonXs.Single(r => r.Key == doc).Value);
            customUI.DemoCustomUIStop(doc);
            // Stop must remove the entry, not just the ribbon, since the whole map has to end up
            // empty.
            Assert.Empty(app.RibbonXs);
        }

        [Fact]
        public void HiddenCommandRunsItsCommandNumber()
        {
            var app = Harness.Start();
            app.Documents.Add("");
            Harness.Press("Trim");
            // The harness application records the last number passed to DoCmd, so pressing Trim
            // must pass 1534.
            Assert.Equal(1534, app.LastDoCmd);
        }

        [Fact]
        public void RibbonPageLabelFollowsActiveWindow()
        {
            var app = Harness.Start();
            // With no document open, the label is an empty string, not null.
            Assert.Equal("", Harness.Ribbon.GetLayerLabel(Harness.Control("LayerLabel")));
            app.Documents.Add("");
            Assert.Equal(app.ActivePage.Name, Harness.Ribbon.GetLayerLabel(Harness.Control("LayerLabel")));
        }

        [Fact]
        public void OnActionButtonShowsItsMessage()
        {
            Harness.Start();
            Harness.Press("OnActionButton");
            Assert.Equal(new[] { "OnAction" }, Harness.Messages);
        }
    }
}
