using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Compares the active page with another page: of the active document ("THIS") or of another
    /// open drawing ("CHOOSE").
    /// </summary>
    public static class PageCompare
    {
        public static void DoPageCompare(string thisOrChoose)
        {
            ComparePagesReport(thisOrChoose, "Compare Pages", true);
        }

        /// <summary>
        /// Lets the user choose the second page, compares it with the active page (page sheets
        /// and, when compareShapes is set, the shapes) and writes the report.
        /// </summary>
        public static void ComparePagesReport(string thisOrChoose, string title, bool compareShapes)
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No page to compare");
                return;
            }
            Page page1 = Globals.ThisAddIn.Application.ActivePage;

            // The list shows the other pages of the active document by name ("THIS"), or the
            // pages of the other open drawings as "document: page" ("CHOOSE").
            var pages = new Dictionary<string, Page>();
            for (int i = 1; i <= Globals.ThisAddIn.Application.Documents.Count; i++)
            {
                Document doc = Globals.ThisAddIn.Application.Documents[i];
                bool activeDoc = doc.FullName == Globals.ThisAddIn.Application.ActiveDocument.FullName;
                if (doc.Type != VisDocumentTypes.visTypeDrawing || activeDoc != (thisOrChoose == "THIS"))
                    continue;
                for (int p = 1; p <= doc.Pages.Count; p++)
                {
                    Page page = doc.Pages[p];
                    if (!activeDoc)
                        pages[doc.Name + ": " + page.Name] = page;
                    else if (page.Name != page1.Name)
                        pages[page.Name] = page;
                }
            }
            if (pages.Count == 0)
            {
                MessageBox.Show("There is no other page to compare with.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            var pageSelectForm = new NewDocSelectForm { Text = title };
            pageSelectForm.ResetMultiSelect();
            foreach (string item in pages.Keys)
                pageSelectForm.AddToListBox(item);
            pageSelectForm.SelectItem(0);
            pageSelectForm.EnableOK();
            pageSelectForm.SetOKcaption("Compare");
            pageSelectForm.EnableSave();
            pageSelectForm.SetWhatToDo("comparePages");
            if (pageSelectForm.ShowDialog() != DialogResult.OK)
                return;
            Page page2 = pages[pageSelectForm.GetSelectedItemString()];

            int errorCount = 0;
            int warningCount = 0;
            string outputText = "";
            OutputDialog outputDlg = CountShapesOnPage.OpenReport(title + " Report");
            outputDlg.OutputTextnl("Compare started");
            try
            {
                outputDlg.OutputTextnl("Page 1 = " + page1.Document.Name + ": " + page1.Name);
                outputDlg.OutputTextnl("Page 2 = " + page2.Document.Name + ": " + page2.Name);
                outputDlg.Refresh();
                if (compareShapes)
                    CompareTwoPages(ref outputText, page1, page2, ref errorCount, ref warningCount);
                else
                    PagePropertiesCompare.ComparePageProperties(ref outputText, page1.PageSheet, page2.PageSheet, ref errorCount);
            }
            finally
            {
                outputDlg.OutputTextnl(outputText);
                outputDlg.OutputTextnl("Compare finished");
                outputDlg.OutputTextnl(errorCount + (errorCount == 1 ? " difference" : " differences"));
                outputDlg.OutputTextnl(warningCount + (warningCount == 1 ? " warning" : " warnings"));
                outputDlg.EnableOutputSaveTextButton(true);
            }
        }

        /// <summary>
        /// Compares the page sheets and the shapes of two pages. Shapes are paired by Name; a
        /// shape on one page only is one difference, a NameU mismatch of a pair is a warning, and
        /// each pair goes through ShapeCompare with its position.
        /// </summary>
        public static void CompareTwoPages(ref string outputText, Page page1, Page page2, ref int errorCount, ref int warningCount)
        {
            PagePropertiesCompare.ComparePageProperties(ref outputText, page1.PageSheet, page2.PageSheet, ref errorCount);

            for (int i = 1; i <= page2.Shapes.Count; i++)
            {
                Shape s2 = page2.Shapes[i];
                Shape s1 = page1.Shapes.Cast<Shape>().FirstOrDefault(s => s.Name == s2.Name);
                if (s1 == null)
                {
                    GenericCompare.AddDifference(ref outputText, "(added) Page 2 has new shape '" + s2.Name + "' that is missing on page 1", ref errorCount);
                    continue;
                }
                string shapeText = "";
                if (s1.NameU != s2.NameU)
                {
                    shapeText += "Shape nameUs are different. Not a mistake?\n  " + s1.NameU + "\n  " + s2.NameU + "\n";
                    warningCount++;
                }
                ShapeCompare.CompareTwoShapes(ref shapeText, s1, s2, ref errorCount, true);
                if (shapeText != "")
                    outputText += "Shape '" + s1.Name + "':\n" + shapeText;
            }
            for (int i = 1; i <= page1.Shapes.Count; i++)
            {
                Shape s1 = page1.Shapes[i];
                if (!page2.Shapes.Cast<Shape>().Any(s => s.Name == s1.Name))
                    GenericCompare.AddDifference(ref outputText, "(deleted) Page 2 does not have shape '" + s1.Name + "' that exists on page 1", ref errorCount);
            }
        }
    }
}
