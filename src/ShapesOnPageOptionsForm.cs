using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    public class ShapesOnPageOptionsForm : System.Windows.Forms.Form
    {
        public static bool SOPItemCount;

        public ShapesOnPageOptionsForm()
        {
            InitializeComponent();
        }

        private void AllButton_Click(object sender, EventArgs e)
        {
            ItemCountCheckBox.Checked = true;
            MasterNameUCheckBox.Checked = true;
            MasterNameCheckBox.Checked = true;
            NameUCheckBox.Checked = true;
            NameCheckBox.Checked = true;
            IndexCheckBox.Checked = true;
            IDCheckBox.Checked = true;
            NameIDCheckBox.Checked = true;
            UniqueIDCheckBox.Checked = true;
            GroupStatusCheckBox.Checked = true;
            LayersCheckBox.Checked = true;
            LangIDCheckBox.Checked = true;
            ShapeTextCheckBox.Checked = true;
            LeadInTextCheckBox.Checked = true;
            
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "ItemCount", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "masterNameU", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "masterName", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "nameU", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "name", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "index", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "id", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "nameID", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "uniqueID", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "groupStatus", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "layers", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "langID", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "shapeText", true);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "leadInText", true);
        }

        private void NoneButton_Click(object sender, EventArgs e)
        {
            ItemCountCheckBox.Checked = false;
            MasterNameUCheckBox.Checked = false;
            MasterNameCheckBox.Checked = false;
            NameUCheckBox.Checked = false;
            NameCheckBox.Checked = false;
            IndexCheckBox.Checked = false;
            IDCheckBox.Checked = false;
            NameIDCheckBox.Checked = false;
            UniqueIDCheckBox.Checked = false;
            GroupStatusCheckBox.Checked = false;
            LayersCheckBox.Checked = false;
            LangIDCheckBox.Checked = false;
            ShapeTextCheckBox.Checked = false;
            LeadInTextCheckBox.Checked = false;

            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "ItemCount", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "masterNameU", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "masterName", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "nameU", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "name", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "index", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "id", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "nameID", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "uniqueID", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "groupStatus", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "layers", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "langID", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "shapeText", false);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "leadInText", false);
        }

        private void ShapesOnPageOptionsForm_Load(object sender, EventArgs e)
        {
            ItemCountCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "ItemCount", true);
            MasterNameUCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "masterNameU", true);
            MasterNameCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "masterName", true);
            NameUCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "nameU", true);
            NameCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "name", true);
            IndexCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "index", true);
            IDCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "id", true);
            NameIDCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "nameID", true);
            UniqueIDCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "uniqueID", true);
            GroupStatusCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "groupStatus", true);
            LayersCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "layers", true);
            LangIDCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "langID", true);
            ShapeTextCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "shapeText", true);
            LeadInTextCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool("ShapesOnPage", "leadInText", true);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "ItemCount", ItemCountCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "masterNameU", MasterNameUCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "masterName", MasterNameCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "nameU", NameUCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "name", NameCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "index", IndexCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "shapeText", ShapeTextCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "id", IDCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "nameID", NameIDCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "uniqueID", UniqueIDCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "groupStatus", GroupStatusCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "layers", LayersCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "langID", LangIDCheckBox.Checked);
            ELRITRA_Registry.SetELRITRARegistryBool("ShapesOnPage", "leadInText", LeadInTextCheckBox.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button AllButton;
        private System.Windows.Forms.Button NoneButton;
        private System.Windows.Forms.CheckBox ItemCountCheckBox;
        private System.Windows.Forms.CheckBox MasterNameUCheckBox;
        private System.Windows.Forms.CheckBox MasterNameCheckBox;
        private System.Windows.Forms.CheckBox NameUCheckBox;
        private System.Windows.Forms.CheckBox NameCheckBox;
        private System.Windows.Forms.CheckBox IndexCheckBox;
        private System.Windows.Forms.CheckBox ShapeTextCheckBox;
        private System.Windows.Forms.CheckBox IDCheckBox;
        private System.Windows.Forms.CheckBox NameIDCheckBox;
        private System.Windows.Forms.CheckBox UniqueIDCheckBox;
        private System.Windows.Forms.CheckBox GroupStatusCheckBox;
        private System.Windows.Forms.CheckBox LayersCheckBox;
        private System.Windows.Forms.CheckBox LangIDCheckBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton1;
        private System.Windows.Forms.CheckBox LeadInTextCheckBox;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.AllButton = new System.Windows.Forms.Button();
            this.NoneButton = new System.Windows.Forms.Button();
            this.ItemCountCheckBox = new System.Windows.Forms.CheckBox();
            this.MasterNameUCheckBox = new System.Windows.Forms.CheckBox();
            this.MasterNameCheckBox = new System.Windows.Forms.CheckBox();
            this.NameUCheckBox = new System.Windows.Forms.CheckBox();
            this.NameCheckBox = new System.Windows.Forms.CheckBox();
            this.IndexCheckBox = new System.Windows.Forms.CheckBox();
            this.ShapeTextCheckBox = new System.Windows.Forms.CheckBox();
            this.IDCheckBox = new System.Windows.Forms.CheckBox();
            this.NameIDCheckBox = new System.Windows.Forms.CheckBox();
            this.UniqueIDCheckBox = new System.Windows.Forms.CheckBox();
            this.GroupStatusCheckBox = new System.Windows.Forms.CheckBox();
            this.LayersCheckBox = new System.Windows.Forms.CheckBox();
            this.LangIDCheckBox = new System.Windows.Forms.CheckBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton1 = new System.Windows.Forms.Button();
            this.LeadInTextCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(91, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(202, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select the items to be added to the report";
            // 
            // AllButton
            // 
            this.AllButton.Location = new System.Drawing.Point(85, 45);
            this.AllButton.Name = "AllButton";
            this.AllButton.Size = new System.Drawing.Size(75, 23);
            this.AllButton.TabIndex = 1;
            this.AllButton.Text = "All";
            this.AllButton.UseVisualStyleBackColor = true;
            this.AllButton.Click += new System.EventHandler(this.AllButton_Click);
            // 
            // NoneButton
            // 
            this.NoneButton.Location = new System.Drawing.Point(240, 45);
            this.NoneButton.Name = "NoneButton";
            this.NoneButton.Size = new System.Drawing.Size(75, 23);
            this.NoneButton.TabIndex = 2;
            this.NoneButton.Text = "None";
            this.NoneButton.UseVisualStyleBackColor = true;
            this.NoneButton.Click += new System.EventHandler(this.NoneButton_Click);
            // 
            // ItemCountCheckBox
            // 
            this.ItemCountCheckBox.AutoSize = true;
            this.ItemCountCheckBox.Location = new System.Drawing.Point(58, 87);
            this.ItemCountCheckBox.Name = "ItemCountCheckBox";
            this.ItemCountCheckBox.Size = new System.Drawing.Size(76, 17);
            this.ItemCountCheckBox.TabIndex = 3;
            this.ItemCountCheckBox.Text = "Item count";
            this.ItemCountCheckBox.UseVisualStyleBackColor = true;
            // 
            // MasterNameUCheckBox
            // 
            this.MasterNameUCheckBox.AutoSize = true;
            this.MasterNameUCheckBox.Location = new System.Drawing.Point(58, 108);
            this.MasterNameUCheckBox.Name = "MasterNameUCheckBox";
            this.MasterNameUCheckBox.Size = new System.Drawing.Size(97, 17);
            this.MasterNameUCheckBox.TabIndex = 4;
            this.MasterNameUCheckBox.Text = "Master NameU";
            this.MasterNameUCheckBox.UseVisualStyleBackColor = true;
            // 
            // MasterNameCheckBox
            // 
            this.MasterNameCheckBox.AutoSize = true;
            this.MasterNameCheckBox.Location = new System.Drawing.Point(58, 131);
            this.MasterNameCheckBox.Name = "MasterNameCheckBox";
            this.MasterNameCheckBox.Size = new System.Drawing.Size(89, 17);
            this.MasterNameCheckBox.TabIndex = 5;
            this.MasterNameCheckBox.Text = "Master Name";
            this.MasterNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // NameUCheckBox
            // 
            this.NameUCheckBox.AutoSize = true;
            this.NameUCheckBox.Location = new System.Drawing.Point(58, 153);
            this.NameUCheckBox.Name = "NameUCheckBox";
            this.NameUCheckBox.Size = new System.Drawing.Size(62, 17);
            this.NameUCheckBox.TabIndex = 6;
            this.NameUCheckBox.Text = "NameU";
            this.NameUCheckBox.UseVisualStyleBackColor = true;
            // 
            // NameCheckBox
            // 
            this.NameCheckBox.AutoSize = true;
            this.NameCheckBox.Location = new System.Drawing.Point(58, 177);
            this.NameCheckBox.Name = "NameCheckBox";
            this.NameCheckBox.Size = new System.Drawing.Size(54, 17);
            this.NameCheckBox.TabIndex = 7;
            this.NameCheckBox.Text = "Name";
            this.NameCheckBox.UseVisualStyleBackColor = true;
            // 
            // IndexCheckBox
            // 
            this.IndexCheckBox.AutoSize = true;
            this.IndexCheckBox.Location = new System.Drawing.Point(58, 201);
            this.IndexCheckBox.Name = "IndexCheckBox";
            this.IndexCheckBox.Size = new System.Drawing.Size(52, 17);
            this.IndexCheckBox.TabIndex = 8;
            this.IndexCheckBox.Text = "Index";
            this.IndexCheckBox.UseVisualStyleBackColor = true;
            // 
            // ShapeTextCheckBox
            // 
            this.ShapeTextCheckBox.AutoSize = true;
            this.ShapeTextCheckBox.Location = new System.Drawing.Point(58, 225);
            this.ShapeTextCheckBox.Name = "ShapeTextCheckBox";
            this.ShapeTextCheckBox.Size = new System.Drawing.Size(81, 17);
            this.ShapeTextCheckBox.TabIndex = 9;
            this.ShapeTextCheckBox.Text = "Shape Text";
            this.ShapeTextCheckBox.UseVisualStyleBackColor = true;
            // 
            // IDCheckBox
            // 
            this.IDCheckBox.AutoSize = true;
            this.IDCheckBox.Location = new System.Drawing.Point(235, 87);
            this.IDCheckBox.Name = "IDCheckBox";
            this.IDCheckBox.Size = new System.Drawing.Size(37, 17);
            this.IDCheckBox.TabIndex = 10;
            this.IDCheckBox.Text = "ID";
            this.IDCheckBox.UseVisualStyleBackColor = true;
            // 
            // NameIDCheckBox
            // 
            this.NameIDCheckBox.AutoSize = true;
            this.NameIDCheckBox.Location = new System.Drawing.Point(235, 108);
            this.NameIDCheckBox.Name = "NameIDCheckBox";
            this.NameIDCheckBox.Size = new System.Drawing.Size(65, 17);
            this.NameIDCheckBox.TabIndex = 11;
            this.NameIDCheckBox.Text = "NameID";
            this.NameIDCheckBox.UseVisualStyleBackColor = true;
            // 
            // UniqueIDCheckBox
            // 
            this.UniqueIDCheckBox.AutoSize = true;
            this.UniqueIDCheckBox.Location = new System.Drawing.Point(235, 131);
            this.UniqueIDCheckBox.Name = "UniqueIDCheckBox";
            this.UniqueIDCheckBox.Size = new System.Drawing.Size(71, 17);
            this.UniqueIDCheckBox.TabIndex = 12;
            this.UniqueIDCheckBox.Text = "UniqueID";
            this.UniqueIDCheckBox.UseVisualStyleBackColor = true;
            // 
            // GroupStatusCheckBox
            // 
            this.GroupStatusCheckBox.AutoSize = true;
            this.GroupStatusCheckBox.Location = new System.Drawing.Point(235, 154);
            this.GroupStatusCheckBox.Name = "GroupStatusCheckBox";
            this.GroupStatusCheckBox.Size = new System.Drawing.Size(84, 17);
            this.GroupStatusCheckBox.TabIndex = 13;
            this.GroupStatusCheckBox.Text = "Shape Type";
            this.GroupStatusCheckBox.UseVisualStyleBackColor = true;
            // 
            // LayersCheckBox
            // 
            this.LayersCheckBox.AutoSize = true;
            this.LayersCheckBox.Location = new System.Drawing.Point(235, 177);
            this.LayersCheckBox.Name = "LayersCheckBox";
            this.LayersCheckBox.Size = new System.Drawing.Size(57, 17);
            this.LayersCheckBox.TabIndex = 14;
            this.LayersCheckBox.Text = "Layers";
            this.LayersCheckBox.UseVisualStyleBackColor = true;
            // 
            // LangIDCheckBox
            // 
            this.LangIDCheckBox.AutoSize = true;
            this.LangIDCheckBox.Location = new System.Drawing.Point(235, 201);
            this.LangIDCheckBox.Name = "LangIDCheckBox";
            this.LangIDCheckBox.Size = new System.Drawing.Size(61, 17);
            this.LangIDCheckBox.TabIndex = 15;
            this.LangIDCheckBox.Text = "LangID";
            this.LangIDCheckBox.UseVisualStyleBackColor = true;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(108, 283);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 17;
            this.OKButton.Text = "Ok";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButton1
            // 
            this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton1.Location = new System.Drawing.Point(218, 283);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size(75, 23);
            this.CancelButton1.TabIndex = 18;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;
            // 
            // LeadInTextCheckBox
            // 
            this.LeadInTextCheckBox.AutoSize = true;
            this.LeadInTextCheckBox.Location = new System.Drawing.Point(144, 251);
            this.LeadInTextCheckBox.Name = "LeadInTextCheckBox";
            this.LeadInTextCheckBox.Size = new System.Drawing.Size(114, 17);
            this.LeadInTextCheckBox.TabIndex = 19;
            this.LeadInTextCheckBox.Text = "Display lead-in text";
            this.LeadInTextCheckBox.UseVisualStyleBackColor = true;
            // 
            // ShapesOnPageOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 328);
            this.Controls.Add(this.LeadInTextCheckBox);
            this.Controls.Add(this.CancelButton1);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.LangIDCheckBox);
            this.Controls.Add(this.LayersCheckBox);
            this.Controls.Add(this.GroupStatusCheckBox);
            this.Controls.Add(this.UniqueIDCheckBox);
            this.Controls.Add(this.NameIDCheckBox);
            this.Controls.Add(this.IDCheckBox);
            this.Controls.Add(this.ShapeTextCheckBox);
            this.Controls.Add(this.IndexCheckBox);
            this.Controls.Add(this.NameCheckBox);
            this.Controls.Add(this.NameUCheckBox);
            this.Controls.Add(this.MasterNameCheckBox);
            this.Controls.Add(this.MasterNameUCheckBox);
            this.Controls.Add(this.ItemCountCheckBox);
            this.Controls.Add(this.NoneButton);
            this.Controls.Add(this.AllButton);
            this.Controls.Add(this.label1);
            this.Name = "ShapesOnPageOptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Shapes on page options";
            this.Load += new System.EventHandler(this.ShapesOnPageOptionsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
