namespace ELRITRA
{
    partial class OutputDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button OutputCloseButton;
        private System.Windows.Forms.Button OutputSaveTextBtn;
        private System.Windows.Forms.Button OutputSaveAsExcelBtn;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.ProgressBar ProgressBar;
        private System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.Label label1;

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
            this.OutputCloseButton = new System.Windows.Forms.Button();
            this.OutputSaveTextBtn = new System.Windows.Forms.Button();
            this.OutputSaveAsExcelBtn = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // OutputCloseButton
            // 
            this.OutputCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OutputCloseButton.Location = new System.Drawing.Point(469, 50);
            this.OutputCloseButton.Name = "OutputCloseButton";
            this.OutputCloseButton.Size = new System.Drawing.Size(88, 23);
            this.OutputCloseButton.TabIndex = 0;
            this.OutputCloseButton.Text = "Close";
            this.OutputCloseButton.UseVisualStyleBackColor = true;
            this.OutputCloseButton.Click += new System.EventHandler(this.OutputCloseButton_Click);
            // 
            // OutputSaveTextBtn
            // 
            this.OutputSaveTextBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OutputSaveTextBtn.Location = new System.Drawing.Point(469, 89);
            this.OutputSaveTextBtn.Name = "OutputSaveTextBtn";
            this.OutputSaveTextBtn.Size = new System.Drawing.Size(88, 23);
            this.OutputSaveTextBtn.TabIndex = 1;
            this.OutputSaveTextBtn.Text = "Save Text";
            this.OutputSaveTextBtn.UseVisualStyleBackColor = true;
            this.OutputSaveTextBtn.Click += new System.EventHandler(this.OutputSaveTextBtn_Click);
            // 
            // OutputSaveAsExcelBtn
            // 
            this.OutputSaveAsExcelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OutputSaveAsExcelBtn.Location = new System.Drawing.Point(469, 133);
            this.OutputSaveAsExcelBtn.Name = "OutputSaveAsExcelBtn";
            this.OutputSaveAsExcelBtn.Size = new System.Drawing.Size(88, 23);
            this.OutputSaveAsExcelBtn.TabIndex = 2;
            this.OutputSaveAsExcelBtn.Text = "Save as Excel";
            this.OutputSaveAsExcelBtn.UseVisualStyleBackColor = true;
            this.OutputSaveAsExcelBtn.Click += new System.EventHandler(this.OutputSaveAsExcelBtn_Click);
            // 
            // StopButton
            // 
            this.StopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StopButton.Location = new System.Drawing.Point(469, 177);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(88, 23);
            this.StopButton.TabIndex = 3;
            this.StopButton.Text = "Stop";
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // ProgressBar
            // 
            this.ProgressBar.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ProgressBar.Location = new System.Drawing.Point(12, 381);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(421, 18);
            this.ProgressBar.TabIndex = 5;
            this.ProgressBar.Visible = false;
            // 
            // richTextBox
            // 
            this.richTextBox.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.richTextBox.Location = new System.Drawing.Point(12, 28);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.Size = new System.Drawing.Size(421, 323);
            this.richTextBox.TabIndex = 7;
            this.richTextBox.Text = "";
            this.richTextBox.WordWrap = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(350, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "To copy report text into the clipboard, select the text, and press Control-C";
            // 
            // OutputDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 411);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.OutputSaveAsExcelBtn);
            this.Controls.Add(this.OutputSaveTextBtn);
            this.Controls.Add(this.OutputCloseButton);
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "OutputDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OutputDialog";
            this.LocationChanged += new System.EventHandler(this.OutputDialog_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.OutputDialog_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
