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
            label1 = new Label { Text = "Find in page names", Location = new Point(12, 15), Size = new Size(110, 20) };
            label2 = new Label { Text = "Replace with", Location = new Point(12, 43), Size = new Size(110, 20) };
            FindTextBox = new TextBox { Name = "FindTextBox", Location = new Point(125, 12), Size = new Size(150, 20) };
            ReplaceTextBox = new TextBox { Name = "ReplaceTextBox", Location = new Point(125, 40), Size = new Size(150, 20) };
            OKButton = new Button { Name = "OKButton", Text = "Rename", DialogResult = DialogResult.OK, Location = new Point(60, 75), Size = new Size(75, 23) };
            CancelButton1 = new Button { Name = "CancelButton1", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(150, 75), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { label1, label2, FindTextBox, ReplaceTextBox, OKButton, CancelButton1 });
            AcceptButton = OKButton;
            CancelButton = CancelButton1;
            ClientSize = new Size(290, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Rename pages";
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
                    if (pag.Name.Contains(find))
                    {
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
            Globals.ThisAddIn.Application.EndUndoScope(undoScopeID1, true);
            MessageBox.Show(renamed.ToString() + " pages renamed");
        }
    }
}
