/*
 * A fixed dialog of three radio buttons in one container, so checking one unchecks the others.
 * Enter and Esc act as OK and Cancel through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Asks whether the connections report names the shapes by name, by text or by both.
    /// </summary>
    public class ShapeConnectionsReportDialog : Form
    {
        public ShapeConnectionsReportDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Presets the names option; the caller reads the three getters after the dialog closes.
        /// </summary>
        public void SetUseShapeNames()
        {
            NamesRadioButton.Checked = true;
        }

        public bool GetUseShapeNames()
        {
            return NamesRadioButton.Checked;
        }

        public bool GetUseShapeText()
        {
            return TextRadioButton.Checked;
        }

        public bool GetUseBoth()
        {
            return BothRadioButton.Checked;
        }

        private RadioButton NamesRadioButton;
        private RadioButton TextRadioButton;
        private RadioButton BothRadioButton;
        private Button OKButton;
        private Button CancelButton1;

        private void InitializeComponent()
        {
            this.NamesRadioButton = new RadioButton();
            this.TextRadioButton = new RadioButton();
            this.BothRadioButton = new RadioButton();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // NamesRadioButton
            this.NamesRadioButton.AutoSize = true;
            this.NamesRadioButton.Location = new Point(24, 16);
            this.NamesRadioButton.Name = "NamesRadioButton";
            this.NamesRadioButton.TabIndex = 0;
            this.NamesRadioButton.Text = "Use shape names";

            // TextRadioButton
            this.TextRadioButton.AutoSize = true;
            this.TextRadioButton.Location = new Point(24, 40);
            this.TextRadioButton.Name = "TextRadioButton";
            this.TextRadioButton.TabIndex = 1;
            this.TextRadioButton.Text = "Use shape text";

            // BothRadioButton
            this.BothRadioButton.AutoSize = true;
            this.BothRadioButton.Location = new Point(24, 64);
            this.BothRadioButton.Name = "BothRadioButton";
            this.BothRadioButton.TabIndex = 2;
            this.BothRadioButton.Text = "Use both";

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(24, 100);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(130, 100);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 4;
            this.CancelButton1.Text = "Cancel";

            // ShapeConnectionsReportDialog
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new Size(230, 140);
            this.Controls.Add(this.NamesRadioButton);
            this.Controls.Add(this.TextRadioButton);
            this.Controls.Add(this.BothRadioButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShapeConnectionsReportDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Connections report";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
