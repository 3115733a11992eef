namespace ELRITRA
{
    public partial class OrgChartSortForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.comboBoxProps1 = new System.Windows.Forms.ComboBox();
            this.labelSortBy = new System.Windows.Forms.Label();
            this.comboBoxProps2 = new System.Windows.Forms.ComboBox();
            this.checkBoxDescending = new System.Windows.Forms.CheckBox();
            this.checkBoxRecurse = new System.Windows.Forms.CheckBox();
            this.labelThenBy = new System.Windows.Forms.Label();
            this.checkBoxRelayout = new System.Windows.Forms.CheckBox();
            this.buttonPropType1 = new System.Windows.Forms.Button();
            this.buttonPropType2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(323, 181);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(243, 181);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // comboBoxProps1
            // 
            this.comboBoxProps1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxProps1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProps1.FormattingEnabled = true;
            this.comboBoxProps1.Location = new System.Drawing.Point(109, 22);
            this.comboBoxProps1.Name = "comboBoxProps1";
            this.comboBoxProps1.Size = new System.Drawing.Size(209, 21);
            this.comboBoxProps1.TabIndex = 4;
            this.comboBoxProps1.SelectedIndexChanged += new System.EventHandler(this.comboBoxProps1_SelectedIndexChanged);
            // 
            // labelSortBy
            // 
            this.labelSortBy.AutoSize = true;
            this.labelSortBy.Location = new System.Drawing.Point(13, 25);
            this.labelSortBy.Name = "labelSortBy";
            this.labelSortBy.Size = new System.Drawing.Size(44, 13);
            this.labelSortBy.TabIndex = 5;
            this.labelSortBy.Text = "Sort By:";
            // 
            // comboBoxProps2
            // 
            this.comboBoxProps2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxProps2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProps2.FormattingEnabled = true;
            this.comboBoxProps2.Location = new System.Drawing.Point(110, 53);
            this.comboBoxProps2.Name = "comboBoxProps2";
            this.comboBoxProps2.Size = new System.Drawing.Size(208, 21);
            this.comboBoxProps2.TabIndex = 6;
            this.comboBoxProps2.SelectedIndexChanged += new System.EventHandler(this.comboBoxProps2_SelectedIndexChanged);
            // 
            // checkBoxDescending
            // 
            this.checkBoxDescending.AutoSize = true;
            this.checkBoxDescending.Location = new System.Drawing.Point(16, 89);
            this.checkBoxDescending.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxDescending.Name = "checkBoxDescending";
            this.checkBoxDescending.Size = new System.Drawing.Size(141, 17);
            this.checkBoxDescending.TabIndex = 8;
            this.checkBoxDescending.Text = "Sort in descending order";
            this.checkBoxDescending.UseVisualStyleBackColor = true;
            // 
            // checkBoxRecurse
            // 
            this.checkBoxRecurse.AutoSize = true;
            this.checkBoxRecurse.Location = new System.Drawing.Point(16, 118);
            this.checkBoxRecurse.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxRecurse.Name = "checkBoxRecurse";
            this.checkBoxRecurse.Size = new System.Drawing.Size(226, 17);
            this.checkBoxRecurse.TabIndex = 9;
            this.checkBoxRecurse.Text = "Recurse (sort children, grand-children, etc)";
            this.checkBoxRecurse.UseVisualStyleBackColor = true;
            // 
            // labelThenBy
            // 
            this.labelThenBy.AutoSize = true;
            this.labelThenBy.Location = new System.Drawing.Point(13, 56);
            this.labelThenBy.Name = "labelThenBy";
            this.labelThenBy.Size = new System.Drawing.Size(50, 13);
            this.labelThenBy.TabIndex = 7;
            this.labelThenBy.Text = "Then By:";
            // 
            // checkBoxRelayout
            // 
            this.checkBoxRelayout.AutoSize = true;
            this.checkBoxRelayout.Location = new System.Drawing.Point(16, 150);
            this.checkBoxRelayout.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxRelayout.Name = "checkBoxRelayout";
            this.checkBoxRelayout.Size = new System.Drawing.Size(130, 17);
            this.checkBoxRelayout.TabIndex = 10;
            this.checkBoxRelayout.Text = "Run relayout after sort";
            this.checkBoxRelayout.UseVisualStyleBackColor = true;
            // 
            // buttonPropType1
            // 
            this.buttonPropType1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPropType1.Location = new System.Drawing.Point(331, 20);
            this.buttonPropType1.Name = "buttonPropType1";
            this.buttonPropType1.Size = new System.Drawing.Size(75, 23);
            this.buttonPropType1.TabIndex = 11;
            this.buttonPropType1.Text = "Type...";
            this.buttonPropType1.UseVisualStyleBackColor = true;
            this.buttonPropType1.Click += new System.EventHandler(this.buttonPropType1_Click);
            // 
            // buttonPropType2
            // 
            this.buttonPropType2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPropType2.Location = new System.Drawing.Point(331, 51);
            this.buttonPropType2.Name = "buttonPropType2";
            this.buttonPropType2.Size = new System.Drawing.Size(75, 23);
            this.buttonPropType2.TabIndex = 12;
            this.buttonPropType2.Text = "Type...";
            this.buttonPropType2.UseVisualStyleBackColor = true;
            this.buttonPropType2.Click += new System.EventHandler(this.buttonPropType2_Click);
            // 
            // OrgChartSortForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 217);
            this.Controls.Add(this.buttonPropType2);
            this.Controls.Add(this.buttonPropType1);
            this.Controls.Add(this.checkBoxRelayout);
            this.Controls.Add(this.checkBoxRecurse);
            this.Controls.Add(this.checkBoxDescending);
            this.Controls.Add(this.labelThenBy);
            this.Controls.Add(this.comboBoxProps2);
            this.Controls.Add(this.labelSortBy);
            this.Controls.Add(this.comboBoxProps1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "OrgChartSortForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sort OrgChart";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// With DialogResult Cancel, the form closes without saving settings or sorting.
        /// </summary>
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// With DialogResult OK, the form closes after buttonOk_Click runs the sort.
        /// </summary>
        private System.Windows.Forms.Button buttonOk;
        /// <summary>
        /// DropDownList prevents typed text, so SelectedIndex always points into props. Items are
        /// added in the constructor, not here.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxProps1;
        private System.Windows.Forms.Label labelSortBy;
        private System.Windows.Forms.ComboBox comboBoxProps2;
        private System.Windows.Forms.CheckBox checkBoxDescending;
        private System.Windows.Forms.CheckBox checkBoxRecurse;
        private System.Windows.Forms.Label labelThenBy;
        private System.Windows.Forms.CheckBox checkBoxRelayout;
        private System.Windows.Forms.Button buttonPropType1;
        private System.Windows.Forms.Button buttonPropType2;
    }
}
