using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Takes a registration key. Only a key that License.GetLicenseInfo accepts is stored and
    /// becomes the add-in's licence; any other is refused with its message.
    /// </summary>
    public class EnterRegistrationKeyDialog : System.Windows.Forms.Form
    {
        public EnterRegistrationKeyDialog()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            LicenseInfo info = License.GetLicenseInfo(KeyTextBox.Text);
            if (!info.IsValid)
            {
                MessageBox.Show(string.IsNullOrEmpty(info.ErrorMessage) ? "Invalid registration key" : info.ErrorMessage);
                return;
            }
            ELRITRA_Registry.SetELRITRALicenseKey(KeyTextBox.Text);
            Globals.ThisAddIn.LicenseInfo = info;
            this.DialogResult = DialogResult.OK;
        }

        private Label label1;
        private TextBox KeyTextBox;
        private Button OKButton;
        private Button CancelButton1;

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.KeyTextBox = new TextBox();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // label1
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(360, 20);
            this.label1.Text = "Registration key:";

            // KeyTextBox
            this.KeyTextBox.Location = new Point(12, 36);
            this.KeyTextBox.Name = "KeyTextBox";
            this.KeyTextBox.Size = new Size(360, 20);
            this.KeyTextBox.TabIndex = 0;

            // OKButton
            this.OKButton.Location = new Point(104, 70);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "Ok";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(205, 70);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 2;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;

            // EnterRegistrationKeyDialog
            this.ClientSize = new Size(384, 105);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.KeyTextBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterRegistrationKeyDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Enter registration key";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
