using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Edits the stencils opened when the add-in starts and the switch that turns this on, both
    /// kept under the "StencilsStartup" key. Nothing is stored until OK is pressed.
    /// </summary>
    public class ManageStartupStencilsForm : Form
    {
        private CheckBox ActiveCheckBox;
        private ListBox StencilsListBox;
        private Button AddButton;
        private Button RemoveButton;
        private Button OKButton;
        private Button CancelButton1;

        public ManageStartupStencilsForm()
        {
            InitializeComponent();
        }

        private void ManageStartupStencilsForm_Load(object sender, EventArgs e)
        {
            ActiveCheckBox.Checked = ELRITRA_Registry.GetELRITRARegistryBool(ELRITRA_Registry.StencilsStartup, ELRITRA_Registry.StencilStartupActive, false);
            foreach (string stencil in StencilCode.GetRegistryList(ELRITRA_Registry.StencilsStartup, ELRITRA_Registry.StencilStartupItem))
                StencilsListBox.Items.Add(stencil);
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog stencilFiles = new OpenFileDialog
            {
                Multiselect = true,
                Title = "Stencils to open at start",
                Filter = "Stencils (*.vss;*.vssx;*.vssm)|*.vss;*.vssx;*.vssm|All files (*.*)|*.*"
            };
            if (stencilFiles.ShowDialog() == DialogResult.OK)
            {
                foreach (string stencil in stencilFiles.FileNames)
                {
                    if (!StencilsListBox.Items.Contains(stencil))
                        StencilsListBox.Items.Add(stencil);
                }
            }
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            if (StencilsListBox.SelectedIndex >= 0)
                StencilsListBox.Items.RemoveAt(StencilsListBox.SelectedIndex);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            ELRITRA_Registry.SetELRITRARegistryBool(ELRITRA_Registry.StencilsStartup, ELRITRA_Registry.StencilStartupActive, ActiveCheckBox.Checked);
            List<string> stencils = new List<string>();
            foreach (object stencil in StencilsListBox.Items)
                stencils.Add(stencil.ToString());
            StencilCode.SetRegistryList(ELRITRA_Registry.StencilsStartup, ELRITRA_Registry.StencilStartupItem, stencils);
        }

        private void InitializeComponent()
        {
            this.ActiveCheckBox = new CheckBox();
            this.StencilsListBox = new ListBox();
            this.AddButton = new Button();
            this.RemoveButton = new Button();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // ActiveCheckBox
            this.ActiveCheckBox.AutoSize = true;
            this.ActiveCheckBox.Location = new Point(12, 12);
            this.ActiveCheckBox.Name = "ActiveCheckBox";
            this.ActiveCheckBox.Size = new Size(200, 17);
            this.ActiveCheckBox.TabIndex = 0;
            this.ActiveCheckBox.Text = "Open these stencils at start";

            // StencilsListBox
            this.StencilsListBox.HorizontalScrollbar = true;
            this.StencilsListBox.Location = new Point(12, 38);
            this.StencilsListBox.Name = "StencilsListBox";
            this.StencilsListBox.Size = new Size(460, 199);
            this.StencilsListBox.TabIndex = 1;

            // AddButton
            this.AddButton.Location = new Point(12, 246);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new Size(75, 23);
            this.AddButton.TabIndex = 2;
            this.AddButton.Text = "Add...";
            this.AddButton.Click += new EventHandler(this.AddButton_Click);

            // RemoveButton
            this.RemoveButton.Location = new Point(93, 246);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new Size(75, 23);
            this.RemoveButton.TabIndex = 3;
            this.RemoveButton.Text = "Remove";
            this.RemoveButton.Click += new EventHandler(this.RemoveButton_Click);

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(316, 246);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "Ok";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(397, 246);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 5;
            this.CancelButton1.Text = "Cancel";

            // ManageStartupStencilsForm
            this.ClientSize = new Size(484, 281);
            this.Controls.Add(this.ActiveCheckBox);
            this.Controls.Add(this.StencilsListBox);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageStartupStencilsForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Start-up stencils";
            this.Load += new EventHandler(this.ManageStartupStencilsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
