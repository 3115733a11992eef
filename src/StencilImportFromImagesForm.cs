using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Chooses the units of the new stencil, the image file type and the folder to pick images from,
    /// kept under the "StencilImportFromImages" key. The choices are stored on OK; the caller reads
    /// them back.
    /// </summary>
    public class StencilImportFromImagesForm : Form
    {
        private Label label1;
        private ComboBox UnitsComboBox;
        private Label label2;
        private ComboBox FormatComboBox;
        private Label label3;
        private TextBox FolderTextBox;
        private Button BrowseButton;
        private Button OKButton;
        private Button CancelButton1;

        public StencilImportFromImagesForm()
        {
            InitializeComponent();
        }

        private void StencilImportFromImagesForm_Load(object sender, EventArgs e)
        {
            UnitsComboBox.Text = ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilImportFromImages, ELRITRA_Registry.StencilImportFromImagesUnits, "US units");
            FormatComboBox.Text = ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilImportFromImages, ELRITRA_Registry.StencilImportFromImagesFormat, "*.png");
            FolderTextBox.Text = ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilImportFromImages, ELRITRA_Registry.StencilImportFromImagesPath, "");
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog { SelectedPath = FolderTextBox.Text };
            if (folder.ShowDialog() == DialogResult.OK)
                FolderTextBox.Text = folder.SelectedPath;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            ELRITRA_Registry.SetELRITRARegistry(ELRITRA_Registry.StencilImportFromImages, ELRITRA_Registry.StencilImportFromImagesUnits, UnitsComboBox.Text);
            ELRITRA_Registry.SetELRITRARegistry(ELRITRA_Registry.StencilImportFromImages, ELRITRA_Registry.StencilImportFromImagesFormat, FormatComboBox.Text);
            ELRITRA_Registry.SetELRITRARegistry(ELRITRA_Registry.StencilImportFromImages, ELRITRA_Registry.StencilImportFromImagesPath, FolderTextBox.Text);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.UnitsComboBox = new ComboBox();
            this.label2 = new Label();
            this.FormatComboBox = new ComboBox();
            this.label3 = new Label();
            this.FolderTextBox = new TextBox();
            this.BrowseButton = new Button();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Units";

            // UnitsComboBox
            this.UnitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.UnitsComboBox.Items.AddRange(new object[] { "US units", "Metric" });
            this.UnitsComboBox.Location = new Point(100, 12);
            this.UnitsComboBox.Name = "UnitsComboBox";
            this.UnitsComboBox.Size = new Size(80, 21);
            this.UnitsComboBox.TabIndex = 0;

            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Text = "Image format";

            // FormatComboBox
            this.FormatComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FormatComboBox.Items.AddRange(new object[] { "*.png", "*.jpg", "*.bmp", "*.gif", "*.*" });
            this.FormatComboBox.Location = new Point(100, 42);
            this.FormatComboBox.Name = "FormatComboBox";
            this.FormatComboBox.Size = new Size(80, 21);
            this.FormatComboBox.TabIndex = 1;

            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Text = "Image folder";

            // FolderTextBox
            this.FolderTextBox.Location = new Point(100, 72);
            this.FolderTextBox.Name = "FolderTextBox";
            this.FolderTextBox.Size = new Size(260, 20);
            this.FolderTextBox.TabIndex = 2;

            // BrowseButton
            this.BrowseButton.Location = new Point(366, 70);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new Size(75, 23);
            this.BrowseButton.TabIndex = 3;
            this.BrowseButton.Text = "Browse...";
            this.BrowseButton.Click += new EventHandler(this.BrowseButton_Click);

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(285, 110);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "Ok";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(366, 110);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 5;
            this.CancelButton1.Text = "Cancel";

            // StencilImportFromImagesForm
            this.ClientSize = new Size(454, 145);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.UnitsComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.FormatComboBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.FolderTextBox);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StencilImportFromImagesForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Stencil from images";
            this.Load += new EventHandler(this.StencilImportFromImagesForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
