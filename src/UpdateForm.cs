/*
 * Shows the installed version and the result of Check, which reads an address from the registry,
 * downloads the text there and parses its first line as a version. A missing address, a download
 * error or an unparsable line each becomes a message instead of an exception. The check runs
 * during construction, so creating the form waits for the download.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Tells the installed version and compares it with the latest one, read from the first line
    /// of the text at the registry's UpdatePath address. Nothing is downloaded or installed.
    /// </summary>
    public class UpdateForm : System.Windows.Forms.Form
    {
        public UpdateForm()
        {
            InitializeComponent();
            VersionLabel.Text = "Installed version: " + Version.GetVersion() + "\n" + Check();
        }

        private static string Check()
        {
            string path = ELRITRA_Registry.GetELRITRARegistryRecurse("UpdatePath", "UpdatePath", "");
            if (path == "")
                return "Could not check for updates: no address set";
            string line;
            try
            {
                // Trim removes a trailing carriage return left by Windows line ends.
                line = new WebClient().DownloadString(path).Split('\n')[0].Trim();
            }
            catch (Exception e)
            {
                return "Could not check for updates: " + e.Message;
            }
            System.Version latest;
            if (!System.Version.TryParse(line, out latest))
                return "Could not check for updates: \"" + line + "\" is no version number";
            // Versions compare part by part: latest 2.1 beats installed 2.0.5 because the minor 1
            // is greater than 0.
            if (latest > new System.Version(Version.GetVersion()))
                return "Version " + latest + " is available";
            return "The installed version is up to date";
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
            this.VersionLabel.Size = new Size(260, 60);

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(105, 82);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "Ok";
            this.OKButton.UseVisualStyleBackColor = true;

            // UpdateForm
            this.AcceptButton = this.OKButton;
            this.ClientSize = new Size(284, 117);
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
