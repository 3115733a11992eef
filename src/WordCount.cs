using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Counts the words in the text of every shape, sub-shapes included, of the active page or of
    /// each page of the active document.
    /// </summary>
    public class WordCount
    {
        public static void DoDocumentWordCount()
        {
            DoWordCountCommon(true);
        }

        public static void DoPageWordCount()
        {
            DoWordCountCommon(false);
        }

        private static void DoWordCountCommon(bool pageOrDoc)
        {
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            OutputDialog OD = new OutputDialog();
            OD.Text = pageOrDoc ? "Document word count" : "Page word count";
            OD.EnableExcelButton(false);
            OD.EnableStopButton(false);
            OD.EnableOutputSaveTextButton(false);
            OD.Show();
            OD.BringToFront();

            Document D = Globals.ThisAddIn.Application.ActiveDocument;
            int StartIndex = Globals.ThisAddIn.Application.ActivePage.Index;
            int EndIndex = StartIndex;
            if (pageOrDoc)
            {
                StartIndex = 1; EndIndex = D.Pages.Count;
            }

            int total = 0;
            for (int i = StartIndex; i <= EndIndex; i++)
            {
                Page P = D.Pages[i];
                int words = 0;
                for (int j = 1; j <= P.Shapes.Count; j++)
                {
                    words += CountWords(P.Shapes[j]);
                }
                OD.OutputTextnl("Page " + P.Name + ": " + words.ToString() + " words");
                total += words;
            }

            if (pageOrDoc)
                OD.OutputTextnl("Document word count = " + total.ToString());
            OD.OutputTextnl("Word count finished.");
            OD.EnableOutputSaveTextButton(true);
        }

        private static int CountWords(Shape S)
        {
            int words = S.Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length;
            for (int j = 1; j <= S.Shapes.Count; j++)
            {
                words += CountWords(S.Shapes[j]);
            }
            return words;
        }
    }
}
