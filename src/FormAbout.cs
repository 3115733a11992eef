using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// About box: product, description and version, and whom the copy is registered to.
    /// </summary>
    public class FormAbout : System.Windows.Forms.Form
    {
        public FormAbout()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            ProductLabel.Text = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
            DescriptionLabel.Text = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute))).Description;
            VersionLabel.Text = "Version " + Version.GetVersion();
            if (Globals.ThisAddIn.LicenseInfo.IsValid)
            {
                RegistrationLabel.Text = "This software is registered to " + Globals.ThisAddIn.LicenseInfo.UserName;
            }
            else
            {
                RegistrationLabel.Text = "This software is unregistered";
            }
        }

        private Label ProductLabel;
        private Label DescriptionLabel;
        private Label VersionLabel;
        private Label RegistrationLabel;
        private Button OKButton;

        private void InitializeComponent()
        {
            this.ProductLabel = new Label();
            this.DescriptionLabel = new Label();
            this.VersionLabel = new Label();
            this.RegistrationLabel = new Label();
            this.OKButton = new Button();
            this.SuspendLayout();

            // ProductLabel
            this.ProductLabel.Location = new Point(12, 12);
            this.ProductLabel.Name = "ProductLabel";
            this.ProductLabel.Size = new Size(320, 20);

            // DescriptionLabel
            this.DescriptionLabel.Location = new Point(12, 36);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new Size(320, 20);

            // VersionLabel
            this.VersionLabel.Location = new Point(12, 60);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new Size(320, 20);

            // RegistrationLabel
            this.RegistrationLabel.Location = new Point(12, 84);
            this.RegistrationLabel.Name = "RegistrationLabel";
            this.RegistrationLabel.Size = new Size(320, 20);

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(135, 114);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "Ok";
            this.OKButton.UseVisualStyleBackColor = true;

            // FormAbout
            this.AcceptButton = this.OKButton;
            this.ClientSize = new Size(344, 149);
            this.Controls.Add(this.ProductLabel);
            this.Controls.Add(this.DescriptionLabel);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.RegistrationLabel);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About ELRITRA";
            this.ResumeLayout(false);
        }
    }
}
