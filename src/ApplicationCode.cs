using System;
using System.Windows.Forms;
using Vis = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Jobs on the Visio application itself: the add-ons report and clearing the undo data.
    /// </summary>
    public static class ApplicationCode
    {
        public static void AddonsReport()
        {
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            Vis.Addons addons = Globals.ThisAddIn.Application.Addons;

            OutputDialog od = CountShapesOnPage.OpenReport("Addons Report");
            od.OutputTextnl("Addons count = " + addons.Count.ToString());
            // Visio collections are 1-based.
            for (int i = 1; i <= addons.Count; i++)
            {
                Vis.Addon addon = addons[i];
                od.OutputTextnl("  " + addon.Name + "  Enabled: " + (addon.Enabled != 0).ToString());
            }
            od.EnableOutputSaveTextButton(true);
        }

        public static void ClearUndoData()
        {
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            Globals.ThisAddIn.Application.PurgeUndo();
            MessageBox.Show("Undo data cleared.");
        }
    }
}
