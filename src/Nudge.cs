/*
 * Each arrow button calls MoveShapes with a pin cell and a sign, and the caller can preset the two
 * controls the buttons read through SetDistance and SetUnits. MoveShapes checks for an active
 * window and a non-empty selection. It then adds the signed distance, read in the chosen unit, to
 * that cell of each selected shape inside one undo scope.
 */
using System.Drawing;
using System.Windows.Forms;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// A modeless palette: each arrow button moves the shapes selected in the active window by the
    /// distance in the units shown, as one undo step.
    /// </summary>
    public class Nudge : Form
    {
        private NumericUpDown DistanceUpDown;
        private ComboBox UnitsComboBox;
        private Button UpButton;
        private Button DownButton;
        private Button LeftButton;
        private Button RightButton;

        public Nudge()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The up-down accepts only 1 to 1000, so a value outside that range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetDistance(int distance)
        {
            DistanceUpDown.Value = distance;
        }

        // The index into the units list: 0 mm, 1 cm, 2 in, 3 pt.
        public void SetUnits(int units)
        {
            UnitsComboBox.SelectedIndex = units;
        }

        private void MoveShapes(string pinCell, int sign)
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
            string units = (string)UnitsComboBox.SelectedItem;
            // The sign lets one positive distance serve both directions: Down with 5 gives -5, so
            // each PinY drops by 5 of the chosen unit.
            double distance = sign * (double)DistanceUpDown.Value;
            int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Nudge");
            foreach (Visio.Shape s in vSel)
            {
                // Result indexed by a unit name reads and writes the cell in that unit, so the
                // addition is done in mm, cm, in or pt.
                s.CellsU[pinCell].Result[units] += distance;
            }
            Globals.ThisAddIn.Application.EndUndoScope(undoScope, true);
        }

        private void UpButton_Click(object sender, System.EventArgs e)
        {
            MoveShapes("PinY", 1);
        }

        private void DownButton_Click(object sender, System.EventArgs e)
        {
            MoveShapes("PinY", -1);
        }

        private void LeftButton_Click(object sender, System.EventArgs e)
        {
            MoveShapes("PinX", -1);
        }

        private void RightButton_Click(object sender, System.EventArgs e)
        {
            MoveShapes("PinX", 1);
        }

        private void InitializeComponent()
        {
            this.DistanceUpDown = new NumericUpDown();
            this.UnitsComboBox = new ComboBox();
            this.UpButton = new Button();
            this.DownButton = new Button();
            this.LeftButton = new Button();
            this.RightButton = new Button();
            this.SuspendLayout();

            // DistanceUpDown
            this.DistanceUpDown.Location = new Point(12, 12);
            this.DistanceUpDown.Maximum = 1000;
            this.DistanceUpDown.Minimum = 1;
            this.DistanceUpDown.Name = "DistanceUpDown";
            this.DistanceUpDown.Size = new Size(60, 20);

            // UnitsComboBox
            this.UnitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.UnitsComboBox.Items.AddRange(new object[] { "mm", "cm", "in", "pt" });
            this.UnitsComboBox.Location = new Point(80, 12);
            this.UnitsComboBox.Name = "UnitsComboBox";
            this.UnitsComboBox.Size = new Size(50, 21);

            // UpButton, DownButton, LeftButton, RightButton
            this.UpButton.Location = new Point(50, 42);
            this.UpButton.Name = "UpButton";
            this.UpButton.Size = new Size(40, 23);
            this.UpButton.Text = "Up";
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
            this.DownButton.Location = new Point(50, 94);
            this.DownButton.Name = "DownButton";
            this.DownButton.Size = new Size(40, 23);
            this.DownButton.Text = "Down";
            this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
            this.LeftButton.Location = new Point(8, 68);
            this.LeftButton.Name = "LeftButton";
            this.LeftButton.Size = new Size(40, 23);
            this.LeftButton.Text = "Left";
            this.LeftButton.Click += new System.EventHandler(this.LeftButton_Click);
            this.RightButton.Location = new Point(92, 68);
            this.RightButton.Name = "RightButton";
            this.RightButton.Size = new Size(40, 23);
            this.RightButton.Text = "Right";
            this.RightButton.Click += new System.EventHandler(this.RightButton_Click);

            // Nudge
            this.ClientSize = new Size(142, 128);
            this.Controls.AddRange(new Control[] { this.DistanceUpDown, this.UnitsComboBox, this.UpButton, this.DownButton,
                this.LeftButton, this.RightButton });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "Nudge";
            this.Text = "Nudge";
            this.ResumeLayout(false);
        }
    }
}
