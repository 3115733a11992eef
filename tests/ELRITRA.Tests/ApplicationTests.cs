/*
 * Runs two ribbon jobs through the harness: the addons report must list the single add-in as
 * enabled, and clearing undo data must empty the application's undo scopes and show exactly one
 * confirmation message.
 */
using Xunit;

namespace ELRITRA.Tests
{
    public class ApplicationTests
    {
        [Fact]
        public void AddonsReportListsTheAddons()
        {
            Harness.Start();
            Harness.Press("AddonsReportMenuButton");
            string text = Harness.Output("Addons Report");
            Assert.Contains("Addons count = 1", text);
            Assert.Contains("Orgc11  Enabled: True", text);
        }

        [Fact]
        public void ClearUndoDataPurgesTheUndoScopes()
        {
            var app = Harness.Start();
            // Opens and closes one undo scope, so the job has a scope to purge.
            app.EndUndoScope(app.BeginUndoScope("Move"), true);
            Harness.Press("ClearUndoDataMenuButton");
            Assert.Empty(app.UndoScopes);
            Assert.Equal(new[] { "Undo data cleared." }, Harness.Messages);
        }
    }
}
