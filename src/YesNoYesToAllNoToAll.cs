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

        private YNY2AllN2AllResult result = YNY2AllN2AllResult.NoNotChosen;

        public YesNoYesToAllNoToAll()
        {
            MessageLabel = new Label { Name = "MessageLabel", Location = new Point(12, 12), Size = new Size(376, 60) };
            AcceptButton = AddButton("YesButton", "Yes", 12, YNY2AllN2AllResult.YesNotChosen);
            AddButton("NoButton", "No", 106, YNY2AllN2AllResult.NoNotChosen);
            AddButton("YesToAllButton", "Yes to all", 200, YNY2AllN2AllResult.YesToAll);
            AddButton("NoToAllButton", "No to all", 294, YNY2AllN2AllResult.NoToAll);
            Controls.Add(MessageLabel);
            ClientSize = new Size(400, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private Button AddButton(string name, string text, int left, YNY2AllN2AllResult answer)
        {
            Button b = new Button { Name = name, Text = text, Location = new Point(left, 80), Size = new Size(88, 23), Tag = answer };
            b.Click += new EventHandler(this.AnswerButton_Click);
            Controls.Add(b);
            return b;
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
    }
}
