using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// A Yes / No / Yes to all / No to all question box with a memory: once a "to all" button has
    /// been pressed, later calls on the same instance return that answer without showing the box.
    /// </summary>
    public class YesNoYesToAllNoToAll : Form
    {
        private Label MessageLabel;
        private Button YesButton;
        private Button NoButton;
        private Button YesToAllButton;
        private Button NoToAllButton;

        private YNY2AllN2AllResult result = YNY2AllN2AllResult.NoNotChosen;

        public YesNoYesToAllNoToAll()
        {
            InitializeComponent();
        }

        private void AnswerButton_Click(object sender, EventArgs e)
        {
            result = (YNY2AllN2AllResult)((Button)sender).Tag;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Asks the question, unless an earlier "to all" answer on this instance already decides
        /// it. Closing the box without a button counts as a plain No.
        /// </summary>
        public YNY2AllN2AllResult ShowMemoryDialog(string message, string caption)
        {
            if (result == YNY2AllN2AllResult.YesToAll || result == YNY2AllN2AllResult.NoToAll)
            {
                return result;
            }
            result = YNY2AllN2AllResult.NoNotChosen;
            MessageLabel.Text = message;
            Text = caption;
            ShowDialog();
            return result;
        }

        private void InitializeComponent()
        {
            this.MessageLabel = new Label();
            this.YesButton = new Button();
            this.NoButton = new Button();
            this.YesToAllButton = new Button();
            this.NoToAllButton = new Button();
            this.SuspendLayout();

            // MessageLabel
            this.MessageLabel.Location = new Point(12, 12);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new Size(376, 60);

            // YesButton, NoButton, YesToAllButton, NoToAllButton: the Tag holds each one's answer
            this.YesButton.Location = new Point(12, 80);
            this.YesButton.Name = "YesButton";
            this.YesButton.Size = new Size(88, 23);
            this.YesButton.Tag = YNY2AllN2AllResult.YesNotChosen;
            this.YesButton.Text = "Yes";
            this.YesButton.Click += new EventHandler(this.AnswerButton_Click);
            this.NoButton.Location = new Point(106, 80);
            this.NoButton.Name = "NoButton";
            this.NoButton.Size = new Size(88, 23);
            this.NoButton.Tag = YNY2AllN2AllResult.NoNotChosen;
            this.NoButton.Text = "No";
            this.NoButton.Click += new EventHandler(this.AnswerButton_Click);
            this.YesToAllButton.Location = new Point(200, 80);
            this.YesToAllButton.Name = "YesToAllButton";
            this.YesToAllButton.Size = new Size(88, 23);
            this.YesToAllButton.Tag = YNY2AllN2AllResult.YesToAll;
            this.YesToAllButton.Text = "Yes to all";
            this.YesToAllButton.Click += new EventHandler(this.AnswerButton_Click);
            this.NoToAllButton.Location = new Point(294, 80);
            this.NoToAllButton.Name = "NoToAllButton";
            this.NoToAllButton.Size = new Size(88, 23);
            this.NoToAllButton.Tag = YNY2AllN2AllResult.NoToAll;
            this.NoToAllButton.Text = "No to all";
            this.NoToAllButton.Click += new EventHandler(this.AnswerButton_Click);

            // YesNoYesToAllNoToAll
            this.AcceptButton = this.YesButton;
            this.ClientSize = new Size(400, 115);
            this.Controls.AddRange(new Control[] { this.YesButton, this.NoButton, this.YesToAllButton, this.NoToAllButton,
                this.MessageLabel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
