/*
 * Static command handlers that act on the Visio documents open in the add-in's application.
 * Handlers either pass straight to another class or first check for an active document or window,
 * show a message and return if there is none, and then do the work. Report handlers open a
 * modeless OutputDialog with its Excel, stop and save buttons off, walk pages with one-based
 * indices, print text lines, and turn saving back on at the end. The comment handlers read a
 * VisioVersion value from the registry, defaulting to "1", and pick between the page Comments
 * collection and the ShapeSheet annotation section.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    public class DocumentCode
    {
        public DocumentCode()
        {
        }

        /// <summary>
        /// Closes every open document without a save prompt. Setting Saved to true first makes
        /// Visio treat unsaved changes as already saved, so they are discarded.
        /// </summary>
        public static void CloseAllDocuments()
        {
            Visio.Documents documents = Globals.ThisAddIn.Application.Documents;
            // Counts down because each Close removes a document and shifts the higher indices.
            // With three documents, closing index 3 first leaves indices 1 and 2 still valid.
            for (int index = documents.Count; index > 0; index--)
            {
                Visio.Document doc = Globals.ThisAddIn.Application.Documents[index];
                if (doc == null)
                    continue;
                if (!doc.Saved)
                    doc.Saved = true;
                doc.Close();
            }
        }

        /// <summary>
        /// Clears the unsaved flag on drawing documents only, so stencils and other document types
        /// keep their state. Nothing is written to disk.
        /// </summary>
        public static void MarkAllDocumentsSaved()
        {
            // Count is read once. The loop only flips a flag, so the collection size does not
            // change while it runs.
            int count = Globals.ThisAddIn.Application.Documents.Count;
            for (int index = 1; index <= count; index++)
            {
                Visio.Document doc = Globals.ThisAddIn.Application.Documents[index];
                if (doc.Type == Visio.VisDocumentTypes.visTypeDrawing && !doc.Saved)
                    doc.Saved = true;
            }
            MessageBox.Show("All documents marked as saved");
        }

        public static void ExportDocumentAsImages()
        {
            ExportAsImagesForm.DoExportAsImages();
        }

        public static void AlternativeWebPageExport()
        {
            AlternativeWebpageOutput.DoAlternativeWebpageOutput();
        }

        /// <summary>
        /// Requires an active window rather than an active document before exporting shape text.
        /// </summary>
        public static void ShapesTextExportThisDocument()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No document to analyse.");
                return;
            }
            ShapeCode.DoTextExport(ShapeCode.TextExportModes.docTextExport);
        }

        /// <summary>
        /// Uses the same active-window check as the single-document export, although it covers all
        /// open documents.
        /// </summary>
        public static void ShapesTextExportAllOpenDocuments()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No document to analyse.");
                return;
            }
            ShapeCode.DoTextExport(ShapeCode.TextExportModes.allDocsTextExport);
        }

        /// <summary>
        /// No active-document check here, because the text is taken from files rather than from
        /// open documents.
        /// </summary>
        public static void ShapesTextExportFromFiles()
        {
            ShapeCode.DoTextExport(ShapeCode.TextExportModes.fileDocsTextExport);
        }

        public static void ShapesInDocumentReport()
        {
            ShapesOnPage.DoShapesOnPageOrDocCommon(true);
        }

        public static void CountShapesInDocumentReport()
        {
            CountShapesOnPage.DoCountShapesOnPageOrDocCommon(true);
        }

        public static void WordCountReport()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to analyse.");
                return;
            }
            WordCount.DoDocumentWordCount();
        }

        /// <summary>
        /// Appends a copy of every page of the active document to another open drawing that the
        /// user picks. When atFront is true, the copied pages are moved to the start of the target
        /// in their source order.
        /// </summary>
        public static void CopyDocumentToOtherDocument(bool atFront)
        {
            Visio.Application app = Globals.ThisAddIn.Application;
            if (app.ActiveDocument == null)
            {
                MessageBox.Show("Document merge needs at least two open documents.");
                return;
            }

            // Only drawing documents count, so stencils open beside one drawing do not meet the
            // two-document minimum.
            int drawingCount = 0;
            for (int index = 1; index <= app.Documents.Count; index++)
            {
                if (app.Documents[index].Type == Visio.VisDocumentTypes.visTypeDrawing)
                    drawingCount++;
            }
            if (drawingCount < 2)
            {
                MessageBox.Show("Document merge needs at least two open documents.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            NewDocSelectForm selectForm = new NewDocSelectForm { Text = "Select document to merge into" };
            selectForm.ResetMultiSelect();
            // Fills the list with every other open drawing's full name, leaving out the active
            // document, which is the source.
            for (int index = 1; index <= app.Documents.Count; index++)
            {
                if (app.Documents[index].Type != Visio.VisDocumentTypes.visTypeDrawing)
                    continue;
                string fullName = app.Documents[index].FullName;
                if (app.ActiveDocument.FullName != fullName)
                    selectForm.AddToListBox(fullName);
            }
            // Preselects the first entry. The drawing count above guarantees the list has at least
            // one.
            selectForm.SelectItem(0);
            selectForm.EnableOK();
            selectForm.SetOKcaption("Merge");
            selectForm.DisableSave();
            selectForm.SetWhatToDo("copyDocumentToDocument");

            if (selectForm.ShowDialog() != DialogResult.OK)
                return;

            // The source is read again after the dialog closes, so it is whatever document is
            // active at that moment.
            Visio.Document sourceDoc = app.ActiveDocument;
            string targetName = selectForm.GetSelectedItemString();
            // Finds the target through its window, matched by full name. If more than one window
            // shows the target, its pages are copied through the first one only.
            for (int windowIndex = 1; windowIndex <= app.Windows.Count; windowIndex++)
            {
                if (app.Windows[(short)windowIndex].Document.FullName != targetName)
                    continue;

                Visio.Document targetDoc = app.Windows[(short)windowIndex].Document;
                for (int pageIndex = 1; pageIndex <= sourceDoc.Pages.Count; pageIndex++)
                {
                    Visio.Page sourcePage = sourceDoc.Pages[pageIndex];
                    // Pages.Add places the new page at the end of the target.
                    Visio.Page newPage = targetDoc.Pages.Add();
                    // Copying the names can throw, for example when the target already has a page
                    // with that name. The error is ignored and the new page keeps the name Visio
                    // gave it.
                    try
                    {
                        newPage.NameU = sourcePage.NameU;
                        newPage.Name = sourcePage.Name;
                    }
                    catch
                    {
                    }
                    PageCode.GenericPageCopy(sourcePage, newPage);
                    // Clears the selection in the application's active window after each page
                    // copy.
                    app.Window.DeselectAll();
                    // Page pageIndex is moved to index pageIndex. Example: a target with pages X,Y
                    // and a source with A,B gives A added at 3 and moved to 1, then B added at 4
                    // and moved to 2, so the result is A,B,X,Y.
                    if (atFront)
                    {
                        try
                        {
                            newPage.Index = (short)pageIndex;
                        }
                        catch
                        {
                        }
                    }
                }
                // Stops after the first matching window, so no page is copied twice.
                break;
            }
            // Shown whenever the dialog was confirmed, even if no window matched targetName.
            MessageBox.Show("Success - Document\n" + sourceDoc.Name + "\nmerged into \n" + targetName);
        }

        public static void CompareDocuments()
        {
            DocumentCompare.DoDocumentCompare();
        }

        public static void ListGotoDocument()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to go to.");
                return;
            }
            GotoListDocuments.DoGotoDocument();
        }

        public static void ListAllOpenDocuments()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to list.");
                return;
            }
            GotoListDocuments.DoListAllDocuments();
        }

        /// <summary>
        /// Lists page comments in an output dialog, with author, dates and text. Version 15 and
        /// later uses the Comments object model; earlier versions read ShapeSheet annotation rows.
        /// </summary>
        public static void DocumentCommentsReport()
        {
            string visioVersion = ELRITRA_Registry.GetELRITRARegistry("Misc", "VisioVersion", "1");
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to check.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            OutputDialog output = new OutputDialog { Text = "Document comments Report" };
            output.EnableExcelButton(false);
            output.EnableStopButton(false);
            output.EnableOutputSaveTextButton(false);
            output.Show();
            output.BringToFront();

            Visio.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            int pageCount = doc.Pages.Count;
            // A registry value above 14 means Visio 2013 or later, where page comments are exposed
            // as Comment objects.
            if (Convert.ToUInt32(visioVersion) > 14u)
            {
                for (int pageIndex = 1; pageIndex <= pageCount; pageIndex++)
                {
                    Visio.Page page = doc.Pages[pageIndex];
                    if (page.Comments.Count <= 0)
                        continue;

                    output.OutputTextnl("Page: " + page.Name);
                    output.OutputTextnl("Comments: " + page.Comments.Count.ToString());
                    for (int commentIndex = 1; commentIndex <= page.Comments.Count; commentIndex++)
                    {
                        Visio.Comment comment = page.Comments[commentIndex];
                        output.OutputTextnl(commentIndex.ToString());
                        output.OutputTextnl("Author: " + comment.AuthorName);
                        output.OutputTextnl("Author initials: " + comment.AuthorInitials);
                        output.OutputTextnl("Create date: " + comment.CreateDate.ToString());
                        output.OutputTextnl("Edit date: " + comment.EditDate.ToString());
                        output.OutputTextnl("Comment text: " + comment.Text);
                        // The "as" cast gives null when the associated object is not a Shape.
                        // Reading ID then throws before anything is printed, and the empty catch
                        // skips the block. The page block below works the same way, so usually
                        // only one of the two blocks prints.
                        try
                        {
                            Visio.Shape shape = comment.AssociatedObject as Visio.Shape;
                            output.OutputTextnl("Associated shape ID: " + shape.ID.ToString());
                            output.OutputTextnl("Associated shape name: " + shape.Name);
                            output.OutputTextnl("Associated shape nameU: " + shape.NameU);
                            output.OutputTextnl("Associated shape text: " + shape.Text);
                        }
                        catch
                        {
                        }
                        try
                        {
                            Visio.Page associatedPage = comment.AssociatedObject as Visio.Page;
                            output.OutputTextnl("Associated page ID: " + associatedPage.ID.ToString());
                            output.OutputTextnl("Associated page name: " + associatedPage.Name);
                            output.OutputTextnl("Associated page nameU: " + associatedPage.NameU);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else
            {
                // Before 2013, comments are rows in the page sheet's annotation section. Reviewer
                // names live in the document sheet's reviewer section.
                short annotationSection = (short)Visio.VisSectionIndices.visSectionAnnotation;
                short reviewerSection = (short)Visio.VisSectionIndices.visSectionReviewer;
                for (int pageIndex = 1; pageIndex <= pageCount; pageIndex++)
                {
                    Visio.Page page = doc.Pages[pageIndex];
                    // Pages without an annotation section are skipped, because reading its cells
                    // would fail.
                    if (page.PageSheet.SectionExists[annotationSection, (short)Visio.VisExistsFlags.visExistsAnywhere] == 0)
                        continue;

                    int rowCount = page.PageSheet.RowCount[annotationSection];
                    for (int row = 1; row <= rowCount; row++)
                    {
                        // The loop counts from 1 but ShapeSheet rows are zero-based, so row 1
                        // reads row index 0.
                        short rowIndex = (short)(row - 1);
                        string commentText = page.PageSheet.CellsSRC[annotationSection, rowIndex, (short)Visio.VisCellIndices.visAnnotationComment].ResultStr[""];
                        string commentDate = page.PageSheet.CellsSRC[annotationSection, rowIndex, (short)Visio.VisCellIndices.visAnnotationDate].ResultStr[""];
                        int reviewerId = Convert.ToInt16(page.PageSheet.CellsSRC[annotationSection, rowIndex, (short)Visio.VisCellIndices.visAnnotationReviewerID].ResultIU);
                        // Reviewer IDs are one-based, so ID 2 is read from reviewer row 1.
                        string reviewerName = doc.DocumentSheet.CellsSRC[reviewerSection, (short)(reviewerId - 1), (short)Visio.VisCellIndices.visReviewerName].ResultStr[""];
                        output.OutputTextnl(commentDate + " " + reviewerName);
                        output.OutputTextnl(commentText);
                    }
                }
            }
            output.OutputTextnl("Document comments report finished.");
            output.EnableOutputSaveTextButton(true);
        }

        public static void HyperlinkReportCurrentDocument()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to check.");
                return;
            }
            Hyperlinks.DoDocumentHyperlinkReport(false);
        }

        public static void HyperlinkCheckCurrentDocument()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to check.");
                return;
            }
            Hyperlinks.DoDocumentHyperlinkReport(true);
        }

        /// <summary>
        /// Lists each page's layers with their local and universal names, and notes when the two
        /// differ or one is blank.
        /// </summary>
        public static void DocumentLayersReport()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to check.");
                return;
            }
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to check.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            OutputDialog output = new OutputDialog { Text = "Document layers Report" };
            output.EnableExcelButton(false);
            output.EnableStopButton(false);
            output.EnableOutputSaveTextButton(false);
            output.Show();
            output.BringToFront();

            Visio.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            int pageCount = doc.Pages.Count;
            for (int pageIndex = 1; pageIndex <= pageCount; pageIndex++)
            {
                // ItemU is given an integer, so pages are taken by position, the same as
                // Pages[pageIndex].
                Visio.Page page = doc.Pages.ItemU[pageIndex];
                output.OutputTextnl("Page " + page.Name);
                int layerCount = page.Layers.Count;
                // Picks singular or plural wording. Example: 1 prints "one layer", 3 prints "There
                // are 3 layers".
                if (layerCount == 1)
                    output.OutputTextnl("  There is one layer on this page");
                else
                    output.OutputTextnl("  There are " + Convert.ToString(layerCount) + " layers on this page");

                for (int layerIndex = 1; layerIndex <= layerCount; layerIndex++)
                {
                    output.OutputTextnl("  Layer:  " + Convert.ToString(layerIndex));
                    string name = page.Layers[layerIndex].Name;
                    string nameU = page.Layers[layerIndex].NameU;
                    output.OutputTextnl("    Name:  " + name);
                    output.OutputTextnl("    NameU:  " + nameU);
                    // Matching names need no further note.
                    if (name == nameU)
                        continue;

                    if (name == "")
                    {
                        // Only the local variable changes. The layer itself is not renamed, and
                        // the lines that follow print the adjusted values.
                        name = nameU;
                        output.OutputTextnl("    layer name is blank - name has been set to the layer nameU");
                        output.OutputTextnl("    Name:  " + name);
                        output.OutputTextnl("    NameU:  " + nameU);
                    }
                    else if (nameU == "")
                    {
                        nameU = name;
                        output.OutputTextnl("    layer nameU is blank - name has been set to the layer name");
                        output.OutputTextnl("    Name:  " + name);
                        output.OutputTextnl("    NameU:  " + nameU);
                    }
                    else
                    {
                        output.OutputTextnl("    layer name and nameU are different");
                    }
                }
            }
            output.OutputTextnl("Document layer report finished.");
            output.EnableOutputSaveTextButton(true);
        }

        /// <summary>
        /// Converts comments on every page of the active document into text boxes, choosing the
        /// pre-2013 or post-2013 page routine from the registry version.
        /// </summary>
        public static void DocumentConvertCommentsToTextBoxes()
        {
            string visioVersion = ELRITRA_Registry.GetELRITRARegistry("Misc", "VisioVersion", "1");
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to check.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            // One undo scope covers all pages, so a single Undo reverts the whole conversion.
            int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Convert document comments to text boxes");
            Visio.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            try
            {
                for (int pageIndex = 1; pageIndex <= doc.Pages.Count; pageIndex++)
                {
                    Visio.Page page = doc.Pages[pageIndex];
                    // The version is checked on every page. At 14 or below, only pages that have
                    // an annotation section are converted. Above 14, only pages with at least one
                    // Comment object are converted.
                    if (Convert.ToUInt32(visioVersion) <= 14u)
                    {
                        if (page.PageSheet.SectionExists[(short)Visio.VisSectionIndices.visSectionAnnotation, (short)Visio.VisExistsFlags.visExistsAnywhere] != 0)
                            PageCode.PageConvertCommentsToTextBoxesPre2013(page);
                    }
                    else if (page.Comments.Count > 0)
                    {
                        PageCode.PageConvertCommentsToTextBoxesPost2013(page);
                    }
                }
            }
            finally
            {
                // The scope is always committed with true, also when a conversion throws.
                Globals.ThisAddIn.Application.EndUndoScope(undoScope, true);
            }
            MessageBox.Show("Done.");
        }

        public static void DocumentCopyShapeData()
        {
            CopyPasteDelete.DoDocCopyShapeData();
        }

        public static void DocumentCopyUserDefinedCells()
        {
            CopyPasteDelete.DoDocCopyUserDefined();
        }

        public static void DocumentPasteShapeData()
        {
            CopyPasteDelete.DoDocPasteShapeData();
        }

        public static void DocumentPasteUserDefinedCells()
        {
            CopyPasteDelete.DoDocPasteUserDefined();
        }

        /// <summary>
        /// Extracts embedded media from the active document's file into a folder the user picks,
        /// then opens that folder.
        /// </summary>
        public static void DocumentExtractImages()
        {
            Visio.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            if (doc == null)
            {
                MessageBox.Show("No document to extract images from.", "Extract images", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The extractor is given doc.FullName, a path on disk, not the open document.
            // Requiring a saved document means the file holds what is on screen.
            if (!doc.Saved)
            {
                MessageBox.Show("The document must be saved for the Super Utilities to extract images from it. Please save the document and run this command again", "Extract images", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            FolderBrowserDialog folderDialog = new FolderBrowserDialog
            {
                ShowNewFolderButton = true,
                Description = "Choose the path to save media files"
            };
            // Returns when the user cancels or no folder is given.
            if (folderDialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(folderDialog.SelectedPath))
                return;

            int windowHandle = Globals.ThisAddIn.Application.WindowHandle32;
            WaitForm waitForm = new WaitForm();
            try
            {
                // The wait form is owned by the Visio main window. DoEvents lets it paint before
                // the blocking extraction runs on this thread.
                waitForm.Show(NativeWindow.FromHandle((IntPtr)windowHandle));
                System.Windows.Forms.Application.DoEvents();
                ImageExtractor.ExtractMediaFromVisio(doc.FullName, folderDialog.SelectedPath);
                // Starting a process with a folder path opens it in the Windows shell.
                Process.Start(folderDialog.SelectedPath);
            }
            catch (Exception ex)
            {
                // Any failure in extraction or in opening the folder is shown as a message. The
                // finally block still closes the wait form.
                MessageBox.Show(ex.Message, "Extract images", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                waitForm.Close();
            }
        }

        /// <summary>
        /// Reports connections between shapes on every page, naming shapes by name, by text or by
        /// both, as chosen in a dialog.
        /// </summary>
        public static void DocumentConnectionsBetweenShapesReport()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to check.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            ShapeConnectionsReportDialog reportDialog = new ShapeConnectionsReportDialog();
            // Presets the dialog to the shape-names option before it is shown.
            reportDialog.SetUseShapeNames();
            if (reportDialog.ShowDialog() != DialogResult.OK)
                return;

            // If none of the three options is reported as chosen, both flags stay false and
            // PageCode gets neither.
            bool useNames = false;
            bool useText = false;
            if (reportDialog.GetUseShapeNames())
                useNames = true;
            if (reportDialog.GetUseShapeText())
                useText = true;
            // "Both" sets both flags no matter what the two checks above returned.
            if (reportDialog.GetUseBoth())
            {
                useNames = true;
                useText = true;
            }

            OutputDialog output = new OutputDialog { Text = "Document connections Report" };
            output.EnableExcelButton(false);
            output.EnableStopButton(false);
            output.EnableOutputSaveTextButton(false);
            output.Show();
            output.BringToFront();

            Visio.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            // The finally block prints the end line and enables saving even when a page throws.
            // The exception still propagates to the caller.
            try
            {
                for (int pageIndex = 1; pageIndex <= doc.Pages.Count; pageIndex++)
                {
                    Visio.Page page = doc.Pages[pageIndex];
                    output.OutputTextnl("Page: " + page.Name);
                    PageCode.ConnectionsBetweenShapesCommon(page, output, useNames, useText);
                }
            }
            finally
            {
                output.OutputTextnl("Document connections report finished.");
                output.EnableOutputSaveTextButton(true);
            }
        }
    }
}
