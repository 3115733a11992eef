/*
 * Builds a dialog at run time from a list of choices, each a label, a registry value name, a
 * default and the items offered, plus one folder field. The constructor makes one drop-down list
 * per choice, lays the lists out, then fills each from the registry under the given key, falling
 * back to that choice's default. OK writes every list's text and the folder back under the same
 * key; Cancel writes nothing.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// The options of a stencil job that works on a folder (bulk convert, stencil from images): a
    /// drop-down list for each choice and the folder, all kept under one registry key. They are
    /// shown from the registry and stored on OK; the caller reads them back.
    /// </summary>
    public class StencilFolderOptionsForm : Form
    {
        private readonly string key;
        private readonly string folderValue;
        private readonly ComboBox[] choiceComboBoxes;
        private TextBox FolderTextBox;
        private Button BrowseButton;
        private Button OKButton;
        private Button CancelButton1;

        // Each choice is its label, its registry value name, its default and then its items.
        public StencilFolderOptionsForm(string title, string key, string folderLabel, string folderValue, params string[][] choices)
        {
            this.key = key;
            this.folderValue = folderValue;
            // Tag keeps the registry value name, so OK can store each list without the choices
            // array.
            this.choiceComboBoxes = choices.Select(choice => new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Name = choice[1] + "ComboBox",
                Tag = choice[1],
                Size = new Size(80, 21)
            }).ToArray();
            InitializeComponent(title, folderLabel, choices);
            // Items are added before Text is set, because in a drop-down list setting Text selects
            // only a matching item.
            for (int i = 0; i < choices.Length; i++)
            {
                choiceComboBoxes[i].Items.AddRange(choices[i].Skip(3).ToArray());
                choiceComboBoxes[i].Text = ELRITRA_Registry.GetELRITRARegistry(key, choices[i][1], choices[i][2]);
            }
            FolderTextBox.Text = ELRITRA_Registry.GetELRITRARegistry(key, folderValue, "");
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            ExportAsImagesForm.BrowseFolder(FolderTextBox);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            foreach (ComboBox choice in choiceComboBoxes)
                ELRITRA_Registry.SetELRITRARegistry(key, (string)choice.Tag, choice.Text);
            ELRITRA_Registry.SetELRITRARegistry(key, folderValue, FolderTextBox.Text);
        }

        /// <summary>
        /// The loop runs once more than there are choices, so y ends 30 below the folder row. With
        /// two choices, rows sit at 12 and 42, the folder at 72, y ends at 102, the buttons at 110
        /// and the client height is 145.
        /// </summary>
        private void InitializeComponent(string title, string folderLabel, string[][] choices)
        {
            this.FolderTextBox = new TextBox();
            this.BrowseButton = new Button();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // A label and a drop-down list for each choice, then the folder's label, 30 apart.
            int y = 12;
            for (int i = 0; i <= choices.Length; i++, y += 30)
            {
                this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, y + 3), Text = i < choices.Length ? choices[i][0] : folderLabel });
                if (i < choices.Length)
                {
                    this.choiceComboBoxes[i].Location = new Point(100, y);
                    this.choiceComboBoxes[i].TabIndex = i;
                    this.Controls.Add(this.choiceComboBoxes[i]);
                }
            }

            // FolderTextBox
            this.FolderTextBox.Location = new Point(100, y - 30);
            this.FolderTextBox.Name = "FolderTextBox";
            this.FolderTextBox.Size = new Size(260, 20);
            this.FolderTextBox.TabIndex = choices.Length;

            // BrowseButton
            this.BrowseButton.Location = new Point(366, y - 32);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new Size(75, 23);
            this.BrowseButton.TabIndex = choices.Length + 1;
            this.BrowseButton.Text = "Browse...";
            this.BrowseButton.Click += new EventHandler(this.BrowseButton_Click);

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(285, y + 8);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = choices.Length + 2;
            this.OKButton.Text = "Ok";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(366, y + 8);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = choices.Length + 3;
            this.CancelButton1.Text = "Cancel";

            // StencilFolderOptionsForm
            this.ClientSize = new Size(454, y + 43);
            this.Controls.Add(this.FolderTextBox);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StencilFolderOptionsForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = title;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
