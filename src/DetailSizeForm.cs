using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// The size limits for "Remove small details": a shape smaller than both is deleted. The units
    /// are Visio unit names such as "mm", chosen from a list.
    /// </summary>
    public class DetailSizeForm : Form
    {
        private static readonly object[] units = { "mm", "cm", "in", "pt" };

        private Label WidthLabel;
        private Label HeightLabel;
        private NumericUpDown WidthUpDown;
        private NumericUpDown HeightUpDown;
        private ComboBox WidthUnitsComboBox;
        private ComboBox HeightUnitsComboBox;
        private Button OKButton;
        private Button CancelButton1;

        public DetailSizeForm()
        {
            InitializeComponent();
        }

        public void SetWidth(string width)
        {
            WidthUpDown.Value = Convert.ToDecimal(width);
        }

        public void SetHeight(string height)
        {
            HeightUpDown.Value = Convert.ToDecimal(height);
        }

        public void SetWidthUnits(string widthUnits)
        {
            WidthUnitsComboBox.Text = widthUnits;
        }

        public void SetHeightUnits(string heightUnits)
        {
            HeightUnitsComboBox.Text = heightUnits;
        }

        public string GetWidth()
        {
            return WidthUpDown.Value.ToString();
        }

        public string GetHeight()
        {
            return HeightUpDown.Value.ToString();
        }

        public string GetWidthUnits()
        {
            return WidthUnitsComboBox.Text;
        }

        public string GetHeightUnits()
        {
            return HeightUnitsComboBox.Text;
        }

        private void InitializeComponent()
        {
            this.WidthLabel = new Label();
            this.HeightLabel = new Label();
            this.WidthUpDown = new NumericUpDown();
            this.HeightUpDown = new NumericUpDown();
            this.WidthUnitsComboBox = new ComboBox();
            this.HeightUnitsComboBox = new ComboBox();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // WidthLabel, HeightLabel
            this.WidthLabel.Location = new Point(12, 15);
            this.WidthLabel.Name = "WidthLabel";
            this.WidthLabel.Size = new Size(80, 20);
            this.WidthLabel.Text = "Width below";
            this.HeightLabel.Location = new Point(12, 45);
            this.HeightLabel.Name = "HeightLabel";
            this.HeightLabel.Size = new Size(80, 20);
            this.HeightLabel.Text = "Height below";

            // WidthUpDown, HeightUpDown
            this.WidthUpDown.DecimalPlaces = 2;
            this.WidthUpDown.Maximum = 100000;
            this.WidthUpDown.Location = new Point(95, 12);
            this.WidthUpDown.Name = "WidthUpDown";
            this.WidthUpDown.Size = new Size(80, 20);
            this.WidthUpDown.TabIndex = 0;
            this.HeightUpDown.DecimalPlaces = 2;
            this.HeightUpDown.Maximum = 100000;
            this.HeightUpDown.Location = new Point(95, 42);
            this.HeightUpDown.Name = "HeightUpDown";
            this.HeightUpDown.Size = new Size(80, 20);
            this.HeightUpDown.TabIndex = 2;

            // WidthUnitsComboBox, HeightUnitsComboBox
            this.WidthUnitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.WidthUnitsComboBox.Items.AddRange(units);
            this.WidthUnitsComboBox.Location = new Point(185, 12);
            this.WidthUnitsComboBox.Name = "WidthUnitsComboBox";
            this.WidthUnitsComboBox.Size = new Size(60, 21);
            this.WidthUnitsComboBox.TabIndex = 1;
            this.HeightUnitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.HeightUnitsComboBox.Items.AddRange(units);
            this.HeightUnitsComboBox.Location = new Point(185, 42);
            this.HeightUnitsComboBox.Name = "HeightUnitsComboBox";
            this.HeightUnitsComboBox.Size = new Size(60, 21);
            this.HeightUnitsComboBox.TabIndex = 3;

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(89, 80);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "Ok";

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(170, 80);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 5;
            this.CancelButton1.Text = "Cancel";

            // DetailSizeForm
            this.ClientSize = new Size(260, 115);
            this.Controls.AddRange(new Control[] { this.WidthLabel, this.HeightLabel, this.WidthUpDown, this.HeightUpDown,
                this.WidthUnitsComboBox, this.HeightUnitsComboBox, this.OKButton, this.CancelButton1 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DetailSizeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Remove small details";
            this.ResumeLayout(false);
        }
    }
}
