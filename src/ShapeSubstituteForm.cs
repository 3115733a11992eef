/*
 * Lists every master of every open document, stencils and drawings alike. When DoShapeSubstitute's
 * dialog closes with OK and a line chosen, the chosen master is dropped once per selected shape at
 * its pin. Each new shape gets the old one's width, height and text, and the old shape is deleted,
 * all in one undo scope.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Replaces each selected shape with an instance of a master chosen from the open stencils and
    /// documents. The new shape takes the old one's position, size and text.
    /// </summary>
    public class ShapeSubstituteForm : Form
    {
        /// <summary>
        /// Kept parallel to MastersListBox.Items: both are filled together, so a line's list box
        /// index is its master's index here.
        /// </summary>
        private readonly List<Visio.Master> masters = new List<Visio.Master>();

        private Label label1;
        private ListBox MastersListBox;
        private Button OKButton;
        private Button CancelButton1;

        public ShapeSubstituteForm()
        {
            InitializeComponent();
            Visio.Documents docs = Globals.ThisAddIn.Application.Documents;
            // Visio collections count from 1, hence the bounds 1 to Count.
            for (int d = 1; d <= docs.Count; d++)
            {
                for (int m = 1; m <= docs[d].Masters.Count; m++)
                {
                    masters.Add(docs[d].Masters[m]);
                    MastersListBox.Items.Add(docs[d].Name + " : " + docs[d].Masters[m].Name);
                }
            }
        }

        public static void DoShapeSubstitute()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No document to work with.");
                return;
            }
            Visio.Selection vSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (vSel.Count == 0)
            {
                MessageBox.Show("Please select one or more shapes.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            ShapeSubstituteForm form = new ShapeSubstituteForm();
            // Cancel, or OK with no line chosen, ends the job with the drawing unchanged.
            if (form.ShowDialog() != DialogResult.OK || form.MastersListBox.SelectedIndex < 0) return;
            Visio.Master master = form.masters[form.MastersListBox.SelectedIndex];

            // The selection is copied first, because deleting the old shapes changes it.
            List<Visio.Shape> shapes = vSel.Cast<Visio.Shape>().ToList();
            Visio.Page page = vSel.ContainingPage;
            int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Shape substitute");
            foreach (Visio.Shape old in shapes)
            {
                // Pin and sizes are read in internal units from the universal cells, so the new
                // shape lands at the old pin whatever the page's units.
                Visio.Shape shp = page.Drop(master, old.CellsU["PinX"].ResultIU, old.CellsU["PinY"].ResultIU);
                shp.CellsU["Width"].ResultIU = old.CellsU["Width"].ResultIU;
                shp.CellsU["Height"].ResultIU = old.CellsU["Height"].ResultIU;
                shp.Text = old.Text;
                // Deleted only after its size and text have been copied.
                old.Delete();
            }
            // Closing the scope with true keeps the changes, so a single undo reverses the whole
            // substitution.
            Globals.ThisAddIn.Application.EndUndoScope(undoScope, true);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.MastersListBox = new ListBox();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "Replace the selected shapes with:";

            // MastersListBox
            this.MastersListBox.Location = new Point(12, 32);
            this.MastersListBox.Name = "MastersListBox";
            this.MastersListBox.Size = new Size(300, 200);
            this.MastersListBox.TabIndex = 0;

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(156, 242);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "Ok";

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(237, 242);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 2;
            this.CancelButton1.Text = "Cancel";

            // ShapeSubstituteForm
            this.ClientSize = new Size(324, 277);
            this.Controls.AddRange(new Control[] { this.label1, this.MastersListBox, this.OKButton, this.CancelButton1 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ShapeSubstituteForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Shape substitute";
            this.ResumeLayout(false);
        }
    }
}
