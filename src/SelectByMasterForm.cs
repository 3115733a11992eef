/*
 * Fills a list with the distinct master names of the active page's shapes when the form is built.
 * On Select, it selects in the active window the page's shapes made from the chosen master. The
 * list is filled only once, so masters added to or removed from the page afterwards show only in a
 * newly made form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Modeless tool window: lists, by name, the masters used by the shapes of the active page and
    /// selects in the active window the shapes made from the chosen master.
    /// </summary>
    public class SelectByMasterForm : Form
    {
        private ListBox MastersListBox;
        private Button SelectButton;

        public SelectByMasterForm()
        {
            InitializeComponent();

            // Shapes with no master are skipped, and the Contains check keeps each name once
            // however many shapes share that master.
            foreach (Visio.Shape shp in Globals.ThisAddIn.Application.ActivePage.Shapes)
            {
                if (shp.Master != null && !MastersListBox.Items.Contains(shp.Master.Name))
                {
                    MastersListBox.Items.Add(shp.Master.Name);
                }
            }
            // The first name is preselected, so Select works without a click; an empty page leaves
            // nothing selected and Select then does nothing.
            if (MastersListBox.Items.Count > 0)
            {
                MastersListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Replaces the window's selection with every top-level shape whose master has the chosen
        /// name.
        /// </summary>
        private void SelectButton_Click(object sender, EventArgs e)
        {
            if (MastersListBox.SelectedItem == null)
            {
                return;
            }
            Visio.Window window = Globals.ThisAddIn.Application.ActiveWindow;
            // Cleared first, so the result holds only the matching shapes and not what was
            // selected before.
            window.DeselectAll();
            foreach (Visio.Shape shp in Globals.ThisAddIn.Application.ActivePage.Shapes)
            {
                if (shp.Master != null && shp.Master.Name == (string)MastersListBox.SelectedItem)
                {
                    window.Select(shp, (short)Visio.VisSelectArgs.visSelect);
                }
            }
        }

        private void InitializeComponent()
        {
            this.MastersListBox = new ListBox();
            this.SelectButton = new Button();
            this.SuspendLayout();

            // MastersListBox
            this.MastersListBox.Location = new Point(12, 12);
            this.MastersListBox.Name = "MastersListBox";
            this.MastersListBox.Size = new Size(220, 160);

            // SelectButton
            this.SelectButton.Location = new Point(80, 180);
            this.SelectButton.Name = "SelectButton";
            this.SelectButton.Size = new Size(75, 23);
            this.SelectButton.Text = "Select";
            this.SelectButton.Click += new EventHandler(this.SelectButton_Click);

            // SelectByMasterForm
            this.ClientSize = new Size(244, 215);
            this.Controls.AddRange(new Control[] { this.MastersListBox, this.SelectButton });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Text = "Select by master";
            this.ResumeLayout(false);
        }
    }
}
