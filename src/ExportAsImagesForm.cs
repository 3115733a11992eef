using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Exports the active page, or every page of the active document, as image files, one per
    /// page, named from the file name and the page number. Format, file name, folder and the
    /// dialog position are kept under the "Export" registry key.
    /// </summary>
    public class ExportAsImagesForm : System.Windows.Forms.Form
    {
        public ExportAsImagesForm()
        {
            InitializeComponent();
        }

        public static void DoExportAsImages()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No document to export.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            ExportAsImagesForm form = new ExportAsImagesForm();
            if (form.ShowDialog() != DialogResult.OK)
                return;

            System.Collections.Generic.List<Page> pages = CountShapesOnPage.JobPages(form.DocumentRadioButton.Checked);
            foreach (Page P in pages)
            {
                P.Export(System.IO.Path.Combine(form.PathTextBox.Text, form.FileNameTextBox.Text + "-" + P.Index.ToString() + "." + form.FormatComboBox.Text));
            }
            MessageBox.Show(pages.Count.ToString() + " image(s) exported to " + form.PathTextBox.Text);
        }

        private void ExportAsImagesForm_Load(object sender, EventArgs e)
        {
            string key = ELRITRA_Registry.ExportKey;
            FormatComboBox.Text = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.ExportImageExtension, "png");
            FileNameTextBox.Text = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.ExportImageFileName,
                System.IO.Path.GetFileNameWithoutExtension(Globals.ThisAddIn.Application.ActiveDocument.Name));
            PathTextBox.Text = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.ExportImagePath,
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            PlaceForm(this, key, ELRITRA_Registry.ExportDialogLeft, ELRITRA_Registry.ExportDialogTop);
        }

        // Puts the form where it was left last time, when the registry holds that position.
        internal static void PlaceForm(System.Windows.Forms.Form form, string key, string leftName, string topName)
        {
            string SLeft = ELRITRA_Registry.GetELRITRARegistry(key, leftName, "");
            string STop = ELRITRA_Registry.GetELRITRARegistry(key, topName, "");
            if (SLeft != "" && STop != "")
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(Convert.ToInt32(SLeft), Convert.ToInt32(STop));
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            string key = ELRITRA_Registry.ExportKey;
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.ExportImageExtension, FormatComboBox.Text);
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.ExportImageFileName, FileNameTextBox.Text);
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.ExportImagePath, PathTextBox.Text);
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.ExportDialogLeft, Left.ToString());
            ELRITRA_Registry.SetELRITRARegistry(key, ELRITRA_Registry.ExportDialogTop, Top.ToString());
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            BrowseFolder(PathTextBox);
        }

        // Lets the user choose the folder named in pathTextBox.
        internal static void BrowseFolder(TextBox pathTextBox)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog { SelectedPath = pathTextBox.Text, ShowNewFolderButton = true };
            if (folderDialog.ShowDialog() == DialogResult.OK)
                pathTextBox.Text = folderDialog.SelectedPath;
        }

        private RadioButton PageRadioButton;
        private RadioButton DocumentRadioButton;
        private Label FormatLabel;
        private ComboBox FormatComboBox;
        private Label FileNameLabel;
        private TextBox FileNameTextBox;
        private Label PathLabel;
        private TextBox PathTextBox;
        private Button BrowseButton;
        private Button OKButton;
        private Button CancelButton1;

        private void InitializeComponent()
        {
            this.PageRadioButton = new RadioButton();
            this.DocumentRadioButton = new RadioButton();
            this.FormatLabel = new Label();
            this.FormatComboBox = new ComboBox();
            this.FileNameLabel = new Label();
            this.FileNameTextBox = new TextBox();
            this.PathLabel = new Label();
            this.PathTextBox = new TextBox();
            this.BrowseButton = new Button();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // PageRadioButton
            this.PageRadioButton.AutoSize = true;
            this.PageRadioButton.Checked = true;
            this.PageRadioButton.Location = new Point(12, 12);
            this.PageRadioButton.Name = "PageRadioButton";
            this.PageRadioButton.TabIndex = 0;
            this.PageRadioButton.Text = "Active page";

            // DocumentRadioButton
            this.DocumentRadioButton.AutoSize = true;
            this.DocumentRadioButton.Location = new Point(12, 35);
            this.DocumentRadioButton.Name = "DocumentRadioButton";
            this.DocumentRadioButton.TabIndex = 1;
            this.DocumentRadioButton.Text = "All pages of the active document";

            // FormatLabel
            this.FormatLabel.AutoSize = true;
            this.FormatLabel.Location = new Point(12, 70);
            this.FormatLabel.Name = "FormatLabel";
            this.FormatLabel.Text = "Image format";

            // FormatComboBox
            this.FormatComboBox.Items.AddRange(new object[] { "png", "jpg", "gif", "bmp", "tif" });
            this.FormatComboBox.Location = new Point(100, 67);
            this.FormatComboBox.Name = "FormatComboBox";
            this.FormatComboBox.Size = new Size(80, 21);
            this.FormatComboBox.TabIndex = 2;

            // FileNameLabel
            this.FileNameLabel.AutoSize = true;
            this.FileNameLabel.Location = new Point(12, 100);
            this.FileNameLabel.Name = "FileNameLabel";
            this.FileNameLabel.Text = "File name";

            // FileNameTextBox
            this.FileNameTextBox.Location = new Point(100, 97);
            this.FileNameTextBox.Name = "FileNameTextBox";
            this.FileNameTextBox.Size = new Size(250, 20);
            this.FileNameTextBox.TabIndex = 3;

            // PathLabel
            this.PathLabel.AutoSize = true;
            this.PathLabel.Location = new Point(12, 130);
            this.PathLabel.Name = "PathLabel";
            this.PathLabel.Text = "Folder";

            // PathTextBox
            this.PathTextBox.Location = new Point(100, 127);
            this.PathTextBox.Name = "PathTextBox";
            this.PathTextBox.Size = new Size(250, 20);
            this.PathTextBox.TabIndex = 4;

            // BrowseButton
            this.BrowseButton.Location = new Point(356, 125);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new Size(30, 23);
            this.BrowseButton.TabIndex = 5;
            this.BrowseButton.Text = "...";
            this.BrowseButton.Click += new EventHandler(this.BrowseButton_Click);

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(100, 165);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "Export";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(220, 165);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 7;
            this.CancelButton1.Text = "Cancel";

            // ExportAsImagesForm
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new Size(400, 200);
            this.Controls.AddRange(new Control[] { this.PageRadioButton, this.DocumentRadioButton, this.FormatLabel, this.FormatComboBox,
                this.FileNameLabel, this.FileNameTextBox, this.PathLabel, this.PathTextBox, this.BrowseButton, this.OKButton, this.CancelButton1 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportAsImagesForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Export as images";
            this.Load += new EventHandler(this.ExportAsImagesForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
