/*
 * DoRenameMultiplePages shows the dialog modally, reads both text boxes from the closed form and
 * walks the active document's pages, counting each rename for the closing message. The form itself
 * only gathers the two strings. OK and Cancel close it through their DialogResult and are also the
 * Enter and Escape keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Renames several pages of the active document at once: the text to find is replaced in the
    /// name of every page whose name holds it. Name and NameU are both set, so they stay the same.
    /// </summary>
    public class RenameMultiplePages : Form
    {
        private Label label1;
        private Label label2;
        private TextBox FindTextBox;
        private TextBox ReplaceTextBox;
        private Button OKButton;
        private Button CancelButton1;

        public RenameMultiplePages()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All the renames share one undo scope. If a new name is refused (for example because
        /// another page already has it), the scope is closed with false, which undoes the batch.
        /// </summary>
        public static void DoRenameMultiplePages()
        {
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            RenameMultiplePages dialog = new RenameMultiplePages();
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string find = dialog.FindTextBox.Text;
            string replace = dialog.ReplaceTextBox.Text;
            int renamed = 0;
            int undoScopeID1 = Globals.ThisAddIn.Application.BeginUndoScope("Rename pages");
            try
            {
                foreach (Visio.Page pag in Globals.ThisAddIn.Application.ActiveDocument.Pages)
                {
                    // Contains is case-sensitive, so "page" does not match "Page-1". An empty find
                    // text matches every name, and Replace then throws ArgumentException, which
                    // lands in the catch.
                    if (pag.Name.Contains(find))
                    {
                        // Replace swaps every occurrence: finding "1" in "Page-11" and replacing
                        // it with "2" gives "Page-22".
                        string newName = pag.Name.Replace(find, replace);
                        pag.Name = newName;
                        pag.NameU = newName;
                        renamed++;
                    }
                }
            }
            catch
            {
                Globals.ThisAddIn.Application.EndUndoScope(undoScopeID1, false);
                MessageBox.Show("Cannot rename the pages");
                return;
            }
            // The scope is committed only after every page has gone through, so the count in the
            // message covers the whole document.
            Globals.ThisAddIn.Application.EndUndoScope(undoScopeID1, true);
            MessageBox.Show(renamed.ToString() + " pages renamed");
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.FindTextBox = new TextBox();
            this.ReplaceTextBox = new TextBox();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // label1, label2
            this.label1.Location = new Point(12, 15);
            this.label1.Size = new Size(110, 20);
            this.label1.Text = "Find in page names";
            this.label2.Location = new Point(12, 43);
            this.label2.Size = new Size(110, 20);
            this.label2.Text = "Replace with";

            // FindTextBox, ReplaceTextBox
            this.FindTextBox.Location = new Point(125, 12);
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.Size = new Size(150, 20);
            this.ReplaceTextBox.Location = new Point(125, 40);
            this.ReplaceTextBox.Name = "ReplaceTextBox";
            this.ReplaceTextBox.Size = new Size(150, 20);

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(60, 75);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.Text = "Rename";

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(150, 75);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.Text = "Cancel";

            // RenameMultiplePages
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new Size(290, 110);
            this.Controls.AddRange(new Control[] { this.label1, this.label2, this.FindTextBox, this.ReplaceTextBox, this.OKButton,
                this.CancelButton1 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rename pages";
            this.ResumeLayout(false);
        }
    }
}
