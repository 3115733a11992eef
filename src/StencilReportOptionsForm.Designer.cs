using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    partial class StencilReportOptionsForm
    {
        private IContainer components = null;

        private Button OKButton;
        private Button CancelButton1;
        private Label label1;
        private Button AllButton;
        private Button NoneButton;
        private CheckBox NameCheckBox;
        private CheckBox NameUCheckBox;
        private CheckBox BaseIDCheckBox;
        private CheckBox PromptCheckBox;
        private CheckBox KeywordsCheckBox;
        private CheckBox CopyrightCheckBox;
        private CheckBox IconCheckBox;
        private CheckBox CountsCheckBox;
        private CheckBox StencilHeaderInfoCheckBox;
        private CheckBox IndexWithinCheckBox;
        private CheckBox ShowLeadinTextCheckBox;
        private CheckBox ShapeTypeCheckBox;
        private CheckBox NameNameUCheckBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.label1 = new Label();
            this.AllButton = new Button();
            this.NoneButton = new Button();
            this.NameCheckBox = new CheckBox();
            this.NameUCheckBox = new CheckBox();
            this.BaseIDCheckBox = new CheckBox();
            this.PromptCheckBox = new CheckBox();
            this.KeywordsCheckBox = new CheckBox();
            this.CopyrightCheckBox = new CheckBox();
            this.IconCheckBox = new CheckBox();
            this.CountsCheckBox = new CheckBox();
            this.StencilHeaderInfoCheckBox = new CheckBox();
            this.IndexWithinCheckBox = new CheckBox();
            this.ShowLeadinTextCheckBox = new CheckBox();
            this.ShapeTypeCheckBox = new CheckBox();
            this.NameNameUCheckBox = new CheckBox();
            this.SuspendLayout();

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(72, 304);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "Ok";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(199, 304);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 1;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;
            this.CancelButton1.Click += new EventHandler(this.CancelButton_Click);

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(72, 31);
            this.label1.Name = "label1";
            this.label1.Size = new Size(202, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select the items to be added to the report";

            // AllButton
            this.AllButton.Location = new Point(62, 56);
            this.AllButton.Name = "AllButton";
            this.AllButton.Size = new Size(75, 23);
            this.AllButton.TabIndex = 3;
            this.AllButton.Text = "All";
            this.AllButton.UseVisualStyleBackColor = true;
            this.AllButton.Click += new EventHandler(this.AllButton_Click);

            // NoneButton
            this.NoneButton.Location = new Point(196, 56);
            this.NoneButton.Name = "NoneButton";
            this.NoneButton.Size = new Size(75, 23);
            this.NoneButton.TabIndex = 4;
            this.NoneButton.Text = "None";
            this.NoneButton.UseVisualStyleBackColor = true;
            this.NoneButton.Click += new EventHandler(this.NoneButton_Click);

            // NameCheckBox
            this.NameCheckBox.AutoSize = true;
            this.NameCheckBox.Location = new Point(62, 127);
            this.NameCheckBox.Name = "NameCheckBox";
            this.NameCheckBox.Size = new Size(54, 17);
            this.NameCheckBox.TabIndex = 5;
            this.NameCheckBox.Text = "Name";
            this.NameCheckBox.UseVisualStyleBackColor = true;

            // NameUCheckBox
            this.NameUCheckBox.AutoSize = true;
            this.NameUCheckBox.Location = new Point(62, 150);
            this.NameUCheckBox.Name = "NameUCheckBox";
            this.NameUCheckBox.Size = new Size(62, 17);
            this.NameUCheckBox.TabIndex = 6;
            this.NameUCheckBox.Text = "NameU";
            this.NameUCheckBox.UseVisualStyleBackColor = true;

            // BaseIDCheckBox
            this.BaseIDCheckBox.AutoSize = true;
            this.BaseIDCheckBox.Location = new Point(62, 173);
            this.BaseIDCheckBox.Name = "BaseIDCheckBox";
            this.BaseIDCheckBox.Size = new Size(61, 17);
            this.BaseIDCheckBox.TabIndex = 7;
            this.BaseIDCheckBox.Text = "BaseID";
            this.BaseIDCheckBox.UseVisualStyleBackColor = true;

            // PromptCheckBox
            this.PromptCheckBox.AutoSize = true;
            this.PromptCheckBox.Location = new Point(62, 196);
            this.PromptCheckBox.Name = "PromptCheckBox";
            this.PromptCheckBox.Size = new Size(59, 17);
            this.PromptCheckBox.TabIndex = 8;
            this.PromptCheckBox.Text = "Prompt";
            this.PromptCheckBox.UseVisualStyleBackColor = true;

            // KeywordsCheckBox
            this.KeywordsCheckBox.AutoSize = true;
            this.KeywordsCheckBox.Location = new Point(196, 127);
            this.KeywordsCheckBox.Name = "KeywordsCheckBox";
            this.KeywordsCheckBox.Size = new Size(72, 17);
            this.KeywordsCheckBox.TabIndex = 9;
            this.KeywordsCheckBox.Text = "Keywords";
            this.KeywordsCheckBox.UseVisualStyleBackColor = true;

            // CopyrightCheckBox
            this.CopyrightCheckBox.AutoSize = true;
            this.CopyrightCheckBox.Location = new Point(196, 150);
            this.CopyrightCheckBox.Name = "CopyrightCheckBox";
            this.CopyrightCheckBox.Size = new Size(70, 17);
            this.CopyrightCheckBox.TabIndex = 10;
            this.CopyrightCheckBox.Text = "Copyright";
            this.CopyrightCheckBox.UseVisualStyleBackColor = true;

            // IconCheckBox
            this.IconCheckBox.AutoSize = true;
            this.IconCheckBox.Location = new Point(196, 173);
            this.IconCheckBox.Name = "IconCheckBox";
            this.IconCheckBox.Size = new Size(47, 17);
            this.IconCheckBox.TabIndex = 11;
            this.IconCheckBox.Text = "Icon";
            this.IconCheckBox.UseVisualStyleBackColor = true;

            // CountsCheckBox
            this.CountsCheckBox.AutoSize = true;
            this.CountsCheckBox.Location = new Point(95, 105);
            this.CountsCheckBox.Name = "CountsCheckBox";
            this.CountsCheckBox.Size = new Size(169, 17);
            this.CountsCheckBox.TabIndex = 12;
            this.CountsCheckBox.Text = "Stencil and shape total counts";
            this.CountsCheckBox.UseVisualStyleBackColor = true;

            // StencilHeaderInfoCheckBox
            this.StencilHeaderInfoCheckBox.AutoSize = true;
            this.StencilHeaderInfoCheckBox.Location = new Point(95, 86);
            this.StencilHeaderInfoCheckBox.Name = "StencilHeaderInfoCheckBox";
            this.StencilHeaderInfoCheckBox.Size = new Size(118, 17);
            this.StencilHeaderInfoCheckBox.TabIndex = 13;
            this.StencilHeaderInfoCheckBox.Text = "Stencil header data";
            this.StencilHeaderInfoCheckBox.UseVisualStyleBackColor = true;

            // IndexWithinCheckBox
            this.IndexWithinCheckBox.AutoSize = true;
            this.IndexWithinCheckBox.Location = new Point(196, 196);
            this.IndexWithinCheckBox.Name = "IndexWithinCheckBox";
            this.IndexWithinCheckBox.Size = new Size(115, 17);
            this.IndexWithinCheckBox.TabIndex = 14;
            this.IndexWithinCheckBox.Text = "Index within stencil";
            this.IndexWithinCheckBox.UseVisualStyleBackColor = true;

            // ShowLeadinTextCheckBox
            this.ShowLeadinTextCheckBox.AutoSize = true;
            this.ShowLeadinTextCheckBox.Location = new Point(95, 246);
            this.ShowLeadinTextCheckBox.Name = "ShowLeadinTextCheckBox";
            this.ShowLeadinTextCheckBox.Size = new Size(107, 17);
            this.ShowLeadinTextCheckBox.TabIndex = 15;
            this.ShowLeadinTextCheckBox.Text = "Show lead-in text";
            this.ShowLeadinTextCheckBox.UseVisualStyleBackColor = true;

            // ShapeTypeCheckBox
            this.ShapeTypeCheckBox.AutoSize = true;
            this.ShapeTypeCheckBox.Location = new Point(62, 218);
            this.ShapeTypeCheckBox.Name = "ShapeTypeCheckBox";
            this.ShapeTypeCheckBox.Size = new Size(80, 17);
            this.ShapeTypeCheckBox.TabIndex = 16;
            this.ShapeTypeCheckBox.Text = "Shape type";
            this.ShapeTypeCheckBox.UseVisualStyleBackColor = true;

            // NameNameUCheckBox
            this.NameNameUCheckBox.AutoSize = true;
            this.NameNameUCheckBox.Location = new Point(95, 269);
            this.NameNameUCheckBox.Name = "NameNameUCheckBox";
            this.NameNameUCheckBox.Size = new Size(129, 17);
            this.NameNameUCheckBox.TabIndex = 17;
            this.NameNameUCheckBox.Text = "Check Name/NameU";
            this.NameNameUCheckBox.UseVisualStyleBackColor = true;

            // StencilReportOptionsForm
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(340, 351);
            this.Controls.Add(this.NameNameUCheckBox);
            this.Controls.Add(this.ShapeTypeCheckBox);
            this.Controls.Add(this.ShowLeadinTextCheckBox);
            this.Controls.Add(this.IndexWithinCheckBox);
            this.Controls.Add(this.StencilHeaderInfoCheckBox);
            this.Controls.Add(this.CountsCheckBox);
            this.Controls.Add(this.IconCheckBox);
            this.Controls.Add(this.CopyrightCheckBox);
            this.Controls.Add(this.KeywordsCheckBox);
            this.Controls.Add(this.PromptCheckBox);
            this.Controls.Add(this.BaseIDCheckBox);
            this.Controls.Add(this.NameUCheckBox);
            this.Controls.Add(this.NameCheckBox);
            this.Controls.Add(this.NoneButton);
            this.Controls.Add(this.AllButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CancelButton1);
            this.Controls.Add(this.OKButton);
            this.Name = "StencilReportOptionsForm";
            this.Text = "Stencil Report Options";
            this.Load += new EventHandler(this.StencilReportOptionsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
