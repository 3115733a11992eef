using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Options of AlternativeWebpageOutput. Load fills the controls from the
    /// "AlternativeWebpageOutput" registry key and OK writes them back; nothing is stored on Cancel.
    /// </summary>
    public class AlternativeWebpageOutputForm : Form
    {
        public AlternativeWebpageOutputForm()
        {
            InitializeComponent();
        }

        private void AlternativeWebpageOutputForm_Load(object sender, EventArgs e)
        {
            string key = ELRITRA_Registry.AlternativeWebpageOutput;
            ImageFormatComboBox.Text = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputImageExtension, "png");
            PathTextBox.Text = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputPath,
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            FileExtensionComboBox.Text = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputFileExtension, "html");
            HeadIncludeTextBox.Text = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputHTMLHeadIncludeFile, "");
            HeaderIncludeTextBox.Text = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputHeaderIncludeFile, "");
            FooterIncludeTextBox.Text = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputFooterIncludeFile, "");
            UseTablesCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool(key, ELRITRA_Registry.AlternativeWebpageOutputOutputUseTables, true);
            UseSeparatorCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool(key, ELRITRA_Registry.AlternativeWebpageOutputUseSeparator, true);
            DocumentRadioButton.Checked = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputOutputType, "Page") == "Document";
            MultipleFilesRadioButton.Checked = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputOneOrMultipleFiles, "One") == "Multiple";
            ExportAsImagesForm.PlaceForm(this, key, ELRITRA_Registry.AlternativeWebpageOutputDialogLeft, ELRITRA_Registry.AlternativeWebpageOutputDialogTop);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            string key = ELRITRA_Registry.AlternativeWebpageOutput;
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputImageExtension, ImageFormatComboBox.Text);
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputPath, PathTextBox.Text);
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputFileExtension, FileExtensionComboBox.Text);
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputHTMLHeadIncludeFile, HeadIncludeTextBox.Text);
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputHeaderIncludeFile, HeaderIncludeTextBox.Text);
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputFooterIncludeFile, FooterIncludeTextBox.Text);
            ELRITRA_Registry.SetELRITRARegistryBool(key, ELRITRA_Registry.AlternativeWebpageOutputOutputUseTables, UseTablesCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool(key, ELRITRA_Registry.AlternativeWebpageOutputUseSeparator, UseSeparatorCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputOutputType, DocumentRadioButton.Checked ? "Document" : "Page");
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputOneOrMultipleFiles, MultipleFilesRadioButton.Checked ? "Multiple" : "One");
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputDialogLeft, Left.ToString());
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputDialogTop, Top.ToString());
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            ExportAsImagesForm.BrowseFolder(PathTextBox);
        }

        private ComboBox ImageFormatComboBox;
        private TextBox PathTextBox;
        private Button BrowseButton;
        private ComboBox FileExtensionComboBox;
        private TextBox HeadIncludeTextBox;
        private TextBox HeaderIncludeTextBox;
        private TextBox FooterIncludeTextBox;
        private CheckBox UseTablesCheckBox;
        private CheckBox UseSeparatorCheckBox;
        private GroupBox ScopeGroupBox;
        private RadioButton PageRadioButton;
        private RadioButton DocumentRadioButton;
        private GroupBox FilesGroupBox;
        private RadioButton OneFileRadioButton;
        private RadioButton MultipleFilesRadioButton;
        private Button OKButton;
        private Button CancelButton1;

        // A label at the left of the row that starts at y.
        private void AddLabel(string text, int y)
        {
            this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, y + 3), Text = text });
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.ImageFormatComboBox = new ComboBox { Location = new Point(150, 12), Name = "ImageFormatComboBox", Size = new Size(80, 21) };
            this.ImageFormatComboBox.Items.AddRange(new object[] { "png", "jpg", "gif" });
            AddLabel("Image format", 12);
            this.PathTextBox = new TextBox { Location = new Point(150, 40), Name = "PathTextBox", Size = new Size(250, 20) };
            AddLabel("Output folder", 40);
            this.BrowseButton = new Button { Location = new Point(406, 38), Name = "BrowseButton", Size = new Size(30, 23), Text = "..." };
            this.BrowseButton.Click += new EventHandler(this.BrowseButton_Click);
            this.FileExtensionComboBox = new ComboBox { Location = new Point(150, 68), Name = "FileExtensionComboBox", Size = new Size(80, 21) };
            this.FileExtensionComboBox.Items.AddRange(new object[] { "html", "htm" });
            AddLabel("HTML file extension", 68);
            this.HeadIncludeTextBox = new TextBox { Location = new Point(150, 96), Name = "HeadIncludeTextBox", Size = new Size(286, 20) };
            AddLabel("HTML head include file", 96);
            this.HeaderIncludeTextBox = new TextBox { Location = new Point(150, 124), Name = "HeaderIncludeTextBox", Size = new Size(286, 20) };
            AddLabel("Header include file", 124);
            this.FooterIncludeTextBox = new TextBox { Location = new Point(150, 152), Name = "FooterIncludeTextBox", Size = new Size(286, 20) };
            AddLabel("Footer include file", 152);
            this.UseTablesCheckBox = new CheckBox { AutoSize = true, Location = new Point(12, 184), Name = "UseTablesCheckBox", Text = "Put the shapes' text in tables" };
            this.UseSeparatorCheckBox = new CheckBox { AutoSize = true, Location = new Point(240, 184), Name = "UseSeparatorCheckBox", Text = "Separator after each page" };

            this.PageRadioButton = new RadioButton { AutoSize = true, Checked = true, Location = new Point(10, 18), Name = "PageRadioButton", Text = "Active page" };
            this.DocumentRadioButton = new RadioButton { AutoSize = true, Location = new Point(10, 40), Name = "DocumentRadioButton", Text = "Whole document" };
            this.ScopeGroupBox = new GroupBox { Location = new Point(12, 212), Name = "ScopeGroupBox", Size = new Size(205, 68), Text = "Output" };
            this.ScopeGroupBox.Controls.Add(this.PageRadioButton);
            this.ScopeGroupBox.Controls.Add(this.DocumentRadioButton);
            this.OneFileRadioButton = new RadioButton { AutoSize = true, Checked = true, Location = new Point(10, 18), Name = "OneFileRadioButton", Text = "One file" };
            this.MultipleFilesRadioButton = new RadioButton { AutoSize = true, Location = new Point(10, 40), Name = "MultipleFilesRadioButton", Text = "One file per page" };
            this.FilesGroupBox = new GroupBox { Location = new Point(231, 212), Name = "FilesGroupBox", Size = new Size(205, 68), Text = "Files" };
            this.FilesGroupBox.Controls.Add(this.OneFileRadioButton);
            this.FilesGroupBox.Controls.Add(this.MultipleFilesRadioButton);

            this.OKButton = new Button { DialogResult = DialogResult.OK, Location = new Point(130, 292), Name = "OKButton", Size = new Size(75, 23), Text = "OK" };
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            this.CancelButton1 = new Button { DialogResult = DialogResult.Cancel, Location = new Point(240, 292), Name = "CancelButton1", Size = new Size(75, 23), Text = "Cancel" };

            this.Controls.AddRange(new Control[] { this.ImageFormatComboBox, this.PathTextBox, this.BrowseButton, this.FileExtensionComboBox,
                this.HeadIncludeTextBox, this.HeaderIncludeTextBox, this.FooterIncludeTextBox, this.UseTablesCheckBox, this.UseSeparatorCheckBox,
                this.ScopeGroupBox, this.FilesGroupBox, this.OKButton, this.CancelButton1 });
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new Size(450, 327);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlternativeWebpageOutputForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Alternative web page output";
            this.Load += new EventHandler(this.AlternativeWebpageOutputForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
