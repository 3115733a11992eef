using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// The add-in as Visio loads it: Visio creates it with its Application, starts it, and asks it
    /// for the ribbon.
    /// </summary>
    public class ThisAddIn
    {
        public ThisAddIn(Application application)
        {
            Application = application;
        }

        public Application Application { get; }

        public LicenseInfo LicenseInfo { get; set; }

        public void Startup()
        {
            Globals.ThisAddIn = this;
            // No key stored means unregistered.
            LicenseInfo = License.GetLicenseInfo(ELRITRA_Registry.GetELRITRALicenseKey());
            // Stored as the whole major number ("16" from "16.0"): the readers parse it with Convert.ToUInt32.
            ELRITRA_Registry.SetELRITRARegistry(ELRITRA_Registry.Misc, ELRITRA_Registry.VisioVersion, Application.Version.Split('.')[0]);
            Application.SelectionChanged += ShapeCode.Shape_Selection_Changed;
            Application.DocumentOpened += StencilCode.AddStencilToMRU;
            StencilCode.OpenStartupStencils();
        }

        public Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon1();
        }
    }
}
