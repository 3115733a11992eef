/*
 * Shows a modal Windows Forms dialog that collects options for illustrating a stencil: the stencil
 * to use, a Visio version, a layout style, how many shapes wide, the icon source and whether the
 * page name keeps the stencil file extension. Callers fill the stencil list with AddStencilName or
 * InsertStencilName, preset options through the Set methods, show the dialog, then read the
 * choices back through the Get methods. The Ok and Cancel buttons carry DialogResult.OK and
 * DialogResult.Cancel, so a modal show returns whichever closed it. Radio buttons that share a
 * group box exclude each other, so checking one clears its siblings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    public class StencilIllustrationDialog : Form
    {
        private System.ComponentModel.IContainer components;

        private Label label1;
        private ComboBox StencilNamesComboBox;

        // VISIO VERSION
        private GroupBox VisioVersionGroupBox;
        private RadioButton Visio2010RadioButton;
        private RadioButton Visio2007RadioButton;
        private RadioButton Visio2003RadioButton;
        private RadioButton Visio2016RadioButton;
        private RadioButton Visio2013RadioButton;

        private GroupBox groupBox1;
        private RadioButton NamesUnderIconsRadioButton;
        private RadioButton IconsAndDetailsRadioButton;
        private RadioButton NamesOnlyRadioButton;
        private RadioButton IconsOnlyRadioButton;
        private RadioButton IconsAndNamesRadioButton;

        // SHAPES WIDE
        private Label label2;
        private NumericUpDown ShapesWideNumericUpDown;

        private Button button1;
        private Button CancelButton1;
        private RadioButton Visio2019RadioButton;
        private CheckBox UseFileExtensionCheckBox;
        private GroupBox IconSourceGroupBox;
        private RadioButton TheActualShapeRadioButton;
        private RadioButton MasterIconRadioButton;
        private Label label3;

        public StencilIllustrationDialog()
        {
            InitializeComponent();
        }

        public bool GetVisio2003()
        {
            return Visio2003RadioButton.Checked;
        }

        public bool GetVisio2007()
        {
            return Visio2007RadioButton.Checked;
        }

        public bool GetVisio2010()
        {
            return Visio2010RadioButton.Checked;
        }

        public bool GetVisio2013()
        {
            return Visio2013RadioButton.Checked;
        }

        public bool GetVisio2016()
        {
            return Visio2016RadioButton.Checked;
        }


        public bool GetVisio2019()
        {
            return Visio2019RadioButton.Checked;
        }


        /// <summary>
        /// Passing true clears whichever version was checked before; passing false to the checked
        /// button leaves no version checked, and then every GetVisio method returns false.
        /// </summary>
        public void SetVisio2003(bool checked1)
        {
            Visio2003RadioButton.Checked = checked1;
        }

        public void SetVisio2007(bool checked1)
        {
            Visio2007RadioButton.Checked = checked1;
        }

        public void SetVisio2010(bool checked1)
        {
            Visio2010RadioButton.Checked = checked1;
        }

        public void SetVisio2013(bool checked1)
        {
            Visio2013RadioButton.Checked = checked1;
        }

        public void SetVisio2016(bool checked1)
        {
            Visio2016RadioButton.Checked = checked1;
        }

        public void SetVisio2019(bool checked1)
        {
            Visio2019RadioButton.Checked = checked1;
        }

        /// <summary>
        /// The five style buttons share groupBox1, so at most one of these getters returns true;
        /// Icons and Names is checked when the form is built.
        /// </summary>
        public bool GetIconsAndNames()
        {
            return IconsAndNamesRadioButton.Checked;
        }

        public bool GetIconsOnly()
        {
            return IconsOnlyRadioButton.Checked;
        }

        public bool GetNamesOnly()
        {
            return NamesOnlyRadioButton.Checked;
        }

        public bool GetIconsAndDetails()
        {
            return IconsAndDetailsRadioButton.Checked;
        }

        public bool GetNamesUnderIcons()
        {
            return NamesUnderIconsRadioButton.Checked;
        }

        public void SetIconsAndNames(bool checked1)
        {
            IconsAndNamesRadioButton.Checked = checked1;
        }

        public void SetIconsOnly(bool checked1)
        {
            IconsOnlyRadioButton.Checked = checked1;
        }

        public void SetNamesOnly(bool checked1)
        {
            NamesOnlyRadioButton.Checked = checked1;
        }

        public void SetIconsAndDetails(bool checked1)
        {
            IconsAndDetailsRadioButton.Checked = checked1;
        }

        public void SetNamesUnderIcons(bool checked1)
        {
            NamesUnderIconsRadioButton.Checked = checked1;
        }

        /// <summary>
        /// The control shows whole numbers within its default range of 0 to 100, so the decimal
        /// fits in a short; a value of 2 returns 2.
        /// </summary>
        public int GetShapesWide()
        {
            return Convert.ToInt16(ShapesWideNumericUpDown.Value);
        }

        /// <summary>
        /// Setting NumericUpDown.Value outside Minimum to Maximum throws, and the catch falls back
        /// to 2, the same as the starting value; for example 150 or -1 both end up as 2.
        /// </summary>
        public void SetShapesWide(int value)
        {
            try
            {
                ShapesWideNumericUpDown.Value = Convert.ToDecimal(value);
            }
            catch
            {
                ShapesWideNumericUpDown.Value = 2;
            }
        }


        public bool GetUseMasterIcon()
        {
            return MasterIconRadioButton.Checked;
        }

        public bool GetUseActualShape()
        {
            return TheActualShapeRadioButton.Checked;
        }

        /// <summary>
        /// These take no argument because the two icon-source buttons share a group box: checking
        /// one unchecks the other, which covers both choices.
        /// </summary>
        public void SetUseMasterIcon()
        {
            MasterIconRadioButton.Checked = true;
        }

        public void SetUseActualShape()
        {
            TheActualShapeRadioButton.Checked = true;
        }


        public bool GetUseFileExtension()
        {
            return UseFileExtensionCheckBox.Checked;
        }


        public void SetUseFileExtension(bool checked1)
        {
            UseFileExtensionCheckBox.Checked = checked1;
        }


        /// <summary>
        /// The list is a DropDownList, so setting Text selects the matching item; adding names one
        /// after another leaves the last one selected.
        /// </summary>
        public void AddStencilName(string stencil)
        {
            StencilNamesComboBox.Items.Add(stencil);
            StencilNamesComboBox.Text = stencil;
        }

        /// <summary>
        /// Puts the name at the top of the list and selects it, ahead of any names added earlier.
        /// </summary>
        public void InsertStencilName(string stencil)
        {
            StencilNamesComboBox.Items.Insert(0, stencil);
            StencilNamesComboBox.Text = stencil;
        }

        public string GetSelectedStencil()
        {
            return StencilNamesComboBox.Text;
        }


        /// <summary>
        /// The components container is disposed only on an explicit Dispose call, not from the
        /// finalizer; the base call then disposes the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while controls are set up and resumed at the end, and the BeginInit
        /// and EndInit pair around the NumericUpDown delays its value checks until setup is done.
        /// The starting choices are Visio 2016, Icons and Names, 2 shapes wide, Master icon, with
        /// the extension box unchecked.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            StencilNamesComboBox = new ComboBox();
            VisioVersionGroupBox = new GroupBox();
            Visio2019RadioButton = new RadioButton();
            Visio2016RadioButton = new RadioButton();
            Visio2013RadioButton = new RadioButton();
            Visio2010RadioButton = new RadioButton();
            Visio2007RadioButton = new RadioButton();
            Visio2003RadioButton = new RadioButton();
            groupBox1 = new GroupBox();
            NamesUnderIconsRadioButton = new RadioButton();
            IconsAndDetailsRadioButton = new RadioButton();
            NamesOnlyRadioButton = new RadioButton();
            IconsOnlyRadioButton = new RadioButton();
            IconsAndNamesRadioButton = new RadioButton();
            label2 = new Label();
            ShapesWideNumericUpDown = new NumericUpDown();
            button1 = new Button();
            CancelButton1 = new Button();
            UseFileExtensionCheckBox = new CheckBox();
            IconSourceGroupBox = new GroupBox();
            MasterIconRadioButton = new RadioButton();
            TheActualShapeRadioButton = new RadioButton();
            label3 = new Label();
            VisioVersionGroupBox.SuspendLayout();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ShapesWideNumericUpDown).BeginInit();
            IconSourceGroupBox.SuspendLayout();
            SuspendLayout();
            //
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(17, 30);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(92, 13);
            label1.TabIndex = 0;
            label1.Text = "Stencil to illustrate";
            // 
            // StencilNamesComboBox
            // 
            StencilNamesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            StencilNamesComboBox.FormattingEnabled = true;
            StencilNamesComboBox.Location = new System.Drawing.Point(115, 27);
            StencilNamesComboBox.Name = "StencilNamesComboBox";
            StencilNamesComboBox.Size = new System.Drawing.Size(333, 21);
            StencilNamesComboBox.TabIndex = 1;
            // 
            // VisioVersionGroupBox
            // 
            VisioVersionGroupBox.Controls.Add(Visio2019RadioButton);
            VisioVersionGroupBox.Controls.Add(Visio2016RadioButton);
            VisioVersionGroupBox.Controls.Add(Visio2013RadioButton);
            VisioVersionGroupBox.Controls.Add(Visio2010RadioButton);
            VisioVersionGroupBox.Controls.Add(Visio2007RadioButton);
            VisioVersionGroupBox.Controls.Add(Visio2003RadioButton);
            VisioVersionGroupBox.Location = new System.Drawing.Point(63, 74);
            VisioVersionGroupBox.Name = "VisioVersionGroupBox";
            VisioVersionGroupBox.Size = new System.Drawing.Size(166, 166);
            VisioVersionGroupBox.TabIndex = 2;
            VisioVersionGroupBox.TabStop = false;
            VisioVersionGroupBox.Text = "Output as per Visio version";
            // 
            // Visio2019RadioButton
            // 
            Visio2019RadioButton.AutoSize = true;
            Visio2019RadioButton.Location = new System.Drawing.Point(19, 140);
            Visio2019RadioButton.Name = "Visio2019RadioButton";
            Visio2019RadioButton.Size = new System.Drawing.Size(74, 17);
            Visio2019RadioButton.TabIndex = 5;
            Visio2019RadioButton.Text = "Visio 2019";
            Visio2019RadioButton.UseVisualStyleBackColor = true;
            // 
            // Visio2016RadioButton
            // 
            Visio2016RadioButton.AutoSize = true;
            Visio2016RadioButton.Checked = true;
            Visio2016RadioButton.Location = new System.Drawing.Point(19, 116);
            Visio2016RadioButton.Name = "Visio2016RadioButton";
            Visio2016RadioButton.Size = new System.Drawing.Size(74, 17);
            Visio2016RadioButton.TabIndex = 4;
            Visio2016RadioButton.TabStop = true;
            Visio2016RadioButton.Text = "Visio 2016";
            Visio2016RadioButton.UseVisualStyleBackColor = true;
            // 
            // Visio2013RadioButton
            // 
            Visio2013RadioButton.AutoSize = true;
            Visio2013RadioButton.Location = new System.Drawing.Point(19, 92);
            Visio2013RadioButton.Name = "Visio2013RadioButton";
            Visio2013RadioButton.Size = new System.Drawing.Size(74, 17);
            Visio2013RadioButton.TabIndex = 3;
            Visio2013RadioButton.Text = "Visio 2013";
            Visio2013RadioButton.UseVisualStyleBackColor = true;
            // 
            // Visio2010RadioButton
            // 
            Visio2010RadioButton.AutoSize = true;
            Visio2010RadioButton.Location = new System.Drawing.Point(19, 68);
            Visio2010RadioButton.Name = "Visio2010RadioButton";
            Visio2010RadioButton.Size = new System.Drawing.Size(74, 17);
            Visio2010RadioButton.TabIndex = 2;
            Visio2010RadioButton.Text = "Visio 2010";
            Visio2010RadioButton.UseVisualStyleBackColor = true;
            // 
            // Visio2007RadioButton
            // 
            Visio2007RadioButton.AutoSize = true;
            Visio2007RadioButton.Location = new System.Drawing.Point(19, 45);
            Visio2007RadioButton.Name = "Visio2007RadioButton";
            Visio2007RadioButton.Size = new System.Drawing.Size(74, 17);
            Visio2007RadioButton.TabIndex = 1;
            Visio2007RadioButton.Text = "Visio 2007";
            Visio2007RadioButton.UseVisualStyleBackColor = true;
            // 
            // Visio2003RadioButton
            // 
            Visio2003RadioButton.AutoSize = true;
            Visio2003RadioButton.Location = new System.Drawing.Point(19, 22);
            Visio2003RadioButton.Name = "Visio2003RadioButton";
            Visio2003RadioButton.Size = new System.Drawing.Size(74, 17);
            Visio2003RadioButton.TabIndex = 0;
            Visio2003RadioButton.Text = "Visio 2003";
            Visio2003RadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(NamesUnderIconsRadioButton);
            groupBox1.Controls.Add(IconsAndDetailsRadioButton);
            groupBox1.Controls.Add(NamesOnlyRadioButton);
            groupBox1.Controls.Add(IconsOnlyRadioButton);
            groupBox1.Controls.Add(IconsAndNamesRadioButton);
            groupBox1.Location = new System.Drawing.Point(264, 74);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(184, 142);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;
            groupBox1.Text = "Style";
            // 
            // NamesUnderIconsRadioButton
            // 
            NamesUnderIconsRadioButton.AutoSize = true;
            NamesUnderIconsRadioButton.Location = new System.Drawing.Point(25, 116);
            NamesUnderIconsRadioButton.Name = "NamesUnderIconsRadioButton";
            NamesUnderIconsRadioButton.Size = new System.Drawing.Size(117, 17);
            NamesUnderIconsRadioButton.TabIndex = 4;
            NamesUnderIconsRadioButton.Text = "Names under Icons";
            NamesUnderIconsRadioButton.UseVisualStyleBackColor = true;
            // 
            // IconsAndDetailsRadioButton
            // 
            IconsAndDetailsRadioButton.AutoSize = true;
            IconsAndDetailsRadioButton.Location = new System.Drawing.Point(25, 92);
            IconsAndDetailsRadioButton.Name = "IconsAndDetailsRadioButton";
            IconsAndDetailsRadioButton.Size = new System.Drawing.Size(107, 17);
            IconsAndDetailsRadioButton.TabIndex = 3;
            IconsAndDetailsRadioButton.Text = "Icons and Details";
            IconsAndDetailsRadioButton.UseVisualStyleBackColor = true;
            // 
            // NamesOnlyRadioButton
            // 
            NamesOnlyRadioButton.AutoSize = true;
            NamesOnlyRadioButton.Location = new System.Drawing.Point(25, 68);
            NamesOnlyRadioButton.Name = "NamesOnlyRadioButton";
            NamesOnlyRadioButton.Size = new System.Drawing.Size(80, 17);
            NamesOnlyRadioButton.TabIndex = 2;
            NamesOnlyRadioButton.Text = "Names only";
            NamesOnlyRadioButton.UseVisualStyleBackColor = true;
            // 
            // IconsOnlyRadioButton
            // 
            IconsOnlyRadioButton.AutoSize = true;
            IconsOnlyRadioButton.Location = new System.Drawing.Point(25, 45);
            IconsOnlyRadioButton.Name = "IconsOnlyRadioButton";
            IconsOnlyRadioButton.Size = new System.Drawing.Size(73, 17);
            IconsOnlyRadioButton.TabIndex = 1;
            IconsOnlyRadioButton.Text = "Icons only";
            IconsOnlyRadioButton.UseVisualStyleBackColor = true;
            // 
            // IconsAndNamesRadioButton
            // 
            IconsAndNamesRadioButton.AutoSize = true;
            IconsAndNamesRadioButton.Checked = true;
            IconsAndNamesRadioButton.Location = new System.Drawing.Point(25, 22);
            IconsAndNamesRadioButton.Name = "IconsAndNamesRadioButton";
            IconsAndNamesRadioButton.Size = new System.Drawing.Size(108, 17);
            IconsAndNamesRadioButton.TabIndex = 0;
            IconsAndNamesRadioButton.TabStop = true;
            IconsAndNamesRadioButton.Text = "Icons and Names";
            IconsAndNamesRadioButton.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(32, 261);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(68, 13);
            label2.TabIndex = 4;
            label2.Text = "Shapes wide";
            // 
            // ShapesWideNumericUpDown
            // 
            ShapesWideNumericUpDown.Location = new System.Drawing.Point(105, 259);
            ShapesWideNumericUpDown.Name = "ShapesWideNumericUpDown";
            ShapesWideNumericUpDown.Size = new System.Drawing.Size(65, 20);
            ShapesWideNumericUpDown.TabIndex = 5;
            ShapesWideNumericUpDown.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // button1
            // 
            button1.DialogResult = DialogResult.OK;
            button1.Location = new System.Drawing.Point(129, 374);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 23);
            button1.TabIndex = 6;
            button1.Text = "Ok";
            button1.UseVisualStyleBackColor = true;
            // 
            // CancelButton1
            // 
            CancelButton1.DialogResult = DialogResult.Cancel;
            CancelButton1.Location = new System.Drawing.Point(277, 374);
            CancelButton1.Name = "CancelButton1";
            CancelButton1.Size = new System.Drawing.Size(75, 23);
            CancelButton1.TabIndex = 7;
            CancelButton1.Text = "Cancel";
            CancelButton1.UseVisualStyleBackColor = true;
            // 
            // UseFileExtensionCheckBox
            // 
            UseFileExtensionCheckBox.AutoSize = true;
            UseFileExtensionCheckBox.Location = new System.Drawing.Point(29, 294);
            UseFileExtensionCheckBox.Name = "UseFileExtensionCheckBox";
            UseFileExtensionCheckBox.Size = new System.Drawing.Size(209, 17);
            UseFileExtensionCheckBox.TabIndex = 8;
            UseFileExtensionCheckBox.Text = "Use stencil file extension in page name";
            UseFileExtensionCheckBox.UseVisualStyleBackColor = true;
            // 
            // IconSourceGroupBox
            // 
            IconSourceGroupBox.Controls.Add(label3);
            IconSourceGroupBox.Controls.Add(TheActualShapeRadioButton);
            IconSourceGroupBox.Controls.Add(MasterIconRadioButton);
            IconSourceGroupBox.Location = new System.Drawing.Point(264, 228);
            IconSourceGroupBox.Name = "IconSourceGroupBox";
            IconSourceGroupBox.Size = new System.Drawing.Size(184, 133);
            IconSourceGroupBox.TabIndex = 9;
            IconSourceGroupBox.TabStop = false;
            IconSourceGroupBox.Text = "Icon source";
            // 
            // MasterIconRadioButton
            // 
            MasterIconRadioButton.AutoSize = true;
            MasterIconRadioButton.Checked = true;
            MasterIconRadioButton.Location = new System.Drawing.Point(26, 24);
            MasterIconRadioButton.Name = "MasterIconRadioButton";
            MasterIconRadioButton.Size = new System.Drawing.Size(80, 17);
            MasterIconRadioButton.TabIndex = 0;
            MasterIconRadioButton.TabStop = true;
            MasterIconRadioButton.Text = "Master icon";
            MasterIconRadioButton.UseVisualStyleBackColor = true;
            // 
            // TheActualShapeRadioButton
            // 
            TheActualShapeRadioButton.AutoSize = true;
            TheActualShapeRadioButton.Location = new System.Drawing.Point(26, 48);
            TheActualShapeRadioButton.Name = "TheActualShapeRadioButton";
            TheActualShapeRadioButton.Size = new System.Drawing.Size(108, 17);
            TheActualShapeRadioButton.TabIndex = 1;
            TheActualShapeRadioButton.TabStop = true;
            TheActualShapeRadioButton.Text = "The actual shape";
            TheActualShapeRadioButton.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(41, 65);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(137, 54);
            label3.TabIndex = 2;
            label3.Text = "Please be aware that this option can be very slow with complicated shapes.";
            // 
            // StencilIllustrationDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(477, 450);
            Controls.Add(IconSourceGroupBox);
            Controls.Add(UseFileExtensionCheckBox);
            Controls.Add(CancelButton1);
            Controls.Add(button1);
            Controls.Add(ShapesWideNumericUpDown);
            Controls.Add(label2);
            Controls.Add(groupBox1);
            Controls.Add(VisioVersionGroupBox);
            Controls.Add(StencilNamesComboBox);
            Controls.Add(label1);
            Name = "StencilIllustrationDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Stencil Illustration";
            VisioVersionGroupBox.ResumeLayout(false);
            VisioVersionGroupBox.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ShapesWideNumericUpDown).EndInit();
            IconSourceGroupBox.ResumeLayout(false);
            IconSourceGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
