/*
 * Shows a fixed "Please wait..." dialog with no control box; it has no logic, so the caller must
 * close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// "Please wait" notice shown modelessly while a job blocks the UI thread.
    /// </summary>
    public class WaitForm : Form
    {
        private Label WaitLabel;

        public WaitForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.WaitLabel = new Label();
            this.SuspendLayout();

            // WaitLabel
            this.WaitLabel.Dock = DockStyle.Fill;
            this.WaitLabel.Name = "WaitLabel";
            this.WaitLabel.Text = "Please wait...";
            this.WaitLabel.TextAlign = ContentAlignment.MiddleCenter;

            // WaitForm
            this.ClientSize = new Size(240, 80);
            this.ControlBox = false;
            this.Controls.Add(this.WaitLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "WaitForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Please wait";
            this.ResumeLayout(false);
        }
    }
}
