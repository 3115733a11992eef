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

        public InstantIsometricsForm(Action<IsometricDirection> apply)
        {
            this.TopButton = new Button();
            this.LeftButton = new Button();
            this.RightButton = new Button();
            this.SuspendLayout();

            this.TopButton.Location = new Point(12, 12);
            this.TopButton.Name = "TopButton";
            this.TopButton.Size = new Size(60, 23);
            this.TopButton.Text = "Top";
            this.TopButton.Click += (sender, e) => apply(IsometricDirection.Top);
            this.LeftButton.Location = new Point(78, 12);
            this.LeftButton.Name = "LeftButton";
            this.LeftButton.Size = new Size(60, 23);
            this.LeftButton.Text = "Left";
            this.LeftButton.Click += (sender, e) => apply(IsometricDirection.Left);
            this.RightButton.Location = new Point(144, 12);
            this.RightButton.Name = "RightButton";
            this.RightButton.Size = new Size(60, 23);
            this.RightButton.Text = "Right";
            this.RightButton.Click += (sender, e) => apply(IsometricDirection.Right);

            this.ClientSize = new Size(216, 47);
            this.Controls.AddRange(new Control[] { this.TopButton, this.LeftButton, this.RightButton });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "InstantIsometricsForm";
            this.Text = "Instant Isometrics";
            this.ResumeLayout(false);
        }
    }
}
