/*
 * Lets the user pick one stencil name from a list filled by the caller and set a shape grid size
 * and three display flags. Load fills the controls from the StencilDisplay registry key, with
 * defaults 4, 4, true, true and false; OK writes them back, and Cancel writes nothing. The caller
 * adds names with AddStencilName before showing the form and reads GetSelectedStencil after it
 * closes, because the chosen stencil itself is never stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Chooses the stencil to display and the layout options, kept under the "StencilDisplay" key.
    /// The options are stored on OK; the caller reads them back from the registry.
    /// </summary>
    public class StencilDisplayForm : Form
    {
        private Label label1;
        private ComboBox StencilNamesComboBox;
        private Label label2;
        private NumericUpDown WideNumericUpDown;
        private Label label3;
        private NumericUpDown HighNumericUpDown;
        private CheckBox ShowHeaderCheckBox;
        private CheckBox ShowGridCheckBox;
        private CheckBox ExpandSmallCheckBox;
        private Button OKButton;
        private Button CancelButton1;

        public StencilDisplayForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Names are kept in the order added, with no sorting or duplicate check, since Sorted is
        /// left off.
        /// </summary>
        public void AddStencilName(string stencil)
        {
            StencilNamesComboBox.Items.Add(stencil);
            // A drop-down list: setting Text selects the item, so the last one added is selected.
            StencilNamesComboBox.Text = stencil;
        }

        /// <summary>
        /// Returns the selected item's text, or an empty string if no name was ever added.
        /// </summary>
        public string GetSelectedStencil()
        {
            return StencilNamesComboBox.Text;
        }

        private void StencilDisplayForm_Load(object sender, EventArgs e)
        {
            // Runs on Load, after InitializeComponent has set 4 in both boxes, so stored values
            // replace those defaults. The numbers are kept as strings and parsed with
            // Convert.ToDecimal.
            WideNumericUpDown.Value = Convert.ToDecimal(ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayWide, "4"));
            HighNumericUpDown.Value = Convert.ToDecimal(ELRITRA_Registry.GetELRITRARegistry(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayHigh, "4"));
            ShowHeaderCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayShowHeader, true);
            ShowGridCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayShowGrid, true);
            ExpandSmallCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayExpandSmall, false);
        }

        /// <summary>
        /// The button's DialogResult closes the form as OK once this handler returns, so the values
        /// are already saved when the caller sees OK.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // ToString("0") writes a whole number such as "4", which Load parses back unchanged.
            ELRITRA_Registry.SetELRITRARegistry(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayWide, WideNumericUpDown.Value.ToString("0"));
            ELRITRA_Registry.SetELRITRARegistry(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayHigh, HighNumericUpDown.Value.ToString("0"));
            ELRITRA_Registry.SetELRITRARegistryBool(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayShowHeader, ShowHeaderCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayShowGrid, ShowGridCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool(ELRITRA_Registry.StencilDisplay, ELRITRA_Registry.StencilDisplayExpandSmall, ExpandSmallCheckBox.Checked);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.StencilNamesComboBox = new ComboBox();
            this.label2 = new Label();
            this.WideNumericUpDown = new NumericUpDown();
            this.label3 = new Label();
            this.HighNumericUpDown = new NumericUpDown();
            this.ShowHeaderCheckBox = new CheckBox();
            this.ShowGridCheckBox = new CheckBox();
            this.ExpandSmallCheckBox = new CheckBox();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            ((System.ComponentModel.ISupportInitialize)this.WideNumericUpDown).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.HighNumericUpDown).BeginInit();
            this.SuspendLayout();

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Stencil to display";

            // StencilNamesComboBox
            this.StencilNamesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.StencilNamesComboBox.Location = new Point(110, 12);
            this.StencilNamesComboBox.Name = "StencilNamesComboBox";
            this.StencilNamesComboBox.Size = new Size(250, 21);
            this.StencilNamesComboBox.TabIndex = 0;

            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Text = "Shapes wide";

            // WideNumericUpDown
            this.WideNumericUpDown.Location = new Point(110, 46);
            this.WideNumericUpDown.Minimum = 1;
            this.WideNumericUpDown.Maximum = 20;
            this.WideNumericUpDown.Name = "WideNumericUpDown";
            this.WideNumericUpDown.Size = new Size(60, 20);
            this.WideNumericUpDown.TabIndex = 1;
            this.WideNumericUpDown.Value = 4;

            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 76);
            this.label3.Name = "label3";
            this.label3.Text = "Shapes high";

            // HighNumericUpDown
            this.HighNumericUpDown.Location = new Point(110, 74);
            this.HighNumericUpDown.Minimum = 1;
            this.HighNumericUpDown.Maximum = 20;
            this.HighNumericUpDown.Name = "HighNumericUpDown";
            this.HighNumericUpDown.Size = new Size(60, 20);
            this.HighNumericUpDown.TabIndex = 2;
            this.HighNumericUpDown.Value = 4;

            // ShowHeaderCheckBox
            this.ShowHeaderCheckBox.AutoSize = true;
            this.ShowHeaderCheckBox.Location = new Point(15, 106);
            this.ShowHeaderCheckBox.Name = "ShowHeaderCheckBox";
            this.ShowHeaderCheckBox.TabIndex = 3;
            this.ShowHeaderCheckBox.Text = "Show header";

            // ShowGridCheckBox
            this.ShowGridCheckBox.AutoSize = true;
            this.ShowGridCheckBox.Location = new Point(15, 130);
            this.ShowGridCheckBox.Name = "ShowGridCheckBox";
            this.ShowGridCheckBox.TabIndex = 4;
            this.ShowGridCheckBox.Text = "Show grid";

            // ExpandSmallCheckBox
            this.ExpandSmallCheckBox.AutoSize = true;
            this.ExpandSmallCheckBox.Location = new Point(15, 154);
            this.ExpandSmallCheckBox.Name = "ExpandSmallCheckBox";
            this.ExpandSmallCheckBox.TabIndex = 5;
            this.ExpandSmallCheckBox.Text = "Enlarge small shapes";

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(204, 186);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "Ok";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(285, 186);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 7;
            this.CancelButton1.Text = "Cancel";

            // StencilDisplayForm
            this.ClientSize = new Size(374, 221);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.StencilNamesComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.WideNumericUpDown);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.HighNumericUpDown);
            this.Controls.Add(this.ShowHeaderCheckBox);
            this.Controls.Add(this.ShowGridCheckBox);
            this.Controls.Add(this.ExpandSmallCheckBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StencilDisplayForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Stencil display";
            this.Load += new EventHandler(this.StencilDisplayForm_Load);
            ((System.ComponentModel.ISupportInitialize)this.WideNumericUpDown).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.HighNumericUpDown).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
