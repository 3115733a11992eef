/*
 * Registers a Ribbon1 instance as custom ribbon UI for one Visio document in drawing mode, and
 * later unregisters that same instance from the same document.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    public class CustomUI
    {
        #region Custom_UI_Ribbon_Code

        /// <summary>
        /// Set only by DemoCustomUIStart; DemoCustomUIStop passes it back to Visio, so Start has to
        /// run first.
        /// </summary>
        Ribbon1 customRibbon;

        public CustomUI()
        {
        }

        public void DemoCustomUIStart(Microsoft.Office.Interop.Visio.Document targetDocument)
        {
            /* Get application */
            Microsoft.Office.Interop.Visio.Application visioApp = targetDocument.Application;

            customRibbon = new Ribbon1();

            visioApp.RegisterRibbonX(customRibbon, targetDocument, VisRibbonXModes.visRXModeDrawing, "RegisterRibbonX example");
        }

        public void DemoCustomUIStop(Microsoft.Office.Interop.Visio.Document targetDocument)
        {
            // The same Ribbon1 instance and document used at registration are passed here.
            targetDocument.Application.UnregisterRibbonX(customRibbon, targetDocument);
        }

        #endregion
    }
}
