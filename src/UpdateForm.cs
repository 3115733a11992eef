using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Tells the installed version. No update server is named anywhere, so nothing is fetched.
    /// </summary>
    public class UpdateForm : System.Windows.Forms.Form
    {
        public UpdateForm()
        {
            InitializeComponent();
            VersionLabel.Text = "Installed version: " + Version.GetVersion();
        }

        private Label VersionLabel;
        private Button OKButton;

        private void InitializeComponent()
        {
            this.VersionLabel = new Label();
            this.OKButton = new Button();
            this.SuspendLayout();

            // VersionLabel
            this.VersionLabel.Location = new Point(12, 12);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new Size(260, 20);

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(105, 42);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "Ok";
            this.OKButton.UseVisualStyleBackColor = true;

            // UpdateForm
            this.AcceptButton = this.OKButton;
            this.ClientSize = new Size(284, 77);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Check for updates";
            this.ResumeLayout(false);
        }
    }
}
