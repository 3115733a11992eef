using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// A list of documents or pages to pick from. Shown modally ("copyDocumentToDocument",
    /// "comparePages", "copyToDocument"), OK only returns DialogResult.OK and the caller reads the
    /// choice. Shown modelessly the form acts itself on OK: "list" closes, "goto" activates a window
    /// of the chosen document, "gotopage" shows the chosen page of the active document.
    /// </summary>
    public class NewDocSelectForm : Form
    {
        private string whatToDo = "";

        public NewDocSelectForm()
        {
            InitializeComponent();
        }

        public void ResetMultiSelect()
        {
            ItemsListBox.SelectionMode = SelectionMode.One;
        }

        public void AddToListBox(string item)
        {
            ItemsListBox.Items.Add(item);
        }

        public void SelectItem(int index)
        {
            ItemsListBox.SelectedIndex = index;
        }

        public void EnableOK()
        {
            OKButton.Enabled = true;
        }

        public void SetOKcaption(string caption)
        {
            OKButton.Text = caption;
        }

        public void EnableSave()
        {
            SaveButton.Enabled = true;
        }

        public void DisableSave()
        {
            SaveButton.Enabled = false;
        }

        public void MakeSaveVisible()
        {
            SaveButton.Visible = true;
        }

        public void SetWhatToDo(string what)
        {
            whatToDo = what;
        }

        public string GetSelectedItemString()
        {
            return Convert.ToString(ItemsListBox.SelectedItem);
        }

        public string[] GetSelectedItems()
        {
            string[] items = new string[ItemsListBox.SelectedItems.Count];
            ItemsListBox.SelectedItems.CopyTo(items, 0);
            return items;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            Visio.Application app = Globals.ThisAddIn.Application;
            string selected = GetSelectedItemString();
            if (whatToDo == "goto")
            {
                // The first window that shows the chosen document is brought to the front.
                for (int i = 1; i <= app.Windows.Count; i++)
                {
                    if (app.Windows[(short)i].Document.FullName == selected)
                    {
                        app.Windows[(short)i].Activate();
                        break;
                    }
                }
            }
            else if (whatToDo == "gotopage")
            {
                app.ActiveWindow.Page = app.ActiveDocument.Pages[selected];
            }

            if (Modal)
                DialogResult = DialogResult.OK;
            else
                Close();
        }

        private void CancelButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = "list.txt",
                Filter = "Text file | *.txt",
                CheckFileExists = false,
                CheckPathExists = true,
                DefaultExt = ".txt"
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string[] lines = new string[ItemsListBox.Items.Count];
                ItemsListBox.Items.CopyTo(lines, 0);
                File.WriteAllLines(saveFileDialog.FileName, lines);
            }
        }

        private ListBox ItemsListBox;
        private Button OKButton;
        private Button CancelButton1;
        private Button SaveButton;

        private void InitializeComponent()
        {
            this.ItemsListBox = new ListBox();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SaveButton = new Button();
            this.SuspendLayout();

            // ItemsListBox
            this.ItemsListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ItemsListBox.HorizontalScrollbar = true;
            this.ItemsListBox.Location = new Point(12, 12);
            this.ItemsListBox.Name = "ItemsListBox";
            this.ItemsListBox.SelectionMode = SelectionMode.MultiExtended;
            this.ItemsListBox.Size = new Size(460, 264);
            this.ItemsListBox.TabIndex = 0;

            // OKButton
            this.OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.OKButton.Enabled = false;
            this.OKButton.Location = new Point(12, 290);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);

            // SaveButton
            this.SaveButton.Anchor = AnchorStyles.Bottom;
            this.SaveButton.Enabled = false;
            this.SaveButton.Location = new Point(204, 290);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(75, 23);
            this.SaveButton.TabIndex = 2;
            this.SaveButton.Text = "Save...";
            this.SaveButton.Visible = false;
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);

            // CancelButton1
            this.CancelButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CancelButton1.Location = new Point(397, 290);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 3;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.Click += new EventHandler(this.CancelButton1_Click);

            // NewDocSelectForm
            this.ClientSize = new Size(484, 325);
            this.Controls.Add(this.ItemsListBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.CancelButton1);
            this.MinimizeBox = false;
            this.Name = "NewDocSelectForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
