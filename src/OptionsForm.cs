/*
 * The form holds one setting per control and offers calls to set and read each one, so the caller
 * writes values in before ShowDialog and reads them back once it returns OK. The form itself
 * neither loads nor saves anything. OK and Cancel close it through their DialogResult and are also
 * the Enter and Escape keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// The options dialog. Options.DoOptions fills it from the registry and reads it back on OK.
    /// </summary>
    public class OptionsForm : System.Windows.Forms.Form
    {
        public OptionsForm()
        {
            InitializeComponent();
        }

        public void TickCopyPastePopupCheckBox(bool setting)
        {
            CopyPastePopupCheckBox.Checked = setting;
        }

        public bool GetCopyPastePopupCheckBox()
        {
            return CopyPastePopupCheckBox.Checked;
        }

        public void TickDeleteSectionWhenDeletingAllRows(bool setting)
        {
            DeleteSectionCheckBox.Checked = setting;
        }

        public bool GetDeleteSectionWhenDeletingAllRows()
        {
            return DeleteSectionCheckBox.Checked;
        }

        public void TickEnableStencilMRUCheckBox(bool setting)
        {
            StencilMRUCheckBox.Checked = setting;
        }

        public bool GetStencilMRUCheckBox()
        {
            return StencilMRUCheckBox.Checked;
        }

        /// <summary>
        /// The hide-missing box is ticked and cleared by two separate calls, rather than by one
        /// taking a bool.
        /// </summary>
        public void SetStencilMRUhideMissing()
        {
            StencilMRUhideMissingCheckBox.Checked = true;
        }

        public void UnsetStencilMRUhideMissing()
        {
            StencilMRUhideMissingCheckBox.Checked = false;
        }

        public bool GetStencilMRUhideMissing()
        {
            return StencilMRUhideMissingCheckBox.Checked;
        }

        /// <summary>
        /// The value must lie in 3 to 50, the range InitializeComponent sets, or NumericUpDown
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetStencilMRUUpDown(decimal value)
        {
            StencilMRUUpDown.Value = value;
        }

        /// <summary>
        /// This only greys the count out; GetStencilMRUUpDown still returns its value while the
        /// control is disabled.
        /// </summary>
        public void EnableStencilMRUUpDown(bool setting)
        {
            StencilMRUUpDown.Enabled = setting;
        }

        public decimal GetStencilMRUUpDown()
        {
            return StencilMRUUpDown.Value;
        }

        private CheckBox CopyPastePopupCheckBox;
        private CheckBox DeleteSectionCheckBox;
        private CheckBox StencilMRUCheckBox;
        private CheckBox StencilMRUhideMissingCheckBox;
        private Label label1;
        private NumericUpDown StencilMRUUpDown;
        private Button OKButton;
        /// <summary>
        /// The name avoids Form's own CancelButton property, which InitializeComponent points at
        /// this button.
        /// </summary>
        private Button CancelButton1;

        /// <summary>
        /// BeginInit and EndInit around the up-down let its Minimum, Maximum and Value be set
        /// without clamping in between.
        /// </summary>
        private void InitializeComponent()
        {
            this.CopyPastePopupCheckBox = new CheckBox();
            this.DeleteSectionCheckBox = new CheckBox();
            this.StencilMRUCheckBox = new CheckBox();
            this.StencilMRUhideMissingCheckBox = new CheckBox();
            this.label1 = new Label();
            this.StencilMRUUpDown = new NumericUpDown();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.StencilMRUUpDown)).BeginInit();
            this.SuspendLayout();

            // CopyPastePopupCheckBox
            this.CopyPastePopupCheckBox.Location = new Point(12, 12);
            this.CopyPastePopupCheckBox.Name = "CopyPastePopupCheckBox";
            this.CopyPastePopupCheckBox.Size = new Size(300, 20);
            this.CopyPastePopupCheckBox.TabIndex = 0;
            this.CopyPastePopupCheckBox.Text = "Show copy/paste popup";

            // DeleteSectionCheckBox
            this.DeleteSectionCheckBox.Location = new Point(12, 36);
            this.DeleteSectionCheckBox.Name = "DeleteSectionCheckBox";
            this.DeleteSectionCheckBox.Size = new Size(300, 20);
            this.DeleteSectionCheckBox.TabIndex = 1;
            this.DeleteSectionCheckBox.Text = "Delete section when deleting all rows";

            // StencilMRUCheckBox
            this.StencilMRUCheckBox.Location = new Point(12, 60);
            this.StencilMRUCheckBox.Name = "StencilMRUCheckBox";
            this.StencilMRUCheckBox.Size = new Size(300, 20);
            this.StencilMRUCheckBox.TabIndex = 2;
            this.StencilMRUCheckBox.Text = "Enable stencil MRU list";

            // StencilMRUhideMissingCheckBox
            this.StencilMRUhideMissingCheckBox.Location = new Point(12, 84);
            this.StencilMRUhideMissingCheckBox.Name = "StencilMRUhideMissingCheckBox";
            this.StencilMRUhideMissingCheckBox.Size = new Size(300, 20);
            this.StencilMRUhideMissingCheckBox.TabIndex = 3;
            this.StencilMRUhideMissingCheckBox.Text = "Hide missing stencils in the MRU list";

            // label1
            this.label1.Location = new Point(12, 112);
            this.label1.Name = "label1";
            this.label1.Size = new Size(200, 20);
            this.label1.Text = "Stencil MRU count (3-50):";

            // StencilMRUUpDown
            this.StencilMRUUpDown.Location = new Point(220, 110);
            this.StencilMRUUpDown.Maximum = 50;
            this.StencilMRUUpDown.Minimum = 3;
            this.StencilMRUUpDown.Name = "StencilMRUUpDown";
            this.StencilMRUUpDown.Size = new Size(60, 20);
            this.StencilMRUUpDown.TabIndex = 4;
            this.StencilMRUUpDown.Value = 3;

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(72, 146);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "Ok";
            this.OKButton.UseVisualStyleBackColor = true;

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(175, 146);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 6;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;

            // OptionsForm
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new Size(324, 181);
            this.Controls.Add(this.CopyPastePopupCheckBox);
            this.Controls.Add(this.DeleteSectionCheckBox);
            this.Controls.Add(this.StencilMRUCheckBox);
            this.Controls.Add(this.StencilMRUhideMissingCheckBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.StencilMRUUpDown);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Options";
            ((System.ComponentModel.ISupportInitialize)(this.StencilMRUUpDown)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
