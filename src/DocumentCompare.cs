/*
 * Compares two open Visio drawings and writes a difference report to an output dialog.
 * DoDocumentCompare takes the active drawing and a second drawing picked in a list form. It
 * compares document-sheet cells and the User, Shape Data, Hyperlink and Scratch sections through
 * CompareDocumentProperties and CompareDocPageSection, then pairs pages by name and hands each
 * pair to PageCompare. Difference text builds up in one string passed by ref, next to error and
 * warning counters also passed by ref, and the caller flushes that string into the dialog after
 * each stage and clears it. Failures reading single cells are swallowed and read as empty text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using OfficeOpenXml;

using IVisApp = Microsoft.Office.Interop.Visio.Application;
using IVisShape = Microsoft.Office.Interop.Visio.Shape;

namespace ELRITRA
{
    /// <summary>
    /// Holds only static methods and no fields, so all state moves through the ref parameters of
    /// each call.
    /// </summary>
    class DocumentCompare
    {
        /// <summary>
        /// Compares one section of two sheets in three steps: whether it exists, how many rows it
        /// has, then each row's names and formulas. Either of the first two differences ends the
        /// method, so a row count mismatch hides every cell difference in that section. Rows are
        /// read at offsetRow + r, and cells run from startCell to endCell inclusive. For example,
        /// with offsetRow 0, cells 0 to 2 and 2 rows, six formulas per sheet are compared.
        /// </summary>
        public static void CompareDocPageSection(ref string outputText, IVisShape p1, IVisShape p2, int section,
            int startCell, int endCell, int offsetRow, string sectionDifferentText,
            string rowCountDifferentText, string cellsDifferentText, ref int errorCount)
        {
            // When only one sheet has the section, one difference is recorded and nothing inside
            // it is read.
            if (p1.get_SectionExists((short)section, 0) != p2.get_SectionExists((short)section, 0))
            {
                GenericCompare.AddDifference(ref outputText, sectionDifferentText, ref errorCount);
                return;
            }
            // Rows cannot be paired by position when the counts differ, so only the two counts are
            // reported (say "3" and "4") and the method returns.
            if (p1.get_RowCount((short)section) != p2.get_RowCount((short)section))
            {
                GenericCompare.AddDifference(ref outputText, rowCountDifferentText,
                                            p1.get_RowCount((short)section).ToString(), p2.get_RowCount((short)section).ToString(), ref errorCount);
                return;
            }
            for (int r = 0; r < (p1.get_RowCount((short)section)); r++)
            {
                // Each name read has its own try, so a failure on one sheet leaves "" there and is
                // still compared with the other sheet. If both reads fail, "" equals "" and
                // nothing is recorded.
                try
                {
                    string rowNameU1 = "";
                    try
                    {
                        rowNameU1 = p1.get_CellsSRC((short)section, (short)(offsetRow + r), 0).RowNameU;
                    }
                    catch { }

                    string rowNameU2 = "";
                    try
                    {
                        rowNameU2 = p2.get_CellsSRC((short)section, (short)(offsetRow + r), 0).RowNameU;
                    }
                    catch { }

                    if (rowNameU1 != rowNameU2)
                    {
                        GenericCompare.AddDifference(ref outputText, "RowNameU for " + cellsDifferentText, rowNameU1, rowNameU2, ref errorCount);
                    }
                }
                catch { }

                // Same check for the local RowName. The "RowName for " prefix keeps its message
                // apart from the RowNameU one.
                try
                {
                    string rowName1 = "";
                    try
                    {
                        rowName1 = p1.get_CellsSRC((short)section, (short)(offsetRow + r), 0).RowName;
                    }
                    catch { }

                    string rowName2 = "";
                    try
                    {
                        rowName2 = p2.get_CellsSRC((short)section, (short)(offsetRow + r), 0).RowName;
                    }
                    catch { }

                    if (rowName1 != rowName2)
                    {
                        GenericCompare.AddDifference(ref outputText, "RowName for " + cellsDifferentText, rowName1, rowName2, ref errorCount);
                    }
                }
                catch { }

                // Formulas are compared as exact text, so two formulas that give the same value
                // but are written differently count as a difference. Each differing cell adds its
                // own entry, all with the same message.
                for (int c = startCell; c <= endCell; c++)
                {
                    string formula1 = "";
                    try
                    {
                        formula1 = p1.get_CellsSRC((short)section, (short)(offsetRow + r), (short)c).Formula;
                    }
                    catch { }

                    string formula2 = "";
                    try
                    {
                        formula2 = p2.get_CellsSRC((short)section, (short)(offsetRow + r), (short)c).Formula;
                    }
                    catch { }

                    if (formula1 != formula2)
                    {
                        GenericCompare.AddDifference(ref outputText, cellsDifferentText, formula1, formula2, ref errorCount);
                    }
                }
            }
        }

        // The cell count of row 0 in the first sheet whose section has a row, or 0 when neither
        // has one, so a section on one side only is still compared.
        internal static short RowCellCount(IVisShape p1, IVisShape p2, short section)
        {
            // p1 is checked before p2, so when both sections have rows, the first sheet's row 0
            // sets the count.
            foreach (IVisShape p in new[] { p1, p2 })
            {
                if (p.get_RowCount(section) > 0)
                    return p.get_RowsCellCount(section, 0);
            }
            return 0;
        }

        /// <summary>
        /// Compares a fixed list of named document-sheet cells, then four sections. Each section
        /// call has its own try. An exception there drops the rest of that section only, and its
        /// note goes into outputText without raising errorCount.
        /// </summary>
        public static void CompareDocumentProperties(ref string outputText, IVisShape p1, IVisShape p2, ref int errorCount)
        {
            GenericCompare.CompareCells(ref outputText, p1, p2, "PreviewQuality", "Document Preview Quality cells are different", ref errorCount);
            GenericCompare.CompareCells(ref outputText, p1, p2, "PreviewScope", "Document Preview Scope cells different", ref errorCount);
            GenericCompare.CompareCells(ref outputText, p1, p2, "OutputFormat", "Document Output Format cells are different", ref errorCount);
            GenericCompare.CompareCells(ref outputText, p1, p2, "LockPreview", "Document Lock Preview cells are different", ref errorCount);
            GenericCompare.CompareCells(ref outputText, p1, p2, "AddMarkup", "Document Add Markup cells are different", ref errorCount);
            GenericCompare.CompareCells(ref outputText, p1, p2, "ViewMarkup", "Document View Markup cells are different", ref errorCount);
            GenericCompare.CompareCells(ref outputText, p1, p2, "DocLangID", "Document Language ID cells are different", ref errorCount);
            // These three cells are compared only when the VisioVersion value read from the
            // registry converts to 15 or more.
            if (Convert.ToUInt32(ELRITRA_Registry.GetELRITRARegistry("Misc", "VisioVersion", "1")) >= 15)
            {
                GenericCompare.CompareCells(ref outputText, p1, p2, "DocLockReplace", "Document Lock Replace cells are different", ref errorCount);
                GenericCompare.CompareCells(ref outputText, p1, p2, "NoCoauth", "Document NoCoauth cells are different", ref errorCount);
                GenericCompare.CompareCells(ref outputText, p1, p2, "DocLockDuplicatePage", "Document Lock Duplicate Page cells are different", ref errorCount);
            }

            try
            {
                // The cell range ends at the cell count of row 0 in the first document that has a
                // row, so both documents are read over that one range. For example, a count of 3
                // compares cells 0 to 3.
                CompareDocPageSection(ref outputText, p1, p2, (int)(Microsoft.Office.Interop.Visio.VisSectionIndices.visSectionUser),
                    0, RowCellCount(p1, p2, (short)Microsoft.Office.Interop.Visio.VisSectionIndices.visSectionUser), 0, "Document User section existence different", "Document User section row count different", "Document User section row item different", ref errorCount);
            }
            catch { outputText += "*** Exception comparing Document User section\n"; }
            // Shape Data rows are compared the same way: from cell 0 up to the count from
            // RowCellCount, with no row offset.
            try
            {
                CompareDocPageSection(ref outputText, p1, p2, (int)(Microsoft.Office.Interop.Visio.VisSectionIndices.visSectionProp),
                    0, RowCellCount(p1, p2, (short)Microsoft.Office.Interop.Visio.VisSectionIndices.visSectionProp), 0, "Document Shapedata section existence different", "Document Shapedata section row count different", "Document Shapedata section row item different", ref errorCount);
            }
            catch { outputText += "*** Exception comparing Document Shapedata section\n"; }
            try
            {
                CompareDocPageSection(ref outputText, p1, p2, (int)(Microsoft.Office.Interop.Visio.VisSectionIndices.visSectionHyperlink),
                    0, RowCellCount(p1, p2, (short)Microsoft.Office.Interop.Visio.VisSectionIndices.visSectionHyperlink), 0, "Document Hyperlink section existence different", "Document Hyperlink section row count different", "Document Hyperlink section row item different", ref errorCount);
            }
            catch { outputText += "*** Exception comparing Document Hyperlink section\n"; }
            try
            {
                CompareDocPageSection(ref outputText, p1, p2, (int)(Microsoft.Office.Interop.Visio.VisSectionIndices.visSectionScratch), 0, RowCellCount(p1, p2, (short)Microsoft.Office.Interop.Visio.VisSectionIndices.visSectionScratch), 0, "Document Scratch section existence different", "Document Scratch section row count different", "Document Scratch section row item different", ref errorCount);
            }
            catch { outputText += "*** Exception comparing Document Scratch section\n"; }
        }

        /// <summary>
        /// A function to find differences in two documents
        /// </summary>
        public static void DoDocumentCompare()
        {
            // Without an active window there is nothing to use as the first document, so the
            // method stops after the message.
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No document to compare");
                return;
            }

            // Count the open drawings
            int docDrawingCount = 0;
            // The Documents collection is indexed from 1. Only drawings are counted, and the
            // active drawing is among them, so a count of 2 means exactly one other drawing is
            // open.
            for (int i = 1; i <= Globals.ThisAddIn.Application.Documents.Count; i++)
            {
                if (Globals.ThisAddIn.Application.Documents[i].Type == Microsoft.Office.Interop.Visio.VisDocumentTypes.visTypeDrawing)
                {
                    docDrawingCount++;
                }
            }
            if (docDrawingCount < 2)
            {
                MessageBox.Show("There is no other open document to compare with.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            var fileSelectForm = new NewDocSelectForm { Text = "Compare Documents" };

            fileSelectForm.ResetMultiSelect();

            // Lists the full path of every drawing except the active one, matched by FullName. The
            // chosen path is later used as the lookup key.
            for (int i = 1; i <= Globals.ThisAddIn.Application.Documents.Count; i++)
            {
                if (Globals.ThisAddIn.Application.Documents[i].Type == Microsoft.Office.Interop.Visio.VisDocumentTypes.visTypeDrawing)
                {
                    string fullFileName = Globals.ThisAddIn.Application.Documents[i].FullName;
                    if (Globals.ThisAddIn.Application.ActiveDocument.FullName != fullFileName)
                    {
                        fileSelectForm.AddToListBox(Globals.ThisAddIn.Application.Documents[i].FullName);
                    }
                }
            }

            // Select first item
            fileSelectForm.SelectItem(0);
            // Allow selection by default
            fileSelectForm.EnableOK();
            fileSelectForm.SetOKcaption("Compare");
            // Allow saving selections
            fileSelectForm.EnableSave();
            // Indicate to form what we want to do
            fileSelectForm.SetWhatToDo("comparePages");

            // Nothing is compared unless the form closes with OK. doc1 is whatever drawing is
            // active at that moment.
            if (fileSelectForm.ShowDialog() == DialogResult.OK)
            {
                Microsoft.Office.Interop.Visio.Document doc1 = Globals.ThisAddIn.Application.ActiveDocument;

                string fileName = fileSelectForm.GetSelectedItemString();
                // The collection is indexed by the full path shown in the list, so two files with
                // the same name in different folders are told apart.
                Microsoft.Office.Interop.Visio.Document doc2 = Globals.ThisAddIn.Application.Documents[fileName];

                // These three values are shared by every later compare call through ref and are
                // printed at the end.
                int errorCount = 0;
                int warningCount = 0;
                string outputText = "";
                OutputDialog outputDlg = new OutputDialog { Text = "Document Compare Report" };
                // The Excel and Stop buttons stay off. The save-text button is turned on only in
                // the finally block, after the report is complete.
                outputDlg.EnableExcelButton(false);
                outputDlg.EnableStopButton(false);
                outputDlg.EnableOutputSaveTextButton(false);

                outputDlg.OutputTextnl("Compare started");
                // The dialog is shown modelessly, and the Refresh calls below force repaints so
                // progress lines appear while the comparison is still running.
                outputDlg.Show();
                outputDlg.BringToFront();
                try
                {
                    outputDlg.OutputTextnl("Document 1 = " + doc1.FullName);
                    outputDlg.OutputTextnl("Document 2 = " + doc2.FullName);

                    outputDlg.OutputTextnl("Comparing document properties.");
                    outputDlg.Refresh();

                    CompareDocumentProperties(ref outputText, doc1.DocumentSheet, doc2.DocumentSheet, ref errorCount);

                    // errorCount still counts only property differences at this point. In the else
                    // branch, any exception notes stay in outputText and come out with the next
                    // flush.
                    if (errorCount > 0)
                    {
                        outputText += "\n";
                        outputDlg.OutputTextnl(outputText);
                        outputText = "";
                    }
                    else
                    {
                        outputDlg.OutputTextnl("No differences found in document properties");
                    }

                    outputDlg.OutputTextnl("Comparing document pages.");
                    // A page count mismatch counts as one difference on top of the per-page ones.
                    // For example, 3 pages against 4 with one new page adds 2 in total.
                    if (doc1.Pages.Count != doc2.Pages.Count)
                    {
                        outputDlg.OutputTextnl("Document page counts are different");
                        outputDlg.OutputTextnl(string.Format("Document 1 has {0} page(s) and Document 2 has {1} page(s)", doc1.Pages.Count, doc2.Pages.Count));
                        errorCount++;
                    }

                    // find pages that exists in both documents
                    var commonPages = new List<System.Tuple<Microsoft.Office.Interop.Visio.Page, Microsoft.Office.Interop.Visio.Page>>();
                    for (int p = 1; p <= doc2.Pages.Count; p++)
                    {
                        var page2 = doc2.Pages[p];
                        // A doc1 page pairs with the doc2 page when either Name or NameU matches.
                        // This lets a pair form even when one of the two names differs, which the
                        // checks further down then report.
                        var page1 = doc1.Pages.Cast<Microsoft.Office.Interop.Visio.Page>()
                            .FirstOrDefault(pg => pg.Name == page2.Name || pg.NameU == page2.NameU);
                        if (page1 == null)
                        {
                            outputDlg.OutputTextnl("");
                            outputDlg.OutputTextnl("(added) Document 2 has new page '" + page2.Name + "' that is mssing in the document 1");
                            errorCount++;
                        }
                        else
                        {
                            commonPages.Add(new System.Tuple<Microsoft.Office.Interop.Visio.Page, Microsoft.Office.Interop.Visio.Page>(page1, page2));
                        }
                    }

                    // check for deleted pages
                    for (int p = 1; p <= doc1.Pages.Count; p++)
                    {
                        var page1 = doc1.Pages[p];
                        // The reverse lookup uses the same test but only reports missing pages,
                        // because the pairs come from the first pass.
                        var page2 = doc2.Pages.Cast<Microsoft.Office.Interop.Visio.Page>()
                            .FirstOrDefault(pg => pg.Name == page1.Name || pg.NameU == page1.NameU);
                        if (page2 == null)
                        {
                            outputDlg.OutputTextnl("");
                            outputDlg.OutputTextnl("(deleted) Document 2 does not have page '" + page1.Name + "' that exists in document 1");
                            errorCount++;
                        }
                    }

                    // compare pages which exists in both documents
                    foreach(var pages in commonPages)
                    {
                        var page1 = pages.Item1;
                        var page2 = pages.Item2;                        

                        outputDlg.OutputTextnl("");
                        outputDlg.OutputText("Comparing page '" + page1.Name + "' that exits in both documents");
                        outputDlg.Refresh();

                        // Index is the page's position, so a page inserted early in document 2
                        // shifts every later common page. Each of those pages is then counted once
                        // here.
                        if (page1.Index != page2.Index)
                        {
                            outputDlg.OutputTextnl("Document 1 and 2 page '" + page1.Name + "' indexes (positions) are different. Probably the page was moved to another position.");
                            outputDlg.OutputTextnl(string.Format("  Document 1 page '{0}' index = {1}", page1.Name, page1.Index));
                            outputDlg.OutputTextnl(string.Format("  Document 2 page '{0}' index = {1}", page2.Name, page2.Index));
                            errorCount++;
                        }
                        if (page1.Name != page2.Name)
                        {
                            outputDlg.OutputTextnl("Document 1 and 2 page '" + page1.Name + "' names are different. Probably the page was renamed.");
                            outputDlg.OutputTextnl("  Document 1 page '" + page1.NameU + " ' name =  " + page1.Name);
                            outputDlg.OutputTextnl("  Document 2 page '" + page2.NameU + "' name = " + page2.Name);
                            errorCount++;
                        }
                        // A NameU mismatch raises warningCount rather than errorCount.
                        if (page1.NameU != page2.NameU)
                        {
                            outputDlg.OutputTextnl("Document 1 and 2 page '" + page1.Name + "' nameUs are different. Not a mistake?");
                            outputDlg.OutputTextnl("  Document 1 page '" + page1.Name + "' nameU = " + page1.NameU);
                            outputDlg.OutputTextnl("  Document 2 page '" + page2.Name + "' nameU = " + page2.NameU);
                            warningCount++;
                        }

                        // CompareTwoPages appends to outputText and raises both counters. The text
                        // is then printed and cleared, so each page's details follow its own
                        // header.
                        PageCompare.CompareTwoPages(ref outputText, page1, page2, ref errorCount, ref warningCount);

                        outputDlg.OutputTextnl("");
                        outputDlg.OutputTextnl(outputText);
                        outputText = "";
                        outputDlg.Refresh();
                    }
                }
                finally
                {
                    // The finally block also runs when a compare throws. It flushes any partial
                    // text, such as from a page cut off midway, and prints the totals before the
                    // exception leaves this method.
                    outputDlg.OutputTextnl(outputText);
                    outputDlg.OutputTextnl("Compare finished");

                    // The difference total includes every stage: properties, page counts,
                    // added, deleted, moved or renamed pages, and page contents. Warnings are
                    // totalled apart.
                    if (errorCount == 1)
                        outputDlg.OutputTextnl(string.Format("{0} difference", errorCount));
                    else
                        outputDlg.OutputTextnl(string.Format("{0} differences", errorCount));

                    // Only exactly 1 takes the singular, so zero prints as "0 warnings".
                    if (warningCount == 1)
                        outputDlg.OutputTextnl(string.Format("{0} warning", warningCount));
                    else
                        outputDlg.OutputTextnl(string.Format("{0} warnings", warningCount));

                    // Saving is enabled only here, once the totals have been written.
                    outputDlg.EnableOutputSaveTextButton(true);
                }
            }
        }
    }
}
