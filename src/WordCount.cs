/*
 * Counts the words in every shape's text, sub-shapes included, for each page that
 * CountShapesOnPage.JobPages returns for the chosen mode. A line per page goes to the report
 * dialog opened first, then a total in document mode, and finally the dialog's save button is
 * enabled.
 */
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

            OutputDialog OD = CountShapesOnPage.OpenReport(pageOrDoc ? "Document word count" : "Page word count");

            int total = 0;
            foreach (Page P in CountShapesOnPage.JobPages(pageOrDoc))
            {
                int words = 0;
                // Visio shape collections are 1-based, so j runs from 1 to Count inclusive.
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
            // A null separator splits on any whitespace, and RemoveEmptyEntries drops the empty
            // pieces between runs of it, so " a  b\n" counts 2 and empty text counts 0.
            int words = S.Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length;
            for (int j = 1; j <= S.Shapes.Count; j++)
            {
                words += CountWords(S.Shapes[j]);
            }
            return words;
        }
    }
}
