/*
 * Page-level commands for a Visio add-in. Most public methods first check for an active window or
 * document, then either hand off to another class or run a report or edit on the active page,
 * writing lines into a modeless OutputDialog. The copy commands create the target pages or
 * documents and then call GenericPageCopy. GenericPageCopy mirrors the source page sheet's
 * sections, rows, formulas, layers and listed page cells, then moves the shapes through the
 * clipboard by switching the active window first to the source and then to the target. The static
 * cell-name arrays are shared state read by GenericPageCopy and CopyDocumentProperties. Comment
 * conversion and the comments report choose between the page sheet's annotation rows and the
 * Comments collection by comparing the VisioVersion registry value with 14.
 */
#region Using directives
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Visio;
using Application = Microsoft.Office.Interop.Visio.Application;
using Win32Window = System.Windows.Forms.IWin32Window;
using Shape = Microsoft.Office.Interop.Visio.Shape;
using Page = Microsoft.Office.Interop.Visio.Page;
using Layer = Microsoft.Office.Interop.Visio.Layer;
using Row = Microsoft.Office.Interop.Visio.Row;
using CellIndices = Microsoft.Office.Interop.Visio.VisCellIndices;
using RowTypes = Microsoft.Office.Interop.Visio.VisRowTypes;
#endregion Using directives

namespace ELRITRA
{
    /// <summary>
    /// Every member is static, so the class holds no per-instance state; each command reads the
    /// current application, document, window and page afresh through Globals.ThisAddIn.Application
    /// when it runs.
    /// </summary>
    public class PageCode
    {
        /// <summary>
        /// Page-sheet cell names that GenericPageCopy copies only when the VisioVersion registry
        /// value parses to 16 or more. They sit in a separate array so the main page-cell loop
        /// never asks an older sheet for these names.
        /// </summary>
        internal static readonly string[]
        pagePropertiesToCopy2016 = new string[]
        {
            "PageLockReplace",
            "PageLockDuplicate"
        };

        /// <summary>
        /// Universal page-sheet cell names that GenericPageCopy copies in this order, one name at a
        /// time through get_CellsU. A name the source or target sheet cannot resolve adds report
        /// lines for that name only, so the order of this list also sets the order of any such
        /// lines in the error report.
        /// </summary>
        internal static readonly string[]
        pagePropertiesToCopy = new string[]
        {
            "PageWidth",
            "PageHeight",
            "InhibitSnap",
            "PageScale",
            "DrawingScale",
            "UIVisibility",
            "DrawingSizeType",
            "DrawingScaleType",
            "DrawingResizeType",
            "ShdwOffsetX",
            "ShdwOffsetY",
            "ShdwType",
            "ShdwObliqueAngle",
            "ShdwScaleFactor",
            "PlaceStyle",
            "PlaceDepth",
            "PlowCode",
            "ResizePage",
            "DynamicsOff",
            "EnableGrid",
            "CtrlAsInput",
            "LineAdjustFrom",
            "PlaceFlip",
            "AvoidPageBreaks",
            "BlockSizeX",
            "BlockSizeY",
            "AvenueSizeX",
            "AvenueSizeY",
            "RouteStyle",
            "PageLineJumpDirX",
            "PageLineJumpDirY",
            "LineAdjustTo",
            "LineRouteExt",
            "LineToNodeX",
            "LineToNodeY",
            "LineToLineX",
            "LineToLineY",
            "LineJumpFactorX",
            "LineJumpFactorY",
            "LineJumpCode",
            "LineJumpStyle",
            "PageShapeSplit",
            "XRulerOrigin",
            "YRulerOrigin",
            "XRulerDensity",
            "YRulerDensity",
            "XGridOrigin",
            "YGridOrigin",
            "XGridDensity",
            "YGridDensity",
            "XGridSpacing",
            "YGridSpacing",
            "PageLeftMargin",
            "PageRightMargin",
            "PageTopMargin",
            "PageBottomMargin",
            "ScaleX",
            "ScaleY",
            "PagesX",
            "PagesY",
            "CenterX",
            "CenterY",
            "OnPage",
            "PrintGrid",
            "PrintPageOrientation",
            "PaperKind",
            "PaperSource",
        };

        /// <summary>
        /// Document-sheet cell names copied by CopyDocumentProperties. Failures there are swallowed
        /// without any report line, so a name the target document rejects simply keeps its default
        /// value.
        /// </summary>
        static readonly string[]
        documentPropertiesToCopy = new string[]
        {
            "PreviewQuality",
            "PreviewScope",
            "AddMarkup",
            "DocLangID",
            "OutputFormat",
            "LockPreview",
            "ViewMarkup",
        };

        /// <summary>
        /// The parameterless methods from here to ShapesTextExportThisPage are menu entry points
        /// that hand the work to other classes. Only WordCountReport and ShapesTextExportThisPage
        /// check application state first.
        /// </summary>
        public static void ExportPagesAsImages()
        {
            ExportAsImagesForm.DoExportAsImages();
        }

        public static void PageAlternativeWebPageExport()
        {
            AlternativeWebpageOutput.DoAlternativeWebpageOutput();
        }

        /// <summary>
        /// The page report and the page count report share their routines with other callers; this
        /// entry point passes false to each of them.
        /// </summary>
        public static void ShapesOnPageReport()
        {
            ShapesOnPage.DoShapesOnPageOrDocCommon(false);
        }

        public static void CountShapesOnPageReport()
        {
            CountShapesOnPage.DoCountShapesOnPageOrDocCommon(false);
        }

