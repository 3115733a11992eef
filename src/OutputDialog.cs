/*
 * Shows report text in a resizable window and lets the user save that text as plain text or export
 * a hyperlink table to an .xlsx worksheet. Callers append output with OutputText or OutputTextnl,
 * choose which buttons are visible, and poll StopPressed during long work. The hyperlink table is
 * static, so every instance shares it: callers fill it with HyperlinksTableAdd, the Excel button
 * reads it, and HyperlinkdataClear empties it. The window's position and size are read from the
 * registry when it is built and written back on each move or resize.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using OfficeOpenXml;

namespace ELRITRA
{
    public partial class OutputDialog : Form
    {
        public OutputDialog()
        {
            InitializeComponent();
            StopPressed = false;

            // The defaults 100, 100, 600 and 450 apply when no value is stored. A stored value
            // that is not an integer makes Convert.ToInt32 throw out of the constructor.
            String SLeft = ELRITRA_Registry.GetELRITRARegistry("Misc", "OutputDialogLeft", "100");
            String STop = ELRITRA_Registry.GetELRITRARegistry("Misc", "OutputDialogTop", "100");
            String SWidth = ELRITRA_Registry.GetELRITRARegistry("Misc", "OutputDialogWidth", "600");
            String SHeight = ELRITRA_Registry.GetELRITRARegistry("Misc", "OutputDialogHeight", "450");
            // Only a non-empty left value switches StartPosition to Manual. Otherwise the
            // designer's CenterScreen setting still decides where the window opens, even if Top is
            // set.
            if (SLeft != "")
            {
                StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                Left = Convert.ToInt32(SLeft);
            }
            if (STop != "") Top = Convert.ToInt32(STop);
            if (SWidth != "") Width = Convert.ToInt32(SWidth);
            if (SHeight != "") Height = Convert.ToInt32(SHeight);
        }

        /// <summary>
        /// Set to false at construction and to true only by the Stop button. Nothing in this class
        /// resets it, so the caller polls it and decides what to do.
        /// </summary>
        public Boolean StopPressed;

        public void EnableExcelButton(Boolean setting)
        {
            OutputSaveAsExcelBtn.Visible = setting;
        }

        public void EnableOutputSaveTextButton(Boolean setting)
        {
            OutputSaveTextBtn.Visible = setting;
        }

        public void EnableStopButton(Boolean setting)
        {
            StopButton.Visible = setting;
        }

        /*--------------Excel hyperlink save as object data, functions, and struct
        */
        private struct HyperlinkdataStruct
        {
            public String DFrom;
            public String DFromText;
            public String DTo;
            public String LinkStatus;
        };

        /// <summary>
        /// Static, so its entries outlive any single dialog and stay until HyperlinkdataClear is
        /// called.
        /// </summary>
        private static List<HyperlinkdataStruct> hyperlinksTable = new List<HyperlinkdataStruct>();


        public static void HyperlinksTableAdd(String df, String dft, String dt, String ls)
        {
            HyperlinkdataStruct struc;
            struc.DFrom = df;
            struc.DFromText = dft;
            struc.DTo = dt;
            struc.LinkStatus = ls;

            hyperlinksTable.Add(struc);
        }

        /// <summary>
        /// The index is a short, so at most 32767 entries can be reached. An index outside the list
        /// makes the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public static void HyperlinksTableGet(short index, ref String df, ref String dft, ref String dt, ref String ls)
        {
            HyperlinkdataStruct str1;
            str1 = hyperlinksTable[index];
            df = str1.DFrom;
            dft = str1.DFromText;
            dt = str1.DTo;
            ls = str1.LinkStatus;
        }

        static private HyperlinkdataStruct HyperlinksTableFetch(int index)
        {
            return hyperlinksTable[index];
        }

        public static void HyperlinkdataClear()
        {
            hyperlinksTable.Clear();
        }


        /*
            Non-object functions
        */
        public void OutputText(String theText)
        {
            // The whole Text is reassigned on each call. Afterwards the caret is moved to the end
            // and scrolled into view, so the newest output stays visible.
            richTextBox.Text = richTextBox.Text + theText;
            richTextBox.SelectionStart = richTextBox.Text.Length;
            richTextBox.SelectionLength = 0;
            richTextBox.ScrollToCaret();
        }
        public void OutputTextnl(String theText)
        {
            // Works the same as OutputText, but ends the text with a newline.
            richTextBox.Text = richTextBox.Text + theText + "\n";
            richTextBox.SelectionStart = richTextBox.Text.Length;
            richTextBox.SelectionLength = 0;
            richTextBox.ScrollToCaret();
        }

        private void OutputCloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OutputSaveTextBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = "save.txt",// Default file name
                Filter = "Text file | *.txt", // Filter files by extension 
                FilterIndex = 1, // Select the extension named Text File 
                CheckFileExists = false, // Does not check if the file exists
                CheckPathExists = true,  // Checks if the path exists.
                DefaultExt = ".txt" // Set the default file name extension 
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // PlainText writes only the characters, without RTF formatting codes.
                richTextBox.SaveFile(saveFileDialog.FileName, RichTextBoxStreamType.PlainText);
            }
        }

        private void OutputSaveAsExcelBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = "hyperlinkData.xlsx",  // Default file name
                Filter = "Excel file | *.xlsx", // Filter files by extension 
                FilterIndex = 1, // Select the extension named Excel File 
                CheckFileExists = false, // Does not check if the file exists
                CheckPathExists = true,  // Checks if the path exists.
                DefaultExt = ".xlsx" // Set the defaul file name extension 
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    FileInfo theFile = new FileInfo(saveFileDialog.FileName);
                    // An existing file is removed so that ExcelPackage starts an empty workbook.
                    // Opening an existing workbook that already has a "Hyperlinks" sheet would
                    // make Worksheets.Add fail on the duplicate name.
                    if (theFile.Exists)
                    {
                        theFile.Delete();
                    }
                    using (var package = new ExcelPackage(theFile))
                    {
                        var ws = package.Workbook.Worksheets.Add("Hyperlinks");
                        HyperlinkdataStruct str1;
                        // EPPlus cells are 1-based, so entry 0 goes to row 1 and entry 5 to row 6,
                        // with its four fields in columns 1 to 4. An empty table saves a workbook
                        // with one empty sheet.
                        for (int i = 0; i < hyperlinksTable.Count; i++)
                        {
                            str1 = HyperlinksTableFetch(i);
                            ws.Cells[i + 1, 1].Value = str1.DFrom;
                            ws.Cells[i + 1, 2].Value = str1.DFromText;
                            ws.Cells[i + 1, 3].Value = str1.DTo;
                            ws.Cells[i + 1, 4].Value = str1.LinkStatus;
                            // The four columns are refit after every row is written. The argument
                            // 1 is the minimum column width.
                            ws.Column(1).AutoFit(1);
                            ws.Column(2).AutoFit(1);
                            ws.Column(3).AutoFit(1);
                            ws.Column(4).AutoFit(1);
                        }
                        package.Save();
                        System.Windows.Forms.MessageBox.Show("File saved to " + saveFileDialog.FileName);
                    }
                }
                catch
                {
                    // Any exception from deleting, writing or saving ends here. Only this generic
                    // message is shown, and the file may be missing or incomplete.
                    System.Windows.Forms.MessageBox.Show("Failed to save Excel file.");
                }
            }
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            StopPressed = true;
        }

        private void TextBox2_Enter(object sender, EventArgs e)
        {

        }

        private void OutputDialog_LocationChanged(object sender, EventArgs e)
        {
            int left = Left;
            int top = Top;
            // A negative coordinate is replaced by 100 before it is stored, for example a
            // minimized window that reports -32000. This keeps the next instance from opening
            // off-screen.
            if (left < 0) left = 100;
            if (top < 0) top = 100;
            ELRITRA_Registry.SetELRITRARegistry("Misc", "OutputDialogLeft", left.ToString());

            ELRITRA_Registry.SetELRITRARegistry("Misc", "OutputDialogTop", top.ToString());
        }

        private void OutputDialog_SizeChanged(object sender, EventArgs e)
        {
            int width = Width;
            int height = Height;
            // Stored sizes are kept at 300 or more, matching the form's MinimumSize.
            if (width < 300) width = 300;
            if (height < 300) height = 300;
            ELRITRA_Registry.SetELRITRARegistry("Misc", "OutputDialogWidth", width.ToString());

            ELRITRA_Registry.SetELRITRARegistry("Misc", "OutputDialogHeight", height.ToString());
        }
    }
}
