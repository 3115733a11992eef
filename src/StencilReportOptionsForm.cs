/*
 * Lets the user choose which items a stencil report includes, and keeps each choice as a boolean
 * under the StencilReport section through ELRITRA_Registry. When the form loads, its thirteen
 * check boxes are filled from the stored values. All and None change only the boxes on screen, and
 * OK writes all thirteen back. Cancel writes nothing, so any edits made since loading are dropped
 * and the next load shows the stored values again.
 */
using System;
using System.Windows.Forms;

namespace ELRITRA
{
    public partial class StencilReportOptionsForm : Form
    {
        /// <summary>
        /// InitializeComponent creates the controls and attaches the Load, OK, Cancel, All and None
        /// handlers, so it must run before any check box is touched.
        /// </summary>
        public StencilReportOptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nothing is saved here. The button's DialogResult of Cancel closes a modally shown form,
        /// and the registry is only written in OKButton_Click, so the stored options stay as they
        /// were.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each box reads the key that OKButton_Click writes for the same box. The key strings must
        /// stay identical in both methods, or a saved choice would be written but never read back.
        /// Every read passes true as its final argument.
        /// </summary>
        private void StencilReportOptionsForm_Load(object sender, EventArgs e)
        {
            StencilHeaderInfoCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowStencilHeaderInfo", true);
            NameCheckBox.Checked              = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowName", true);
            NameUCheckBox.Checked             = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowNameU", true);
            BaseIDCheckBox.Checked            = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowBaseID", true);
            PromptCheckBox.Checked            = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowPrompt", true);
            KeywordsCheckBox.Checked          = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowKeywords", true);
            CopyrightCheckBox.Checked         = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowCopyright", true);
            IconCheckBox.Checked              = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowIcon", true);
            CountsCheckBox.Checked            = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowCounts", true);
            IndexWithinCheckBox.Checked       = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowIndexWithinStencil", true);
            ShowLeadinTextCheckBox.Checked    = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowLeadinText", true);
            ShapeTypeCheckBox.Checked         = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportShowShapeType", true);
            NameNameUCheckBox.Checked         = ELRITRA_Registry.GetELRITRARegistryBool("StencilReport", "StencilReportCheckNameNameU", true);
        }

        /// <summary>
        /// The Ok button's DialogResult is OK, so this handler runs before a modally shown form
        /// closes. It saves the current state of every box, including any changes made with All or
        /// None.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {

            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowStencilHeaderInfo", StencilHeaderInfoCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowName", NameCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowNameU", NameUCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowBaseID", BaseIDCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowPrompt", PromptCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowKeywords", KeywordsCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowCopyright", CopyrightCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowIcon", IconCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowCounts", CountsCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowIndexWithinStencil", IndexWithinCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowLeadinText", ShowLeadinTextCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportShowShapeType", ShapeTypeCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("StencilReport", "StencilReportCheckNameNameU", NameNameUCheckBox.Checked);
        }

        /// <summary>
        /// Only clears the boxes on screen. Nothing is stored until OK, so pressing Cancel after
        /// None leaves the saved options unchanged.
        /// </summary>
        private void NoneButton_Click(object sender, EventArgs e)
        {
            StencilHeaderInfoCheckBox.Checked = false;
            NameCheckBox.Checked              = false;
            NameUCheckBox.Checked             = false;
            BaseIDCheckBox.Checked            = false;
            PromptCheckBox.Checked            = false;
            KeywordsCheckBox.Checked          = false;
            CopyrightCheckBox.Checked         = false;
            IconCheckBox.Checked              = false;
            ShapeTypeCheckBox.Checked         = false;
            CountsCheckBox.Checked            = false;
            IndexWithinCheckBox.Checked       = false;
            ShowLeadinTextCheckBox.Checked    = false;
            NameNameUCheckBox.Checked         = false;
        }

        /// <summary>
        /// Mirror of NoneButton_Click: it checks each of the thirteen boxes, still without writing
        /// to the registry.
        /// </summary>
        private void AllButton_Click(object sender, EventArgs e)
        {
            StencilHeaderInfoCheckBox.Checked = true;
            NameCheckBox.Checked              = true;
            NameUCheckBox.Checked             = true;
            BaseIDCheckBox.Checked            = true;
            PromptCheckBox.Checked            = true;
            KeywordsCheckBox.Checked          = true;
            CopyrightCheckBox.Checked         = true;
            IconCheckBox.Checked              = true;
            ShapeTypeCheckBox.Checked         = true;
            CountsCheckBox.Checked            = true;
            IndexWithinCheckBox.Checked       = true;
            ShowLeadinTextCheckBox.Checked    = true;
            NameNameUCheckBox.Checked         = true;
        }
    }
}
