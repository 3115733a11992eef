using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Shows the registration text. The close button stays disabled until the countdown set by
    /// SetCountdownTimer has run out; with 0 seconds it is enabled at once.
    /// </summary>
    public class NagDialog : System.Windows.Forms.Form
    {
        private int secondsLeft;

        public NagDialog()
        {
            InitializeComponent();
        }

        public void DisplayRegistration(string text)
        {
            RegistrationLabel.Text = text;
        }

        public void SetCountdownTimer(int seconds)
        {
            secondsLeft = seconds;
            ShowCountdown();
            if (secondsLeft > 0)
            {
                CountdownTimer.Start();
            }
        }

        private void ShowCountdown()
        {
            CloseButton.Enabled = secondsLeft <= 0;
            CloseButton.Text = secondsLeft <= 0 ? "Close" : "Close (" + secondsLeft.ToString() + ")";
        }

        private void CountdownTimer_Tick(object sender, EventArgs e)
        {
            secondsLeft--;
            if (secondsLeft <= 0)
            {
                CountdownTimer.Stop();
            }
            ShowCountdown();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
        private Label RegistrationLabel;
        private Button CloseButton;
        private Timer CountdownTimer;

        private void InitializeComponent()
        {
            this.components = new Container();
            this.RegistrationLabel = new Label();
            this.CloseButton = new Button();
            this.CountdownTimer = new Timer(this.components);
            this.SuspendLayout();

            // RegistrationLabel
            this.RegistrationLabel.Location = new Point(12, 12);
            this.RegistrationLabel.Name = "RegistrationLabel";
            this.RegistrationLabel.Size = new Size(300, 60);
            this.RegistrationLabel.TextAlign = ContentAlignment.MiddleCenter;

            // CloseButton
            this.CloseButton.DialogResult = DialogResult.OK;
            this.CloseButton.Location = new Point(120, 84);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new Size(85, 23);
            this.CloseButton.TabIndex = 0;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;

            // CountdownTimer
            this.CountdownTimer.Interval = 1000;
            this.CountdownTimer.Tick += new EventHandler(this.CountdownTimer_Tick);

            // NagDialog
            this.ClientSize = new Size(324, 119);
            this.Controls.Add(this.RegistrationLabel);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.Name = "NagDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ELRITRA";
            this.ResumeLayout(false);
        }
    }
}
