/*
 * A fixed dialog with a multi-line text box whose OK and Cancel buttons end it with their
 * DialogResult; the caller reads the text through GetComment afterwards.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Asks for the comment text that ShapeCode.SetShapesComment gives the selected shapes.
    /// </summary>
    public class ShapeCommentForm : Form
    {
        private Label label1;
        private TextBox CommentTextBox;
        private Button OKButton;
        private Button CancelButton1;

        public ShapeCommentForm()
        {
            InitializeComponent();
        }

        public string GetComment()
        {
            return CommentTextBox.Text;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.CommentTextBox = new TextBox();
            this.OKButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "Comment for the selected shapes:";

            // CommentTextBox
            this.CommentTextBox.Location = new Point(12, 32);
            this.CommentTextBox.Multiline = true;
            this.CommentTextBox.Name = "CommentTextBox";
            this.CommentTextBox.Size = new Size(300, 60);
            this.CommentTextBox.TabIndex = 0;

            // OKButton
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(156, 104);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "Ok";

            // CancelButton1
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new Point(237, 104);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new Size(75, 23);
            this.CancelButton1.TabIndex = 2;
            this.CancelButton1.Text = "Cancel";

            // ShapeCommentForm
            this.ClientSize = new Size(324, 139);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CommentTextBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ShapeCommentForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set shapes comment";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