        /// <summary>
        /// Only the active document is checked here. Which page gets counted is decided inside
        /// WordCount.DoPageWordCount.
        /// </summary>
        public static void WordCountReport()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to analyse.");
                return;
            }
            WordCount.DoPageWordCount();
        }

        /// <summary>
        /// Guards on ActiveWindow rather than ActiveDocument, then asks ShapeCode for its
        /// page-level text export mode.
        /// </summary>
        public static void ShapesTextExportThisPage()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No document to analyse.");
                return;
            }
            ShapeCode.DoTextExport(ShapeCode.TextExportModes.pageTextExport);
        }

        #region Page report
        /// <summary>
        /// Walks every page of the active document, writing its names, ID, index, background flag,
        /// drawing size type, scale type and scale into a report window. Along the way it offers to
        /// trim names, to make NameU equal to Name and to clear UIVisibility. The save button is
        /// enabled only once the loop has finished.
        /// </summary>
        public static void PageReport()
        {
            // Holds the label chosen by whichever of the two switch statements below ran last.
            // Each switch copies it back into the variable it decoded.
            string tempResult = "";

            // Shared by the Name and NameU trimming prompts on every page. The Name-versus-NameU
            // prompt uses yesNoChoice instead, so answers given to one kind of question are kept
            // apart from the other.
            YesNoYesToAllNoToAll choice;

            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No document to analyse");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            OutputDialog pageReportWindow = new OutputDialog
            {
                Text = "Page Report"
            };
            // Excel, Stop and Save are all disabled while the report runs. Save is switched back
            // on after the last page has been processed.
            pageReportWindow.EnableExcelButton(false);
            pageReportWindow.EnableStopButton(false);
            pageReportWindow.EnableOutputSaveTextButton(false);
            pageReportWindow.Show();
            pageReportWindow.BringToFront();
            // Pages are read from this document object by index throughout the loop, so switching
            // windows while the report runs does not change which document is walked.
            Document curDoc = Globals.ThisAddIn.Application.ActiveDocument;

            choice = new YesNoYesToAllNoToAll();
            YesNoYesToAllNoToAll yesNoChoice = new YesNoYesToAllNoToAll();

            string msgStr;
            // Visio collections are 1-based, so i runs from 1 to Pages.Count, and each Pages[i]
            // lookup below refers to the same page within one pass. Background pages are part of
            // the collection and are reported as well.
            for (int i = 1; i <= curDoc.Pages.Count; i++)
            {
                msgStr = "Page " + Convert.ToString(i) + "\n";
                int pageID = curDoc.Pages[i].ID;
                int pageIndex = curDoc.Pages[i].Index;
                string pageName = curDoc.Pages[i].Name;
                string pageNameU = curDoc.Pages[i].NameU;
                // All four cells come from the object section's page row and are read with
                // get_ResultStr(""). The two type cells are matched below against digit strings,
                // while the two scale cells are expected in "number unit" form, for example "1
                // in".
                string drawSizeType = curDoc.Pages[i].PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionObject, (Int16)VisRowIndices.visRowPage, (Int16)VisCellIndices.visPageDrawSizeType).get_ResultStr("");
                string drawScaleType = curDoc.Pages[i].PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionObject, (Int16)VisRowIndices.visRowPage, (Int16)VisCellIndices.visPageDrawScaleType).get_ResultStr("");
                // drawScale1 holds DrawingScale and drawScale2 holds PageScale. The report prints
                // PageScale first, giving lines such as "scale = 1 in : 10 ft".
                string drawScale1 = curDoc.Pages[i].PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionObject, (Int16)VisRowIndices.visRowPage, (Int16)VisCellIndices.visPageDrawingScale).get_ResultStr("");
                string drawScale2 = curDoc.Pages[i].PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionObject, (Int16)VisRowIndices.visRowPage, (Int16)VisCellIndices.visPageScale).get_ResultStr("");
                // A name that differs from its trimmed form has leading or trailing white space,
                // for example " Page-2" against "Page-2". The text so far is flushed before the
                // prompt so the window shows which page the question is about.
                if (pageName != pageName.Trim())
                {
                    msgStr = msgStr + "  Page " + Convert.ToString(i) + " Name " + pageName + " has extra space at beginning or end\n";
                    pageReportWindow.OutputText(msgStr);
                    msgStr = "";
                    // Whatever the prompt object retains between calls applies to both trimming
                    // prompts on every page, because the same choice object is reused until the
                    // loop ends.
                    YNY2AllN2AllResult choiceResult = choice.ShowMemoryDialog("This page's Name has leading or trailing space\n. Remove it?" + "\r" + "\r", "");
                    // Only YesNotChosen and YesToAll lead to a rename. Every other result leaves
                    // the page name exactly as it was.
                    if (choiceResult == YNY2AllN2AllResult.YesNotChosen || choiceResult == YNY2AllN2AllResult.YesToAll)
                    {
                        // A rename that throws is not fatal. Its note stays in msgStr and is
                        // printed either with the NameU block just below or with the page block
                        // further down.
                        try
                        {
                            curDoc.Pages[i].Name = pageName.Trim();
                        }
                        catch (Exception)
                        {
                            msgStr = msgStr + "  Page " + Convert.ToString(i) + " could not be renamed";
                        }
                    }
                }

                // Same check for the universal name. This block prints any note left in msgStr by
                // a failed Name rename and then empties msgStr.
                if (pageNameU != pageNameU.Trim())
                {
                    msgStr = msgStr + "  Page " + Convert.ToString(i) + " NameU " + pageNameU + " has extra space at beginning or end\n";
                    pageReportWindow.OutputText(msgStr);
                    msgStr = "";
                    YNY2AllN2AllResult choiceResult = choice.ShowMemoryDialog("This page's NameU has leading or trailing space\n. Remove it?" + "\r" + "\r", "");
                    if (choiceResult == YNY2AllN2AllResult.YesNotChosen || choiceResult == YNY2AllN2AllResult.YesToAll)
                    {
                        try
                        {
                            curDoc.Pages[i].NameU = pageNameU.Trim();
                        }
                        catch (Exception)
                        {
                            msgStr = msgStr + "  Page " + Convert.ToString(i) + " could not be renamed";
                        }
                    }
                }
                // The names are re-read after the possible renames, so the page block and the
                // Name/NameU comparison further down both use the names Visio now holds.
                pageName = curDoc.Pages[i].Name;
                pageNameU = curDoc.Pages[i].NameU;

                // Background is nonzero for a background page. Such pages still get every check
                // that follows.
                if (curDoc.Pages[i].Background != 0)
                {
                    msgStr += "  This is a background page\n";
                }
                // Whatever msgStr still holds (the "Page n" header, a background note or a
                // failed-rename note) goes out in front of these four lines in a single write.
                msgStr = msgStr + "  page NameU = " + pageNameU + "\n";
                msgStr = msgStr + "  page Name  = " + pageName + "\n";
                msgStr = msgStr + "  page Index = " + Convert.ToString(pageIndex) + "\n";
                msgStr = msgStr + "  page ID    = " + Convert.ToString(pageID) + "\n";
                pageReportWindow.OutputText(msgStr);

                // The result string of DrawingSizeType is mapped to a label. Only "0" to "7" have
                // labels; any other string, including a fractional or empty result, becomes
                // "unknown".
                switch (drawSizeType)
                {
                    case "0":
                        tempResult = "Visio Print setup";
                        break;
                    case "1":
                        tempResult = "Fit poge to contents";
                        break;
                    case "2":
                        tempResult = "Standard";
                        break;
                    case "3":
                        tempResult = "Custom page size";
                        break;
                    case "4":
                        tempResult = "Custom scaled drawing size";
                        break;
                    case "5":
                        tempResult = "Metric (ISO)";
                        break;
                    case "6":
                        tempResult = "ANSI Engineering";
                        break;
                    case "7":
                        tempResult = "ANSI Architectural";
                        break;
                    default:
                        tempResult = "unknown";
                        break;
                }
                // The numeric string is overwritten by its label, so from here on drawSizeType
                // only serves the report line.
                drawSizeType = tempResult;

                // DrawingScaleType is mapped the same way, for "0" to "5". The labels matter
                // later, because the scale line's format depends on them.
                switch (drawScaleType)
                {
                    case "0":
                        tempResult = "no scale";
                        break;
                    case "1":
                        tempResult = "Architectural";
                        break;
                    case "2":
                        tempResult = "Engineering";
                        break;
                    case "3":
                        tempResult = "Custom";
                        break;
                    case "4":
                        tempResult = "Metric";
                        break;
                    case "5":
                        tempResult = "Mechanical";
                        break;
                    default:
                        tempResult = "unknown";
                        break;
                }
                drawScaleType = tempResult;

                // The page block was already written, so msgStr starts empty for the size, type
                // and scale lines.
                msgStr = "";
                msgStr = msgStr + "  drawing size type = " + drawSizeType + "\n";
                msgStr = msgStr + "  drawing scale type = " + drawScaleType + "\n";
                // Only these four scale types try the fraction display. "no scale", "Metric" and
                // "unknown" print the two raw cell strings.
                if (drawScaleType == "Architectural" ||
                    drawScaleType == "Engineering" ||
                    drawScaleType == "Mechanical" ||
                    drawScaleType == "Custom")
                {
                    // PageScale is split on a single space into value and unit, for example "0.5
                    // in" gives "0.5" and "in". Convert.ToDecimal parses the value using the
                    // current culture.
                    string[] scalePart1Array = drawScale2.Split(Convert.ToChar(" "));
                    string drawScaleValue1 = scalePart1Array[0];
                    decimal drawScaleValue1nbr = Convert.ToDecimal(scalePart1Array[0]);
                    string drawScaleUnit1 = scalePart1Array[1];
                    // For the listed imperial units both scale values go through
                    // FractionConverter.Convert. Any other unit, for example "cm", falls to the
                    // raw output below.
                    if (drawScaleUnit1.ToLower() == "in" || drawScaleUnit1 == "ft" || drawScaleUnit1 == "yd" || drawScaleUnit1 == "mi")
                    {
                        string drawScaleValue1display = FractionConverter.Convert(drawScaleValue1nbr);

                        // DrawingScale is split the same way, and its own unit is kept. A page
                        // scale of "0.25 in" paired with a drawing scale of "1 ft" is therefore
                        // printed from FractionConverter's output for 0.25 and 1, with units in
                        // and ft.
                        string[] scalePart2Array = drawScale1.Split(Convert.ToChar(" "));
                        string drawScaleValue2 = scalePart2Array[0];
                        decimal drawScaleValue2nbr = Convert.ToDecimal(scalePart2Array[0]);
                        string drawScaleUnit2 = scalePart2Array[1];
                        string drawScaleValue2display = FractionConverter.Convert(drawScaleValue2nbr);

                        msgStr = msgStr + "  scale = " + drawScaleValue1display + " " + drawScaleUnit1 + " : " + drawScaleValue2display + " " + drawScaleUnit2 + "\n";
                    }
                    else
                    {
                        // For a non-imperial unit in a scaled drawing, the cell strings are
                        // printed exactly as Visio returned them.
                        msgStr = msgStr + "  scale = " + drawScale2 + " : " + drawScale1 + "\n";
                    }
                }
                else
                {
                    msgStr = msgStr + "  scale = " + drawScale2 + " : " + drawScale1 + "\n";
                }
                pageReportWindow.OutputText(msgStr);

                // Both names here are the values re-read after trimming. A page whose names
                // differed only by spaces, and that was fixed above, no longer reaches this
                // prompt.
                if (pageName != pageNameU)
                {
                    YNY2AllN2AllResult choiceResult = yesNoChoice.ShowMemoryDialog("This page's Name and NameU are different\n. Set both names to " + pageName + "?" + "\r" + "\r", "");
                    if (choiceResult == YNY2AllN2AllResult.YesNotChosen || choiceResult == YNY2AllN2AllResult.YesToAll)
                    {
                        // The current Name is copied into NameU, and NameU is then read back so
                        // the report shows the value Visio actually stored.
                        curDoc.Pages[i].NameU = curDoc.Pages[i].Name;
                        pageNameU = curDoc.Pages[i].NameU;
                        pageReportWindow.OutputText("  Updated page NameU = " + pageNameU + "\n");
                    }
                    else
                    {
                        pageReportWindow.OutputText("  This page's Name and NameU are different" + " - not updated\n");
                    }
                }
                // UIVisibility is read as text and converted to Int32. Any nonzero value counts as
                // invisible.
                if (Convert.ToInt32(curDoc.Pages[i].PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionObject, (Int16)VisRowIndices.visRowPage, (Int16)VisCellIndices.visPageUIVisibility).get_ResultStr("")) != 0)
                {
                    // A plain MessageBox has no "to all" option, so this question is asked
                    // separately for every invisible page.
                    if (MessageBox.Show("This page is set to Invisible. Make it visible?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // FormulaForceU writes even when the cell's formula is guarded. The "=0"
                        // formula replaces whatever expression was there.
                        curDoc.Pages[i].PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (Int16)VisRowIndices.visRowPage, (Int16)VisCellIndices.visPageUIVisibility).FormulaForceU = "=0";
                        pageReportWindow.OutputText("  page invisibility turned off\n");
                    }
                    else
                    {
                        pageReportWindow.OutputText("  page left as invisible\n");
                    }
                }
            } // for (int i = 1; i <= curDoc.Pages.Count; i++)

            // The two dialog objects are disposed only after every page has been processed, so
            // each one serves its prompts for the whole run.
            pageReportWindow.OutputText("Page report finished\n");
            pageReportWindow.EnableOutputSaveTextButton(true);
            yesNoChoice.Dispose();
            choice.Dispose();
        }
        #endregion Page report

        #region Page shape data report
        /// <summary>
        /// Lists every row of the active page sheet's local Shape Data section, with the cell name,
        /// local cell name, row name and universal row name of each row. It counts rows where a
        /// name pair differs and prints that count at the end.
        /// </summary>
        public static void PageShapeDataReport()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No page to analyse");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            OutputDialog pageReportWindow = new OutputDialog
            {
                Text = "Page shapedata report"
            };
            pageReportWindow.EnableExcelButton(false);
            pageReportWindow.EnableStopButton(false);
            pageReportWindow.EnableOutputSaveTextButton(false);
            pageReportWindow.Show();
            pageReportWindow.BringToFront();
            // Each row can add up to two problems, one for each mismatched pair. The casts keep
            // the Int16 type after each addition.
            Int16 problemCount = 0;

            // try/finally with no catch: an exception still propagates to the caller, but the
            // summary, the finished line and the save button are handled first.
            try
            {
                Shape pageSheet = Globals.ThisAddIn.Application.ActivePage.PageSheet;
                // visExistsLocally treats a section that is only inherited as absent, so such a
                // page produces a report with no rows.
                if (pageSheet.get_SectionExists((Int16)VisSectionIndices.visSectionProp, (Int16)VisExistsFlags.visExistsLocally) != 0)
                {
                    // Rows are 0-based, so the bound RowCount - 1 visits each row once. An empty
                    // section skips the loop entirely.
                    for (int i = 0; i <= pageSheet.get_RowCount((Int16)VisSectionIndices.visSectionProp) - 1; i++)
                    {
                        pageReportWindow.OutputTextnl(i.ToString() + ":");
                        // All four strings come from the Value cell of row i. Name and LocalName
                        // name the cell, for example "Prop.Row_1", while RowName and RowNameU name
                        // its row.
                        string shapeDataName = pageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionProp, (Int16)i, (Int16)VisCellIndices.visCustPropsValue).Name;
                        string shapeDataLocalName = pageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionProp, (Int16)i, (Int16)VisCellIndices.visCustPropsValue).LocalName;
                        string propName = pageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionProp, (Int16)i, (Int16)VisCellIndices.visCustPropsValue).RowName;
                        string propNameU = pageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionProp, (Int16)i, (Int16)VisCellIndices.visCustPropsValue).RowNameU;
                        pageReportWindow.OutputTextnl("  Name       = " + shapeDataName);
                        pageReportWindow.OutputTextnl("  LocalName = " + shapeDataLocalName);
                        pageReportWindow.OutputTextnl("  RowName   = " + propName);
                        pageReportWindow.OutputTextnl("  RowNameU  = " + propNameU);
                        if (shapeDataName != shapeDataLocalName)
                        {
                            pageReportWindow.OutputTextnl("  **** Name and LocalName are different ****");
                            problemCount = (Int16)(problemCount + 1);
                        }
                        if (propName != propNameU)
                        {
                            pageReportWindow.OutputTextnl("  **** RowName and RowNameU are different ****");
                            problemCount = (Int16)(problemCount + 1);
                        }
                    }
                }
            }
            finally
            {
                // One problem gets singular wording and more than one gets plural. Zero problems
                // print no count line at all.
                if (problemCount == 1)
                {
                    pageReportWindow.OutputTextnl("1 possible problem found.");
                }
                else if (problemCount > 0)
                {
                    pageReportWindow.OutputTextnl(problemCount.ToString() + " possible problems found.");
                }
                pageReportWindow.OutputTextnl("Page shapedata report finished");
                pageReportWindow.EnableOutputSaveTextButton(true);
            }
        }
        #endregion Page shape data report

        /// <summary>
        /// The compare commands differ only in the literal string passed, "THIS" or "CHOOSE", to
        /// PageCompare or PagePropertiesCompare.
        /// </summary>
        public static void ComparePages()
        {
            PageCompare.DoPageCompare("THIS");
        }

        public static void CompareOtherDocPages()
        {
            PageCompare.DoPageCompare("CHOOSE");
        }

        public static void ComparePageProperties()
        {
            PagePropertiesCompare.DoPagePropertiesCompare("THIS");
        }

        #region Compare page properties
        public static void CompareOtherDocPageProperties()
        {
            PagePropertiesCompare.DoPagePropertiesCompare("CHOOSE");
        }
        #endregion Compare page properties

        #region Generic page copy
        /// <summary>
        /// Copies origPage into newPage in a fixed order. First it adds the five sections found on
        /// the source with the same row counts. Then it copies row names and cell formulas section
        /// by section, rebuilds the layers, copies Background and the listed page cells, and
        /// finally moves all shapes through the clipboard. Rows must exist before the formula
        /// passes, because those passes write by row index. Failures are either ignored or
        /// collected in outputText, which is shown in an error window at the end. The active window
        /// and page are changed along the way.
        /// </summary>
        public static void GenericPageCopy(Page origPage, Page newPage)
        {
            string outputText;

            // visExistsAnywhere counts inherited sections too, so an inherited Shape Data section
            // is recreated locally on the new page.
            if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionProp, (short)VisExistsFlags.visExistsAnywhere) != 0)
            {
                Int16 propCount = origPage.PageSheet.get_RowCount((short)VisSectionIndices.visSectionProp);
                try
                {
                    // A failing AddSection is ignored, so the row step below is still attempted
                    // either way.
                    newPage.PageSheet.AddSection((short)VisSectionIndices.visSectionProp);
                }
                catch
                {}
                try
                {
                    // AddRows(section, 0, 0, count) inserts count rows at index 0 with row tag 0.
                    // A source with 3 rows gives rows 0 to 2 on the target, and any rows already
                    // there move down, which keeps indices 0 to count-1 for the copied data.
                    newPage.PageSheet.AddRows((short)VisSectionIndices.visSectionProp, 0, 0, propCount);
                }
                catch
                {}
            } 

            // The same section-and-rows preparation for User-defined cells.
            if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionUser, (short)VisExistsFlags.visExistsAnywhere) != 0)
            {
                Int16 udCount = origPage.PageSheet.get_RowCount((short)VisSectionIndices.visSectionUser);
                try
                {
                    newPage.PageSheet.AddSection((short)VisSectionIndices.visSectionUser);
                }
                catch
                {}
                try
                {
                    newPage.PageSheet.AddRows((short)VisSectionIndices.visSectionUser, 0, 0, udCount);
                }
                catch
                {}
            } 

            // The same preparation for the Actions section.
            if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionAction, (short)VisExistsFlags.visExistsAnywhere) != 0)
            {
                Int16 actionCount = origPage.PageSheet.get_RowCount((short)VisSectionIndices.visSectionAction);
                try
                {
                    newPage.PageSheet.AddSection((short)VisSectionIndices.visSectionAction);
                }
                catch
                {}
                try
                {
                    newPage.PageSheet.AddRows((short)VisSectionIndices.visSectionAction, 0, 0, actionCount);
                }
                catch
                {}
            } 

            // The same preparation for the Smart Tags section.
            if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionSmartTag, (short)VisExistsFlags.visExistsAnywhere) != 0)
            {
                Int16 stRowCount = origPage.PageSheet.get_RowCount((short)VisSectionIndices.visSectionSmartTag);
                try
                {
                    newPage.PageSheet.AddSection((short)VisSectionIndices.visSectionSmartTag);
                }
                catch 
                {}
                try
                {
                    newPage.PageSheet.AddRows((short)VisSectionIndices.visSectionSmartTag, 0, 0, stRowCount);
                }
                catch 
                {}
            } 

            // The same preparation for the Hyperlinks section.
            if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionHyperlink, (short)VisExistsFlags.visExistsAnywhere) != 0)
            {
                Int16 hyperlinkRowCount = origPage.PageSheet.get_RowCount((short)VisSectionIndices.visSectionHyperlink);
                try
                {
                    newPage.PageSheet.AddSection((short)VisSectionIndices.visSectionHyperlink);
                }
                catch
                {}
                try
                {
                    newPage.PageSheet.AddRows((short)VisSectionIndices.visSectionHyperlink, 0, 0, hyperlinkRowCount);
                }
                catch
                {}
            } 

            // -------- Section 243 Shape Data --------------------------
            string rowName1;
            // These holders are declared outside the loops and overwritten for each row and cell.
            string rowNameU1;
            string formula1;
            string formulaU1;

            // This check is repeated, so the copy pass runs only for a source section that the
            // preparation step above also saw.
            if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionProp, (short)VisExistsFlags.visExistsAnywhere) != 0)
            {
                Int16 rc0 = origPage.PageSheet.get_RowCount((short)VisSectionIndices.visSectionProp);

                // j walks the source rows 0 to rc0-1, the same indices the AddRows call created on
                // the target.
                for (int j = 0; j <= rc0 - 1; j++)
                {
                    // Row names are read through the row's Value cell. NameU is set before Name in
                    // one try, so if NameU fails, Name is not attempted for that row.
                    rowNameU1 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionProp, (short)j, (Int16)VisCellIndices.visCustPropsValue).RowNameU;
                    rowName1 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionProp, (short)j, (Int16)VisCellIndices.visCustPropsValue).RowName;

                    try
                    {
                        newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionProp, (short)j, (Int16)VisCellIndices.visCustPropsValue).RowNameU = rowNameU1;
                        newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionProp, (short)j, (Int16)VisCellIndices.visCustPropsValue).RowName = rowName1;
                    }
                    catch
                    {}

                    // The number of cells is taken from row 0 of the source section and applied to
                    // every row j. Cell index i runs from 0 to that count minus 1.
                    for (int i = 0; i <= origPage.PageSheet.get_RowsCellCount((short)VisSectionIndices.visSectionProp, 0) - 1; i++)
                    {
                        // Blank formulas, including whitespace-only ones that Trim empties, are
                        // skipped, so those target cells keep what they already had. The universal
                        // form is written first.
                        formulaU1 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionProp, (short)j, (short)i).FormulaU;
                        formulaU1 = formulaU1.Trim();
                        if (formulaU1 != "")
                        {
                            try
                            {
                                newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionProp, (short)j, (short)i).FormulaU = formulaU1;
                            }
                            catch
                            {}
                        }

                        // The local formula is written after the universal one into the same cell.
                        // When both forms are identical, the second write simply repeats the
                        // first.
                        formula1 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionProp, (short)j, (short)i).Formula;
                        formula1 = formula1.Trim();
                        if (formula1 != "")
                        {
                            try
                            {
                                newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionProp, (short)j, (short)i).Formula = formula1;
                            }
                            catch
                            {}
                        }
                    }
                }
            }

            // -------- Layers
            outputText = "";

            // Layer i of the target is addressed by the same index i as the source. The copied
            // attributes land on the matching layer only while the target's layers line up one for
            // one with the source's, as on a page with no layers of its own.
            if (origPage.Layers.Count > 0)
            {
                for (Int16 i = 1; i <= origPage.Layers.Count; i++)
                {
                    try
                    {
                        // A blank universal name and a failed read both add a "has no name" line.
                        // In either case the layer is still created below.
                        if (origPage.Layers[i][(Int16)VisCellIndices.visLayerNameUniv].get_ResultStr("") == "")
                        {
                            outputText = outputText + "Layer " + i.ToString() + " has no name\n";
                        }
                    }
                    catch
                    {
                        outputText = outputText + "Layer " + i.ToString() + " has no name\n";
                    }
                    try
                    {
                        // The layer is added under its universal name. If that throws, a layer
                        // named after its index, for example "3", is added instead, keeping the
                        // index alignment for the steps that follow.
                        newPage.Layers.Add(origPage.Layers[i][(Int16)VisCellIndices.visLayerNameUniv].get_ResultStr(""));
                    }
                    catch
                    {
                        // This fallback Add is not inside a try, so an exception here leaves
                        // GenericPageCopy.
                        newPage.Layers.Add(i.ToString());
                    }
                    try
                    {
                        // NameU and Name are set in separate tries, each reporting its own
                        // failure, so one failing does not block the other.
                        newPage.Layers[i].NameU = origPage.Layers[i][(Int16)VisCellIndices.visLayerNameUniv].get_ResultStr("");
                    }
                    catch
                    {
                        outputText = outputText + " failed to nameU layer " + origPage.Layers[i][(Int16)VisCellIndices.visLayerNameUniv].get_ResultStr("") + "\n";
                    }
                    try
                    {
                        newPage.Layers[i].Name = origPage.Layers[i][(Int16)VisCellIndices.visLayerName].get_ResultStr("");
                    }
                    catch
                    {
                        outputText = outputText + " failed to name layer " + origPage.Layers[i][(Int16)VisCellIndices.visLayerName].get_ResultStr("") + "\n";
                    }
                    try
                    {
                        // All ten layer cells (active, color, transparency, glue, lock, name,
                        // print, snap, status, visible) are copied as local formulas in one try.
                        // The first cell that fails skips the rest for that layer and adds a
                        // single report line.
                        newPage.Layers[i][(Int16)VisCellIndices.visLayerActive].Formula = origPage.Layers[i][(Int16)VisCellIndices.visLayerActive].Formula;
                        newPage.Layers[i][(Int16)VisCellIndices.visLayerColor].Formula = origPage.Layers[i][(Int16)VisCellIndices.visLayerColor].Formula;
                        newPage.Layers[i][(Int16)VisCellIndices.visLayerColorTrans].Formula = origPage.Layers[i][(Int16)VisCellIndices.visLayerColorTrans].Formula;
                        newPage.Layers[i][(Int16)VisCellIndices.visLayerGlue].Formula = origPage.Layers[i][(Int16)VisCellIndices.visLayerGlue].Formula;
                        newPage.Layers[i][(Int16)VisCellIndices.visLayerLock].Formula = origPage.Layers[i][(Int16)VisCellIndices.visLayerLock].Formula;
                        newPage.Layers[i][(Int16)VisCellIndices.visLayerName].Formula = origPage.Layers[i][(Int16)VisCellIndices.visLayerName].Formula;
                        newPage.Layers[i][(Int16)VisCellIndices.visLayerPrint].Formula = origPage.Layers[i][(Int16)VisCellIndices.visLayerPrint].Formula;
                        newPage.Layers[i][(Int16)VisCellIndices.visLayerSnap].Formula = origPage.Layers[i][(Int16)VisCellIndices.visLayerSnap].Formula;
                        newPage.Layers[i][(Int16)VisCellIndices.visLayerStatus].Formula = origPage.Layers[i][(Int16)VisCellIndices.visLayerStatus].Formula;
                        newPage.Layers[i][(Int16)VisCellIndices.visLayerVisible].Formula = origPage.Layers[i][(Int16)VisCellIndices.visLayerVisible].Formula;
                    }
                    catch
                    {
                        outputText = outputText + "  failed to copy layer attribute on layer " + origPage.Layers[i][(Int16)VisCellIndices.visLayerName].get_ResultStr("") + "\n";
                    }
                } // for (Int16 i = 1; i <= origPage.Layers.Count; i++)
            } // if (origPage.Layers.Count > 0)

            // -------- Section 242 User-defined cells
            string rowName3;
            string rowNameU3;
            string formula3;
            string formulaU3;

            // User-defined rows follow the same name-then-formula pattern as the shape data pass.
            if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionUser, (short)VisExistsFlags.visExistsAnywhere) != 0)
            {
                Int16 userRowCount = origPage.PageSheet.get_RowCount((short)VisSectionIndices.visSectionUser);

                for (int j = 0; j <= userRowCount - 1; j++)
                {
                    // Row names are read through each row's Value cell.
                    rowNameU3 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionUser, (short)j, (Int16)VisCellIndices.visUserValue).RowNameU;
                    rowName3 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionUser, (short)j, (Int16)VisCellIndices.visUserValue).RowName;
                    try
                    {
                        newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionUser, (short)j, (Int16)VisCellIndices.visUserValue).RowNameU = rowNameU3;
                        newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionUser, (short)j, (Int16)VisCellIndices.visUserValue).RowName = rowName3;
                    }
                    catch
                    {}
                    for (int i = 0; i <= origPage.PageSheet.get_RowsCellCount((short)VisSectionIndices.visSectionUser, 0) - 1; i++)
                    {
                        formulaU3 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionUser, (short)j, (short)i).FormulaU;
                        formulaU3 = formulaU3.Trim();
                        if (formulaU3 != "")
                        {
                            try
                            {
                                newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionUser, (short)j, (short)i).FormulaU = formulaU3;
                            }
                            catch
                            {}
                        }

                        formula3 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionUser, (short)j, (short)i).Formula;
                        formula3 = formula3.Trim();
                        if (formula3 != "")
                        {
                            try
                            {
                                newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionUser, (short)j, (short)i).Formula = formula3;
                            }
                            catch
                            {}
                        }
                    }
                }
            }

            // -------- Section 240 Actions
            string rowName5;
            string rowNameU5;
            string formula5;
            string formulaU5;

            // Action rows follow the same pattern.
            if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionAction, (short)VisExistsFlags.visExistsAnywhere) != 0)
            {
                Int16 aCount = origPage.PageSheet.get_RowCount((short)VisSectionIndices.visSectionAction);

                for (int j = 0; j <= aCount - 1; j++)
                {
                    // Action row names are read through each row's Action cell.
                    rowNameU5 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionAction, (short)j, (Int16)VisCellIndices.visActionAction).RowNameU;
                    rowName5 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionAction, (short)j, (Int16)VisCellIndices.visActionAction).RowName;
                    try
                    {
                        newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionAction, (short)j, (Int16)VisCellIndices.visActionAction).RowNameU = rowNameU5;
                        newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionAction, (short)j, (Int16)VisCellIndices.visActionAction).RowName = rowName5;
                    }
                    catch
                    {}
                    for (int i = 0; i <= origPage.PageSheet.get_RowsCellCount((short)VisSectionIndices.visSectionAction, 0) - 1; i++)
                    {
                        formulaU5 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionAction, (short)j, (short)i).FormulaU;
                        formulaU5 = formulaU5.Trim();
                        if (formulaU5 != "")
                        {
                            try
                            {
                                newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionAction, (short)j, (short)i).FormulaU = formulaU5;
                            }
                            catch
                            {}
                        }

                        formula5 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionAction, (short)j, (short)i).Formula;
                        formula5 = formula5.Trim();
                        if (formula5 != "")
                        {
                            try
                            {
                                newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionAction, (short)j, (short)i).Formula = formula5;
                            }
                            catch
                            {}
                        }
                    }
                }
            }
            // ------- Section 247 Smart tags
            string rowName6;
            string rowNameU6;
            string formula6;
            string formulaU6;

            // Smart tag rows follow the same pattern.
            if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionSmartTag, (short)VisExistsFlags.visExistsAnywhere) != 0)
            {
                Int16 stRC = origPage.PageSheet.get_RowCount((short)VisSectionIndices.visSectionSmartTag);

                for (int j = 0; j <= stRC - 1; j++)
                {
                    // Smart tag row names are read through each row's Name cell.
                    rowNameU6 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionSmartTag, (short)j, (Int16)VisCellIndices.visSmartTagName).RowNameU;
                    rowName6 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionSmartTag, (short)j, (Int16)VisCellIndices.visSmartTagName).RowName;
                    try
                    {
                        newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionSmartTag, (short)j, (Int16)VisCellIndices.visSmartTagName).RowNameU = rowNameU6;
                        newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionSmartTag, (short)j, (Int16)VisCellIndices.visSmartTagName).RowName = rowName6;
                    }
                    catch
                    {}
                    for (int i = 0; i <= origPage.PageSheet.get_RowsCellCount((short)VisSectionIndices.visSectionSmartTag, 0) - 1; i++)
                    {
                        formulaU6 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionSmartTag, (short)j, (short)i).FormulaU;
                        formulaU6 = formulaU6.Trim();
                        if (formulaU6 != "")
                        {
                            try
                            {
                                newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionSmartTag, (short)j, (short)i).FormulaU = formulaU6;
                            }
                            catch
                            {}
                        }

                        formula6 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionSmartTag, (short)j, (short)i).Formula;
                        formula6 = formula6.Trim();
                        if (formula6 != "")
                        {
                            try
                            {
                                newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionSmartTag, (short)j, (short)i).Formula = formula6;
                            }
                            catch
                            {}
                        }
                    }
                }
            } // if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionSmartTag, (short)VisExistsFlags.visExistsAnywhere) != 0)

            // --------- Section 244 hyperlinks
            string rowName7;
            string rowNameU7;
            string formula7;
            string formulaU7;

            // Hyperlink rows follow the same pattern.
            if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionHyperlink, (short)VisExistsFlags.visExistsAnywhere) != 0)
            {
                Int16 hyperlinkRowCount = origPage.PageSheet.get_RowCount((short)VisSectionIndices.visSectionHyperlink);

                for (int j = 0; j <= hyperlinkRowCount - 1; j++)
                {
                    // Hyperlink row names are read through each row's Description cell.
                    rowNameU7 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionHyperlink, (short)j, (Int16)VisCellIndices.visHLinkDescription).RowNameU;
                    rowName7 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionHyperlink, (short)j, (Int16)VisCellIndices.visHLinkDescription).RowName;
                    try
                    {
                        newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionHyperlink, (short)j, (Int16)VisCellIndices.visHLinkDescription).RowNameU = rowNameU7;
                        newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionHyperlink, (short)j, (Int16)VisCellIndices.visHLinkDescription).RowName = rowName7;
                    }
                    catch
                    {}
                    for (int i = 0; i <= origPage.PageSheet.get_RowsCellCount((short)VisSectionIndices.visSectionHyperlink, 0) - 1; i++)
                    {
                        formulaU7 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionHyperlink, (short)j, (short)i).FormulaU;
                        formulaU7 = formulaU7.Trim();
                        if (formulaU7 != "")
                        {
                            try
                            {
                                newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionHyperlink, (short)j, (short)i).FormulaU = formulaU7;
                            }
                            catch
                            {}
                        }

                        formula7 = origPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionHyperlink, (short)j, (short)i).Formula;
                        formula7 = formula7.Trim();
                        if (formula7 != "")
                        {
                            try
                            {
                                newPage.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionHyperlink, (short)j, (short)i).Formula = formula7;
                            }
                            catch
                            {}
                        }
                    }
                }
            } // if (origPage.PageSheet.get_SectionExists((short)VisSectionIndices.visSectionHyperlink, (short)VisExistsFlags.visExistsAnywhere) != 0)

            // Copies only the background flag, so a copy of a background page is itself a
            // background page.
            newPage.Background = origPage.Background;

            // For each listed cell, the universal formula is copied with FormulaForceU and then
            // the local formula with FormulaForce, so guarded cells are overwritten too. Each half
            // that fails adds its own line, so a name that fails both ways produces two lines.
            foreach (string propName in pagePropertiesToCopy)
            {
                try
                {
                    // The source read shares the try with the target write, so a cell the source
                    // lacks is reported the same way as one the target rejects.
                    string formulaU8 = origPage.PageSheet.get_CellsU(propName).FormulaU;
                    newPage.PageSheet.get_CellsU(propName).FormulaForceU = formulaU8;
                }
                catch
                {
                    outputText = outputText + "**** Exception copying page property " + propName + ".FormulaU" + "\n";
                }
                try 
                {
                    string formula8 = origPage.PageSheet.get_CellsU(propName).Formula;
                    // This second write sets the same cell again through its local formula.
                    // Whatever it stores is the value left in place.
                    newPage.PageSheet.get_CellsU(propName).FormulaForce = formula8;
                }
                catch
                {
                    outputText = outputText + "**** Exception copying page property " + propName + ".Formula" + "\n";
                }
            }

            // --------- Visio page cells introduced in Visio 2016
            if (Convert.ToUInt32(ELRITRA_Registry.GetELRITRARegistry("Misc", "VisioVersion", "1")) >= 16)
            {
                // The version string is parsed with Convert.ToUInt32. If the read yields its
                // default "1", this loop is skipped.
                foreach (string propName in pagePropertiesToCopy2016)
                {
                    try
                    {
                        string formulaU8 = origPage.PageSheet.get_CellsU(propName).FormulaU;
                        newPage.PageSheet.get_CellsU(propName).FormulaForceU = formulaU8;
                    }
                    catch
                    {
                        outputText = outputText + "**** Exception copying page property " + propName + ".FormulaU" + "\n";
                    }
                    try
                    {
                        string formula8 = origPage.PageSheet.get_CellsU(propName).Formula;
                        newPage.PageSheet.get_CellsU(propName).FormulaForce = formula8;
                    }
                    catch
                    {
                        outputText = outputText + "**** Exception copying page property " + propName + ".Formula" + "\n";
                    } 
                } // foreach (string propName in pagePropertiesToCopy2016)
            } // if (Convert.ToUInt32(ELRITRA_Registry.GetELRITRARegistry("Misc", "VisioVersion", "1")) >= 16)

            // copy the contents of the original page, and paste them onto the new page

            Int16 wD = 0;
            // Both window indices stay 0 when no open window shows the matching document, and the
            // activation below is then attempted with index 0.
            Int16 winD = 0;

            // search for the original doc window index (in the Windows coll)
            for (int i = 1; i <= Globals.ThisAddIn.Application.Windows.Count; i++)
            {
                // Windows are matched by the document's FullName, and the first match wins. When
                // source and target pages are in the same document, wD and winD are equal.
                if (Globals.ThisAddIn.Application.Windows[(short)i].Document.FullName == origPage.Document.FullName)
                {
                    wD = (short)i;
                    break;
                }
            } // for (int i = 1; i <= Globals.ThisAddIn.Application.Windows.Count; i++)

            // The same search is made for the document that owns newPage.
            for (int i = 1; i <= Globals.ThisAddIn.Application.Windows.Count; i++)
            {
                if (Globals.ThisAddIn.Application.Windows[(short)i].Document.FullName == newPage.Document.FullName)
                {
                    winD = (short)i;
                    break;
                }
            }

            // Each clipboard step runs only if the step before it succeeded: activate the source
            // window, show origPage, select all, copy, activate the target window, show newPage,
            // paste. A failure adds a line naming the step that broke, except a failed SelectAll,
            // which is silent.
            try
            {
                Globals.ThisAddIn.Application.Windows[wD].Activate();
                try
                {
                    // Setting the window's Page switches the view to the source page, so SelectAll
                    // and Copy act on that page's shapes.
                    Globals.ThisAddIn.Application.ActiveWindow.Page = origPage;
                    try
                    {
                        // Selects every shape on the source page, and that selection is what gets
                        // copied to the clipboard.
                        Globals.ThisAddIn.Application.ActiveWindow.SelectAll();
                        try
                        {
                            ((IVSelection)Globals.ThisAddIn.Application.ActiveWindow.Selection).Copy();
                            // Copy puts the selection on the system clipboard. Anything else
                            // placed on the clipboard before the paste below would replace it.
                            try
                            {
                                // Paste onto the new page - must make that window active first!
                                Globals.ThisAddIn.Application.Windows[winD].Activate();
                                try
                                {
                                    // The target window is switched to newPage before Paste is
                                    // called on the page object.
                                    Globals.ThisAddIn.Application.ActiveWindow.Page = newPage;
                                    try
                                    {
                                        ((IVPage)newPage).Paste();
                                    }
                                    catch
                                    {
                                        outputText = outputText + "**** Exception pasting all shapes onto page " + newPage.Name + "\n";
                                    }
                                }
                                catch
                                {
                                    outputText = outputText + "**** Exception setting active window to page " + newPage.Name + "\n";
                                }
                            }
                            catch
                            {
                                outputText = outputText + "**** Exception activating document " + newPage.Document.Name + "\n";
                            }
                        }
                        catch
                        {
                            outputText = outputText + "**** Exception copying all shapes from page " + origPage.Name + "\n";
                        }
                    }
                    catch
                    {}
                }
                catch
                {
                    outputText = outputText + "**** Exception setting active window to page " + origPage.Name + "\n";
                }
            }
            catch
            {
                outputText = outputText + "**** Exception activating document " + origPage.Document.Name + "\n";
            }

            origPage.Shapes.Count.ToString();

            // Lines gathered from every stage end up in one window, created only when something
            // was recorded. It opens modeless with saving already enabled.
            if (outputText != "")
            {
                OutputDialog display = new OutputDialog
                {
                    Text = "Error report"
                };
                display.EnableExcelButton(false);
                display.EnableStopButton(false);
                display.EnableOutputSaveTextButton(true);
                display.OutputTextnl(outputText);
                display.Show();
                display.BringToFront();
            }
        }
        #endregion Generic page copy

        #region Add new page
        /// <summary>
        /// Asks for a page count and adds that many pages to the active document as a single undo
        /// step.
        /// </summary>
        public static void AddNewPages()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to add pages to.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            AskHowManyPagesForm askHowMany = new AskHowManyPagesForm();
            if (askHowMany.ShowDialog() == DialogResult.OK)
            {
                // The form's string is parsed with Convert.ToInt16 and stored in an int. A count
                // of zero or less skips the adding entirely.
                int howMany = Convert.ToInt16(askHowMany.GetHowManyString());
                askHowMany.Close();
                if (howMany > 0)
                {
                    // All the additions form one undo step named "Add pages". EndUndoScope with
                    // true keeps them.
                    int undoScopeID1 = Globals.ThisAddIn.Application.BeginUndoScope("Add pages");
                    for (int i = 1; i <= howMany; i++)
                    {
                        Globals.ThisAddIn.Application.ActiveDocument.Pages.Add();
                    }
                    Globals.ThisAddIn.Application.EndUndoScope(undoScopeID1, true);
                }
            }
            else
            {
                askHowMany.Close();
            }
        }
        #endregion Add new page

        #region List goto page
        /// <summary>
        /// Only the presence of an active document is checked before the goto-page list opens.
        /// </summary>
        public static void ListGotoPages()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                System.Windows.Forms.MessageBox.Show("No document to go to.");
                return;
            }
            GotoListDocuments.DoGotoPage();
        }
        #endregion List goto page

        #region Rename page
        /// <summary>
        /// Renaming is handled entirely by RenameMultiplePages after the same document check.
        /// </summary>
        public static void RenamePages()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to rename.");
                return;
            }
            RenameMultiplePages.DoRenameMultiplePages();
        }
        #endregion Rename page

        #region Page hyperlink report
        /// <summary>
        /// The report and check commands share one Hyperlinks routine and differ only in the flag
        /// they pass, false here and true in HyperlinkCheckCurrentPage.
        /// </summary>
        public static void HyperlinkReportCurrentPage()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to check.");
                return;
            }
            Hyperlinks.DoPageHyperlinkReport(false);
        }

        public static void HyperlinkCheckCurrentPage()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to check.");
                return;
            }
            Hyperlinks.DoPageHyperlinkReport(true);
        }
        #endregion Page hyperlink report

        #region Page Layers report
        /// <summary>
        /// Lists each layer of the active page with its Name and NameU and notes any pair that
        /// differs.
        /// </summary>
        public static void PageLayersReport()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to check.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            OutputDialog report = new OutputDialog
            {
                Text = "Page layers Report"
            };
            report.EnableExcelButton(false);
            report.EnableStopButton(false);
            report.EnableOutputSaveTextButton(false);
            report.Show();
            report.BringToFront();

            // Enumerate layers for the current drawing page
            Page pag = Globals.ThisAddIn.Application.ActivePage;
            // Layer data is read from the active page at the moment the report starts.
            report.OutputTextnl("Page " + pag.Name);
            // One layer gets singular wording. Any other count, zero included, prints as "There
            // are n layers on this page".
            int count = pag.Layers.Count;
            if (count == 1)
            {
                report.OutputTextnl("  There is one layer on this page");
            }
            else
            {
                report.OutputTextnl("  There are " + Convert.ToString(count) + " layers on this page");
            }
            // Layers are 1-based, so i runs from 1 to count. With zero layers the loop body never
            // runs.
            for (int i = 1; i <= count; i++)
            {
                report.OutputTextnl("  Layer:  " + Convert.ToString(i));
                string name = pag.Layers[i].Name;
                string nameU = pag.Layers[i].NameU;
                report.OutputTextnl("    Name:  " + name);
                report.OutputTextnl("    NameU:  " + nameU);
                // When exactly one of the pair is blank, the report repeats the pair with the
                // blank value filled from the other one. When both are non-blank but differ, a
                // single line is printed instead.
                if (name != nameU)
                {
                    if (name == "")
                    {
                        name = nameU;
                        report.OutputTextnl("    layer name is blank - name has been set to the layer nameU");
                        report.OutputTextnl("    Name:  " + name);
                        report.OutputTextnl("    NameU:  " + nameU);
                    }
                    else if (nameU == "")
                    {
                        nameU = name;
                        report.OutputTextnl("    layer nameU is blank - name has been set to the layer name");
                        report.OutputTextnl("    Name:  " + name);
                        report.OutputTextnl("    NameU:  " + nameU);
                    }
                    else 
                    {
                         report.OutputTextnl("    layer name and nameU are different");
                    }
                }
            } // for (int i = 1; i <= count; i++)
            report.OutputTextnl("Page layer report finished.");
            report.EnableOutputSaveTextButton(true);
        }
        #endregion Page Layers report

        #region Page convert comments to textboxes
        /// <summary>
        /// Convert comments to text boxes.  Use for Visio versions before Visio 2013.  
        /// </summary>
        /// <param name="pagObj">the page to do convert comments on</param>
        public static void PageConvertCommentsToTextBoxesPre2013(Page pagObj)
        {
            // RowCount of the annotation section. A count of zero skips the loop.
            Int16 rCount = pagObj.PageSheet.get_RowCount((Int16)VisSectionIndices.visSectionAnnotation);
            if (rCount > 0)
            {
                // i runs from 1 to rCount while annotation rows are 0-based, hence i - 1 in every
                // lookup; for rCount 2 the loop reads rows 0 and 1.
                for (int i = 1; i <= rCount; i++)
                {
                    // The positions are kept as result strings and later written back as "=" plus
                    // that string, so a result such as "2 in" becomes the formula "=2 in".
                    string xPos = pagObj.PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionAnnotation, (Int16)(i - 1), (Int16)VisCellIndices.visAnnotationX).get_ResultStr("");
                    string yPos = pagObj.PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionAnnotation, (Int16)(i - 1), (Int16)VisCellIndices.visAnnotationY).get_ResultStr("");
                    string text1 = pagObj.PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionAnnotation, (Int16)(i - 1), (Int16)VisCellIndices.visAnnotationComment).get_ResultStr("");
                    string dateTxt = pagObj.PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionAnnotation, (Int16)(i - 1), (Int16)VisCellIndices.visAnnotationDate).get_ResultStr("");
                    // The reviewer ID is 1-based and is looked up as document sheet reviewer row
                    // reviewerID-1. For example, ID 2 reads reviewer row 1.
                    int reviewerID = Convert.ToInt16(pagObj.PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionAnnotation, (Int16)(i - 1), (Int16)VisCellIndices.visAnnotationReviewerID).ResultIU);
                    // The reviewer's name is read from the document sheet, not the page sheet, so
                    // every page of the document shares the same reviewer rows.
                    string reviewerName = pagObj.Document.DocumentSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionReviewer, (Int16)(reviewerID - 1), (Int16)VisCellIndices.visReviewerName).get_ResultStr("");

                    // A 1-by-1 rectangle is drawn at the origin in internal units. Only its pin
                    // cells are changed afterwards, so every box keeps that size.
                    Shape newbox = pagObj.DrawRectangle(0.0, 0.0, 1.0, 1.0);
                    // Date, reviewer name and comment text go on three separate lines of the box.
                    newbox.Text = dateTxt + "\n" + reviewerName + "\n" + text1;
                    // LocPin at Width*0 and Height*1 puts the pin at the box's top-left corner, so
                    // PinX and PinY place that corner on the comment position and the box extends
                    // down and to the right of it.
                    newbox.get_CellsU("LocPinX").Formula = "=Width*0";
                    newbox.get_CellsU("LocPinY").Formula = "=Height*1";
                    newbox.get_CellsU("PinX").Formula = "=" + xPos;
                    newbox.get_CellsU("PinY").Formula = "=" + yPos;
                } // for (int i = 1; i <= rCount; i++)
            } // if (rCount > 0)
        }

        /// <summary>
        /// Convert comments to text boxes.  Use for Visio 2013 and later.  
        /// </summary>
        /// <param name="pagObj">the page to do convert on</param>
        public static void PageConvertCommentsToTextBoxesPost2013(Page pagObj)
        {
            // Comments is a 1-based collection. Its count is read once, so boxes added to the page
            // do not change the loop bound.
            int cCount = pagObj.Comments.Count; 
            if (cCount > 0)
            {
                Comment opComment;
                for (int i = 1; i <= cCount; i++)
                {
                    opComment = pagObj.Comments[i];
                    string hPos = "";
                    string vPos = "";
                    Shape associatedObject;
                    // When AssociatedObject is a Shape, the box goes at that shape's pin. For any
                    // other object "as Shape" yields null, the cell read throws, and the catch
                    // takes over.
                    try
                    {
                        associatedObject = opComment.AssociatedObject as Shape;
                        hPos = associatedObject.get_CellsU("PinX").get_ResultStr("");
                        vPos = associatedObject.get_CellsU("PinY").get_ResultStr("");
                    }
                    catch
                    {
                        try  // Associated object is not a Shape, but still an object
                        {
                            // If AssociatedObject can be read, the box is placed at X equal to the
                            // comment's index and Y of 0; the third comment gets "=3" and "=0". If
                            // the read also throws, both positions stay empty.
                            _ = opComment.AssociatedObject;
                            hPos = i.ToString();
                            vPos = "0";
                        }
                        catch
                        {
                        }
                    }
                    string text1 = opComment.Text;
                    // Convert.ToString formats EditDate using the current culture.
                    String dateTxt = Convert.ToString(opComment.EditDate);
                    string authorName = opComment.AuthorName;
                    // The box is drawn and filled the same way as in the pre-2013 path, with the
                    // author name in the reviewer's place.
                    Shape newbox = pagObj.DrawRectangle(0.0, 0.0, 1.0, 1.0);
                    newbox.Text = dateTxt + "\n" + authorName + "\n" + text1;
                    newbox.get_CellsU("LocPinX").Formula = "=Width*0";
                    newbox.get_CellsU("LocPinY").Formula = "=Height*1";
                    newbox.get_CellsU("PinX").Formula = "=" + hPos;
                    newbox.get_CellsU("PinY").Formula = "=" + vPos;
                } // for (int i = 1; i <= cCount; i++)
            } // if (cCount > 0)
        }

        /// <summary>
        /// Convert comments to shapes with text boxes.  Set up the shape near the position where the comment was at.  
        /// </summary>
        public static void PageConvertCommentsToTextBoxes()
        {
            // The version string is read before the document check and parsed as UInt32. 14 or
            // lower takes the annotation-section path, and anything higher takes the Comments
            // path.
            string vVersion = ELRITRA_Registry.GetELRITRARegistry("Misc", "VisioVersion", "1");

            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to check.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            // Only the active page is converted. Comments on other pages are left as they are.
            Page pagObj = Globals.ThisAddIn.Application.ActivePage;

            if (Convert.ToUInt32(vVersion) <= 14)  //Pre-Visio 2013
            {
                // The annotation path runs only when the section exists on the page, whether local
                // or inherited.
                if (pagObj.PageSheet.get_SectionExists((Int16)VisSectionIndices.visSectionAnnotation, (Int16)VisExistsFlags.visExistsAnywhere) != 0)
                {
                    // The whole conversion is one undo step. It is ended also when the inner call
                    // throws.
                    int undoScopeID1 = Globals.ThisAddIn.Application.BeginUndoScope("Convert page comments to text boxes");
                    try
                    {
                        PageConvertCommentsToTextBoxesPre2013(pagObj);
                    }
                    finally
                    {
                        Globals.ThisAddIn.Application.EndUndoScope(undoScopeID1, true);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("No comments to convert.");
                }
            }
            else  // post-Visio 2013 
            {
                // On the newer path the Comments count alone decides whether there is anything to
                // convert.
                if (pagObj.Comments.Count > 0)
                {
                    int undoScopeID1 = Globals.ThisAddIn.Application.BeginUndoScope("Convert page comments to text boxes");
                    try
                    {
                        PageConvertCommentsToTextBoxesPost2013(pagObj);
                    }
                    finally
                    {
                        Globals.ThisAddIn.Application.EndUndoScope(undoScopeID1, true);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("No comments to convert.");
                }
            }
            // "Done." appears after either branch, including right after a "No comments to
            // convert." message.
            System.Windows.Forms.MessageBox.Show("Done.");
        }
        #endregion Page convert comments to textboxes

        #region Page comments report
        /// <summary>
        /// Writes every comment on the active page into a report window. It uses the Comments
        /// collection when VisioVersion is above 14 and the page sheet's annotation rows otherwise.
        /// </summary>
        public static void PageCommentsReport()
        {
            string vVersion = ELRITRA_Registry.GetELRITRARegistry("Misc", "VisioVersion", "1");

            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to check.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            OutputDialog report = new OutputDialog
            {
                Text = "Page comments Report"
            };
            report.EnableExcelButton(false);
            report.EnableStopButton(false);
            report.EnableOutputSaveTextButton(false);
            report.Show();
            report.BringToFront();
            // Needed only on the annotation path, where reviewer names are looked up in this
            // document's sheet.
            Document doc12 = Globals.ThisAddIn.Application.ActiveDocument;
            Page pag = Globals.ThisAddIn.Application.ActivePage;
            
            if (Convert.ToUInt32(vVersion) > 14)  // post-Visio 2013
            {
                if (pag.Comments.Count > 0)
                {
                    report.OutputTextnl("Comments: " + pag.Comments.Count.ToString());
                    // Count is re-read on each pass; nothing in the loop adds or removes comments.
                    for (int i = 1; i <= pag.Comments.Count; i++)
                    {
                        Comment comment = pag.Comments[i];
                        report.OutputTextnl(i.ToString());
                        report.OutputTextnl("Author: " + comment.AuthorName);
                        report.OutputTextnl("Author initials: " + comment.AuthorInitials);
                        report.OutputTextnl("Create date: " + comment.CreateDate.ToString());
                        report.OutputTextnl("Edit date: " + comment.EditDate.ToString());
                        report.OutputTextnl("Comment text: " + comment.Text);
                        // Two independent tries. For a page comment the cast to Shape yields null
                        // and shp.ID throws before anything is printed; for a shape comment the
                        // Page block fails the same way. Each comment therefore gets only the
                        // block that matches its owner.
                        try
                        {
                            Shape shp = comment.AssociatedObject as Shape;
                            report.OutputTextnl("Associated shape ID: " + shp.ID.ToString());
                            report.OutputTextnl("Associated shape name: " + shp.Name);
                            report.OutputTextnl("Associated shape nameU: " + shp.NameU);
                            report.OutputTextnl("Associated shape text: " + shp.Text);
                        }
                        catch
                        {}
                        try
                        {
                            Page pg = comment.AssociatedObject as Page;
                            report.OutputTextnl("Associated page ID: " + pg.ID.ToString());
                            report.OutputTextnl("Associated page name: " + pg.Name);
                            report.OutputTextnl("Associated page nameU: " + pg.NameU);
                        }
                        catch
                        {}
                    } // for (int i = 1; i <= pag.Comments.Count; i++)
                } // if (pag.Comments.Count > 0)
            }
            else // Pre-Visio 2013
            {
                if (pag.PageSheet.get_SectionExists((Int16)VisSectionIndices.visSectionAnnotation, (Int16)VisExistsFlags.visExistsAnywhere) != 0)
                {
                    // Annotation rows are read by i - 1, as in the pre-2013 conversion, including
                    // its reviewer lookup.
                    Int16 rCount = pag.PageSheet.get_RowCount((Int16)VisSectionIndices.visSectionAnnotation);
                    if (rCount > 0)
                    {
                        for (int i = 1; i <= rCount; i++)
                        {
                            string text1 = pag.PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionAnnotation, (Int16)(i - 1), (Int16)VisCellIndices.visAnnotationComment).get_ResultStr("");
                            string dateTxt = pag.PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionAnnotation, (Int16)(i - 1), (Int16)VisCellIndices.visAnnotationDate).get_ResultStr("");
                            Int16 reviewerID = Convert.ToInt16(pag.PageSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionAnnotation, (Int16)(i - 1), (Int16)VisCellIndices.visAnnotationReviewerID).ResultIU);
                            string reviewerName = doc12.DocumentSheet.get_CellsSRC((Int16)VisSectionIndices.visSectionReviewer, (Int16)(reviewerID - 1), (Int16)VisCellIndices.visReviewerName).get_ResultStr("");
                            // Date and reviewer are printed on one line, followed by the comment
                            // text on the next.
                            report.OutputTextnl(dateTxt + " " + reviewerName);
                            report.OutputTextnl(text1);
                        } // for (int i = 1; i <= rCount; i++)
                    } // if (rCount > 0)
                }
            }
            report.OutputTextnl("Page comments report finished.");
            report.EnableOutputSaveTextButton(true);
        }
        #endregion Page comments report

        #region Import multiple images each to new page
        /// <summary>
        /// Imports each chosen file onto its own page of the active document, optionally naming
        /// each page after its file.
        /// </summary>
        public static void ImportImagesEachToNewPageButton()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No document to import into.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            ImportImagesForm importImagesDialog = new ImportImagesForm();
            // Method 1 is preselected in the form and is also the fallback used when page naming
            // is switched off.
            importImagesDialog.SetPageNamingMethod(1);
            if (importImagesDialog.ShowDialog() == DialogResult.OK)
            {
                bool usePageNames = importImagesDialog.GetPageNamingBool();
                // pageNamingMethod 0 uses the file name with its extension and 1 without, so
                // "photo.png" gives "photo.png" or "photo". Any other value leaves pgName empty.
                int pageNamingMethod = 1;
                if (usePageNames)
                {
                    pageNamingMethod = importImagesDialog.GetPageNamingMethod();
                }
                OpenFileDialog importFiles = new OpenFileDialog
                {
                    Multiselect = true,
                    Title = "Files to import"
                };
                if (importFiles.ShowDialog() == DialogResult.OK)
                {
                    Document doc10 = Globals.ThisAddIn.Application.ActiveDocument;
                    // curPage starts as the active page and is replaced each time a new page is
                    // added.
                    Page curPage = Globals.ThisAddIn.Application.ActivePage;
                    foreach (string selectedFile in importFiles.FileNames)
                    {
                        try
                        {
                            // A page is added only when the current one already has shapes. An
                            // empty active page takes the first file, and three files imported
                            // from an empty page end up on that page plus two new ones.
                            if (curPage.Shapes.Count != 0)
                            {
                                curPage = doc10.Pages.Add();
                            }
                        }
                        catch
                        {}
                        if (usePageNames)
                        {
                            try
                            {
                                string pgName = "";
                                if (pageNamingMethod == 0)
                                {
                                    pgName = Path.GetFileName(selectedFile);
                                }
                                else if (pageNamingMethod == 1)
                                {
                                    pgName = Path.GetFileNameWithoutExtension(selectedFile);
                                }
                                // Name and NameU are set together in one try. A failure leaves the
                                // page's current names and does not stop the import.
                                curPage.Name = pgName;
                                curPage.NameU = pgName;
                            }
                            catch
                            {
                            }
                        }
                        // The import is outside any try, so a file that cannot be imported ends
                        // the loop with its exception, and later files are not imported.
                        curPage.Import(selectedFile);
                    } // foreach (string selectedFile in importFiles.FileNames)
                    MessageBox.Show("Done");
                }
            }
        }
        #endregion Import multiple images separately

        #region Copy page shape data
        /// <summary>
        /// The copy and paste commands from here down to PagePasteLayers forward to CopyPasteDelete
        /// with no checks of their own.
        /// </summary>
        public static void PageCopyShapeData()
        {
            CopyPasteDelete.DoPageCopyShapeData();
        }
        #endregion Copy page shape data

        #region Copy page user-defined cells
        public static void PageCopyUserDefinedCells()
        {
            CopyPasteDelete.DoPageCopyUserDefined();
        }
        #endregion Copy page user-defined cells

        #region Copy page actions
        public static void PageCopyActions()
        {
            CopyPasteDelete.DoPageCopyActions();
        }
        #endregion Copy page actions

        #region Copy page layers
        public static void PageCopyLayers()
        {
            CopyPasteDelete.DoPageCopyLayers();
        }
        #endregion Copy page layers

        #region Paste Stored Page Data
        public static void PagePasteShapeData()
        {
            CopyPasteDelete.DoPagePasteShapeData();
        }

        public static void PagePasteUserDefinedCells()
        {
            CopyPasteDelete.DoPagePasteUserDefined();
        }

        public static void PagePasteActions()
        {
            CopyPasteDelete.DoPagePasteActions();
        }

        public static void PagePasteLayers()
        {
            CopyPasteDelete.DoPagePasteLayers();
        }
        #endregion Paste Stored Page Data

        #region Page copy
        /// <summary>
        /// Duplicates the active page howMany times in the active document. Each copy gets the
        /// source names and a full GenericPageCopy, all inside one undo scope.
        /// </summary>
        public static void PageCopyToThisDocument()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No page to copy");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            AskHowManyPagesForm askHowMany = new AskHowManyPagesForm();
            if (askHowMany.ShowDialog() == DialogResult.OK)
            {
                // The count string is parsed with Convert.ToInt16, as in AddNewPages.
                int howMany = Convert.ToInt16(askHowMany.GetHowManyString());
                askHowMany.Close();

                if (howMany > 0)
                {
                    // One undo scope covers every duplicate, so a single undo removes them all.
                    int undoScopeID1 = Globals.ThisAddIn.Application.BeginUndoScope("Duplicate Page");
                    // The source page is captured once. GenericPageCopy switches the active page
                    // to each new page, and without this capture later iterations would copy a
                    // copy.
                    Page origPag = Globals.ThisAddIn.Application.ActivePage;
                    for (int i = 1; i <= howMany; i++)
                    {
                        // The source names are re-read on every pass, although only renames made
                        // elsewhere could change them.
                        string origPageName = origPag.Name;
                        string origPageNameU = origPag.NameU;

                        try
                        {
                            Page newPag = Globals.ThisAddIn.Application.ActiveDocument.Pages.Add();

                            try
                            {
                                // If Visio rejects a name, for example because the source page in
                                // the same document already uses it, the catch leaves the new page
                                // with its default name.
                                newPag.NameU = origPageNameU;
                                newPag.Name = origPageName;
                            }
                            catch
                            {}

                            GenericPageCopy(origPag, newPag);

                             // Clears whatever selection remains in the active window after the
                             // paste.
                             Globals.ThisAddIn.Application.ActiveWindow.DeselectAll();
                        }
                        catch
                        {
                            // Ending the scope with false discards every page added so far in this
                            // run. The method then stops without the "done" message.
                            Globals.ThisAddIn.Application.EndUndoScope(undoScopeID1, false);
                            MessageBox.Show("Cannot add new pages");
                            return;
                        }
                    }  // for (int i = 1; i <= howMany; i++)
                    Globals.ThisAddIn.Application.EndUndoScope(undoScopeID1, true);
                    MessageBox.Show("Page duplication done");
                }
            }  // if (askHowMany.ShowDialog() == DialogResult.OK)
        }
        #endregion Page copy

        #region Page copy to other document
        /// <summary>
        /// Lists every open drawing document by FullName, lets the user pick one, and copies the
        /// active page into a new page of that document, names included.
        /// </summary>
        public static void PageCopyToOtherDocument()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No page to copy");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            NewDocSelectForm pagesSelForm = new NewDocSelectForm
            {
                Text = "Copy to document"
            };
            // Only drawing documents are listed, checked by type alone, so the active document is
            // offered as a target too.
            pagesSelForm.ResetMultiSelect();
            for (int i = 1; i <= Globals.ThisAddIn.Application.Documents.Count; i++)
            {
                if (Globals.ThisAddIn.Application.Documents[i].Type == VisDocumentTypes.visTypeDrawing)
                {
                    string fn1 = Globals.ThisAddIn.Application.Documents[i].FullName;
                    pagesSelForm.AddToListBox(fn1);
                } // if (Globals.ThisAddIn.Application.Documents[i].Type == VisDocumentTypes.visTypeDrawing)
            } // for (int i = 1; i <= Globals.ThisAddIn.Application.Documents.Count; i++)
            // The first listed document is preselected.
            pagesSelForm.SelectItem(0);
            pagesSelForm.EnableOK();
            pagesSelForm.SetOKcaption("Copy");
            pagesSelForm.EnableSave();
            pagesSelForm.SetWhatToDo("copyToDocument");
            if (pagesSelForm.ShowDialog() == DialogResult.OK)
            {
                string selDoc = pagesSelForm.GetSelectedItemString();
                // The selected document is matched against open windows. If it has no window,
                // nothing is copied and no message is shown. If it has several windows, the copy
                // runs for the first match only.
                for (int iD = 1; iD <= Globals.ThisAddIn.Application.Windows.Count; iD++)
                {
                    if (selDoc == Globals.ThisAddIn.Application.Windows[(short)iD].Document.FullName)
                    {
                        Document newDoc = Globals.ThisAddIn.Application.Windows[(short)iD].Document;

                        // The source page is read inside the loop, before GenericPageCopy changes
                        // which window is active.
                        Page origPag = Globals.ThisAddIn.Application.ActivePage;
                        // The target page is added to the chosen document and then named after the
                        // source; a rejected name is ignored.
                        Page newPag = newDoc.Pages.Add();
                        
                        try
                        {
                            newPag.NameU = origPag.NameU;
                            newPag.Name = origPag.Name;
                        }
                        catch
                        {
                        } 
                        GenericPageCopy(origPag, newPag);

                        Globals.ThisAddIn.Application.Window.DeselectAll();

                        MessageBox.Show("Copy complete");
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Copies each cell in documentPropertiesToCopy, first the universal formula and then the
        /// local one. The plain setters are used here rather than the Force ones, and any failure
        /// for a cell is ignored.
        /// </summary>
        public static void CopyDocumentProperties(Document origDocObj, Document newDocObj)
        {
            string formulaStr;
            foreach (string propName in documentPropertiesToCopy)
            {
                try
                {
                    formulaStr = origDocObj.DocumentSheet.get_CellsU(propName).FormulaU;
                    newDocObj.DocumentSheet.get_CellsU(propName).FormulaU = formulaStr;
                }
                catch
                {}
                try
                {
                    formulaStr = origDocObj.DocumentSheet.get_CellsU(propName).Formula;
                    newDocObj.DocumentSheet.get_CellsU(propName).Formula = formulaStr;
                }
                catch
                {}
            }
        }

        /// <summary>
        /// Creates a new document, copies the document cells, document shape data and user-defined
        /// rows into it, and then copies the active page onto the new document's first page.
        /// </summary>
        public static void PageCopyAsNewDocument()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No page to copy");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            // The source document and page are captured before Documents.Add, because adding a
            // document changes the active document and window.
            Document origDocObj = Globals.ThisAddIn.Application.ActiveDocument;
            Page origPageObj = Globals.ThisAddIn.Application.ActivePage;

            // The empty template name makes a blank document, and Pages[1] is its first page,
            // which receives the copy.
            Document newDocObj = Globals.ThisAddIn.Application.Documents.Add("");
            Page newPag = newDocObj.Pages[1];

            try
            {
                newPag.NameU = origPageObj.NameU;
                newPag.Name = origPageObj.Name;
            }
            catch
            {}

            CopyDocumentProperties(origDocObj, newDocObj);

            if (origDocObj.DocumentSheet.get_SectionExists((Int16)VisSectionIndices.visSectionProp, (Int16)VisExistsFlags.visExistsAnywhere) != 0)
            {
                // Each CopyPasteDelete copy call is followed at once by its paste call into the
                // new document sheet. Both receive the "document" label.
                CopyPasteDelete.CopyShapeDataCommon(origDocObj.DocumentSheet, "document");
                CopyPasteDelete.PasteShapeDataCommon(newDocObj.DocumentSheet, "document");
            }

            if (origDocObj.DocumentSheet.get_SectionExists((Int16)VisSectionIndices.visSectionUser, (Int16)VisExistsFlags.visExistsAnywhere) != 0)
            {
                CopyPasteDelete.CopyUserDefinedDataCommon(origDocObj.DocumentSheet, "document");
                CopyPasteDelete.PasteUserDefinedDataCommon(newDocObj.DocumentSheet, "document");
            }

            GenericPageCopy(origPageObj, newPag);

            Globals.ThisAddIn.Application.Window.DeselectAll();

            MessageBox.Show("Copy to new document complete");
        }
        #endregion Page copy to other document

        #region Page copy all pages to separate documents
        /// <summary>
        /// Copies every page of the active document into a new document of its own, copying the
        /// document cells and document-level data each time. The new documents can optionally be
        /// saved under their page names.
        /// </summary>
        public static void PageCopyAllPagesToSeparateDocuments()
        {
            string docSaveFolder = "";

            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No page to copy");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            // Cancel stops before anything is created. No creates the documents without saving
            // them. Yes asks for a folder first.
            DialogResult saveChoice = MessageBox.Show("Do you want to save the created documents?" + "\n" + "(The documents will be saved using the pagename as the filename)", "Copy all pages to separate documents", MessageBoxButtons.YesNoCancel);
            if (saveChoice == DialogResult.Cancel)
            {
                return;
            }
            // ".vsd" is the default. It changes to ".vsdx" only when saving and VisioVersion is
            // above 14.
            string saveExt = ".vsd";
            if (saveChoice == DialogResult.Yes)
            {
                FolderBrowserDialog folderDlg = new FolderBrowserDialog
                {
                    ShowNewFolderButton = true,
                    SelectedPath = "",
                    Description = "Choose path to save file(s)"
                };
                if (folderDlg.ShowDialog() == DialogResult.OK)
                {
                    if (folderDlg.SelectedPath != "")
                    {
                        docSaveFolder = folderDlg.SelectedPath;
                    }
                }
                // A cancelled folder dialog or an empty path ends the command before any page is
                // copied.
                if (docSaveFolder == "")
                {
                    return;
                }
                if (Convert.ToUInt32(ELRITRA_Registry.GetELRITRARegistry("Misc", "VisioVersion", "1")) > 14)
                {
                    saveExt = ".vsdx";
                }
            }

            // Captured before the loop, because each Documents.Add call makes the new document the
            // active one.
            Document origDocObj = Globals.ThisAddIn.Application.ActiveDocument;

            // Every page of the collection, background pages included, gets its own new document.
            for (int i = 1; i <= origDocObj.Pages.Count; i++)
            {
                Page origPageObj = origDocObj.Pages[i];

                Document newDocObj = Globals.ThisAddIn.Application.Documents.Add("");
                CopyDocumentProperties(origDocObj, newDocObj);

                if (origDocObj.DocumentSheet.get_SectionExists((Int16)VisSectionIndices.visSectionProp, (Int16)VisExistsFlags.visExistsAnywhere) != 0)
                {
                    CopyPasteDelete.CopyShapeDataCommon(origDocObj.DocumentSheet, "document");
                    CopyPasteDelete.PasteShapeDataCommon(newDocObj.DocumentSheet, "document");
                }

                if (origDocObj.DocumentSheet.get_SectionExists((Int16)VisSectionIndices.visSectionUser, (Int16)VisExistsFlags.visExistsAnywhere) != 0)
                {
                    CopyPasteDelete.CopyUserDefinedDataCommon(origDocObj.DocumentSheet, "document");
                    CopyPasteDelete.PasteUserDefinedDataCommon(newDocObj.DocumentSheet, "document");
                }

                Page newPag = newDocObj.Pages[1];
                // Name and NameU are set outside any try. A name the new document rejects
                // therefore ends the loop with an exception.
                newPag.Name = origPageObj.Name;
                newPag.NameU = origPageObj.NameU;

                GenericPageCopy(origPageObj, newPag);

                Globals.ThisAddIn.Application.Window.DeselectAll();

                if (saveChoice == DialogResult.Yes)
                {
                    // The file is named after the new page plus the extension and placed in the
                    // chosen folder, so "Page-1" becomes "Page-1.vsdx" when VisioVersion is above
                    // 14.
                    string docName = Path.Combine(docSaveFolder, newPag.Name + saveExt);
                    newDocObj.SaveAs(docName);
                }

            }
            MessageBox.Show("Copy to new documents complete");
        }
        #endregion Page copy all pages to separate documents

        #region Matching a page
        /// <summary>
        /// Opens SelectByMasterForm as a modeless window, passing a wrapper of Visio's main window
        /// handle from NativeWindow.FromHandle as its owner.
        /// </summary>
        public static void SelectByMasterMenuButton()
        {
            if (Globals.ThisAddIn.Application.ActivePage == null)
            {
                System.Windows.Forms.MessageBox.Show("No active page.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            SelectByMasterForm formMatch = new SelectByMasterForm();
            int windowHd = Globals.ThisAddIn.Application.WindowHandle32;
            formMatch.Show(System.Windows.Forms.NativeWindow.FromHandle((IntPtr)windowHd));
        }
        #endregion Matching a page

        #region Shape connections between shapes report
        /// <summary>
        /// For each 1-D shape on the page, writes one line: not connected, "connector -&gt; shape",
        /// "shape -&gt; connector -&gt; shape", or a comma list for more than two. Each label is
        /// the shape name, its text, or "name text", chosen by useNames and useText. With text
        /// alone, empty text falls back to the name.
        /// </summary>
        public static void ConnectionsBetweenShapesCommon(Page pagObj, OutputDialog connectionsReportOutput, bool useNames, bool useText)
        {
            string shapeName = "";
            string firstShapeName = "";
            string otherShapeName = "";
            foreach (Shape shp in pagObj.Shapes)
            {
                // Only top-level shapes of type Shape with OneD set are reported. Shapes inside
                // groups are not visited, because only pagObj.Shapes is enumerated.
                if (shp.Type == (short)VisShapeTypes.visTypeShape && shp.OneD != 0) 
                {
                    // Connects holds the glues made from this 1-D shape, so each entry's ToSheet
                    // is a shape it is glued to.
                    short actualConnections = shp.Connects.Count;
                    // & on two bools evaluates both sides and gives the same result as &&.
                    if (useText & useNames)  
                    {
                        shapeName = shp.Name + " " + shp.Characters.Text;
                    }
                    else
                    {
                        if (useNames)  
                        {
                            shapeName = shp.Name;
                        }
                        else
                        {
                            if (useText)  
                            {
                                shapeName = shp.Characters.Text;
                                if (shapeName == "") 
                                {
                                    shapeName = shp.Name;
                                }
                            }
                        }
                    }
                    // Zero connects means neither end is glued to anything.
                    if (actualConnections == 0) 
                    {
                        connectionsReportOutput.OutputTextnl(shapeName + " not connected");
                    }
                    else
                    {
                        if (actualConnections == 1) 
                        {
                            if (useText & useNames)  
                            {
                                firstShapeName = shp.Connects[1].ToSheet.Name + " " + shp.Connects[1].ToSheet.Characters.Text;
                            }
                            else
                            {
                                if (useNames) 
                                {
                                    firstShapeName = shp.Connects[1].ToSheet.Name;
                                }
                                else
                                {
                                    if (useText)  
                                    {
                                        firstShapeName = shp.Connects[1].ToSheet.Characters.Text;
                                        if (firstShapeName == "") 
                                        {
                                            firstShapeName = shp.Connects[1].ToSheet.Name;
                                        }
                                    }
                                }
                            }
                            connectionsReportOutput.OutputTextnl(shapeName + " -> " + firstShapeName);
                        }
                        else
                        {
                            if (actualConnections == 2) 
                            {
                                if (useText && useNames)  
                                {
                                    firstShapeName = shp.Connects[1].ToSheet.Name + " " + shp.Connects[1].ToSheet.Characters.Text;
                                }
                                else
                                {
                                    if (useNames) 
                                    {
                                        firstShapeName = shp.Connects[1].ToSheet.Name;
                                    }
                                    else
                                    {
                                        if (useText)  
                                        {
                                            firstShapeName = shp.Connects[1].ToSheet.Characters.Text;
                                            if (firstShapeName == "") 
                                            {
                                                firstShapeName = shp.Connects[1].ToSheet.Name;
                                            }
                                        }
                                    }
                                }
                                if (useText & useNames)  
                                {
                                    otherShapeName = shp.Connects[2].ToSheet.Name + " " + shp.Connects[2].ToSheet.Characters.Text;
                                }
                                else
                                {
                                    if (useNames) 
                                    {
                                        otherShapeName = shp.Connects[2].ToSheet.Name;
                                    }
                                    else
                                    {
                                        if (useText)  
                                        {
                                            otherShapeName = shp.Connects[2].ToSheet.Characters.Text;
                                            if (otherShapeName == "") 
                                            {
                                                otherShapeName = shp.Connects[2].ToSheet.Name;
                                            }
                                        }
                                    }
                                }
                                // With two connects, Connects[1] goes on the left and Connects[2]
                                // on the right, for example "Box1 -> Dynamic connector -> Box2".
                                connectionsReportOutput.OutputTextnl(firstShapeName + " -> " + shapeName + " -> " + otherShapeName);
                            }
                            else
                            {
                                if (actualConnections > 2) 
                                {
                                    // For more than two connects, the first connected shape always
                                    // contributes its name, whatever the flags. The line starts
                                    // with the connector's own name, for example "Connector.5
                                    // connects 3 shapes: A, B, C".
                                    string connectedShapeNames = "";
                                    if (shp.Connects[1].ToSheet.Name != "")
                                    {
                                        connectedShapeNames = shp.Connects[1].ToSheet.Name;
                                    }
                                    for (short k = 2; k <= actualConnections; k++)
                                    {
                                        if (k > 1)
                                        {
                                            connectedShapeNames = connectedShapeNames + ", ";
                                        }
                                        if (useText & useNames)  
                                        {
                                            otherShapeName = shp.Connects[k].ToSheet.Name + " " + shp.Connects[k].ToSheet.Characters.Text;
                                        }
                                        else
                                        {
                                            if (useNames) 
                                            {
                                                otherShapeName = shp.Connects[k].ToSheet.Name;
                                            }
                                            else
                                            {
                                                if (useText)  
                                                {
                                                    otherShapeName = shp.Connects[k].ToSheet.Characters.Text;
                                                    if (otherShapeName == "") 
                                                    {
                                                        otherShapeName = shp.Connects[k].ToSheet.Name;
                                                    }
                                                }
                                            }
                                        }
                                        connectedShapeNames = connectedShapeNames + otherShapeName;
                                    } // for (int k = 2; k <= actualConnections; k++)
                                    connectionsReportOutput.OutputTextnl(shp.Name + " connects " + actualConnections.ToString() + " shapes: " + connectedShapeNames);
                                } // if (actualConnections > 2)
                            } // if (actualConnections != 2)
                        } // if (actualConnections != 1)
                    } // if (actualConnections != 0)
                } // if (shp.Type == (short)VisShapeTypes.visTypeShape && shp.OneD != 0)
            } // foreach (Shape shp in pagObj.Shapes)
        }

        /// <summary>
        /// Asks how shapes should be labelled, then writes the connections report for the active
        /// page.
        /// </summary>
        public static void PageConnectionsBetweenShapesReport()
        {
            if (Globals.ThisAddIn.Application.ActiveDocument == null)
            {
                MessageBox.Show("No page to check.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            ShapeConnectionsReportDialog theConnectionsChoices = new ShapeConnectionsReportDialog();
            // Shape names are the preselected option in the dialog.
            theConnectionsChoices.SetUseShapeNames();
            if (theConnectionsChoices.ShowDialog() == DialogResult.OK)
            {
                bool useNames = false;
                bool useText = false;
                if (theConnectionsChoices.GetUseShapeNames())
                {
                    useNames = true;
                }
                if (theConnectionsChoices.GetUseShapeText())
                {
                    useText = true;
                }
                // The "both" option sets both flags, whatever the two single options returned.
                if (theConnectionsChoices.GetUseBoth())
                {
                    useNames = true;
                    useText = true;
                }

                OutputDialog display = new OutputDialog
                {
                    Text = "Page connections Report"
                };
                display.EnableExcelButton(false);
                display.EnableStopButton(false);
                display.EnableOutputSaveTextButton(false);
                display.Show();
                display.BringToFront();

                Page pagObj = Globals.ThisAddIn.Application.ActivePage;
                // try/finally makes sure the finished line and the save button appear even when
                // the report throws partway through the page.
                try
                {
                    ConnectionsBetweenShapesCommon(pagObj, display, useNames, useText);
                }
                finally
                {
                    display.OutputTextnl("Page connections report finished.");
                    display.EnableOutputSaveTextButton(true);
                }
            }
        }
        #endregion Shape connections between shapes report
    }
}
