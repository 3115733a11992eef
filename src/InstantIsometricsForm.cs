using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// A modeless palette with one button for each isometric face. Each press hands the face to
    /// the caller's action, so the palette can be used again and again while it stays open.
    /// </summary>
    public class InstantIsometricsForm : Form
    {
        private Button TopButton;
        private Button LeftButton;
        private Button RightButton;
        private readonly Action<IsometricDirection> apply;

        public InstantIsometricsForm(Action<IsometricDirection> apply)
        {
            this.apply = apply;
            InitializeComponent();
        }

        private void TopButton_Click(object sender, EventArgs e)
        {
            apply(IsometricDirection.Top);
        }

        private void LeftButton_Click(object sender, EventArgs e)
        {
            apply(IsometricDirection.Left);
        }

        private void RightButton_Click(object sender, EventArgs e)
        {
            apply(IsometricDirection.Right);
        }

        private void InitializeComponent()
        {
            this.TopButton = new Button();
            this.LeftButton = new Button();
            this.RightButton = new Button();
            this.SuspendLayout();

            this.TopButton.Location = new Point(12, 12);
            this.TopButton.Name = "TopButton";
            this.TopButton.Size = new Size(60, 23);
            this.TopButton.Text = "Top";
            this.TopButton.Click += new EventHandler(this.TopButton_Click);
            this.LeftButton.Location = new Point(78, 12);
            this.LeftButton.Name = "LeftButton";
            this.LeftButton.Size = new Size(60, 23);
            this.LeftButton.Text = "Left";
            this.LeftButton.Click += new EventHandler(this.LeftButton_Click);
            this.RightButton.Location = new Point(144, 12);
            this.RightButton.Name = "RightButton";
            this.RightButton.Size = new Size(60, 23);
            this.RightButton.Text = "Right";
            this.RightButton.Click += new EventHandler(this.RightButton_Click);

            this.ClientSize = new Size(216, 47);
            this.Controls.AddRange(new Control[] { this.TopButton, this.LeftButton, this.RightButton });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "InstantIsometricsForm";
            this.Text = "Instant Isometrics";
            this.ResumeLayout(false);
        }
    }
}
