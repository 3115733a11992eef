/*
 * Supplies the Office ribbon for the add-in. GetCustomUI returns ribbon XML read from a resource
 * embedded in the assembly, and the other public methods are callbacks that the ribbon calls by
 * name. Each action callback switches on the clicked control's Id and hands off to a static method
 * in a separate code class for that area: application, document, page, shape, stencil, help,
 * highlight or org chart. The page and shape callbacks first strip trailing digits 1 to 5 from the
 * Id, so copies of a button can share one case. Other callbacks supply a page-name label, icons
 * and visible/enabled flags, and the only stored state is the IRibbonUI handle kept at load.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using ELRITRA.Properties;
using Microsoft.Office.Core;

namespace ELRITRA
{
    /// <summary>
    /// Office reaches the ribbon interface and the named callbacks through COM, so the class must
    /// be COM-visible or the ribbon cannot call any of these methods.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Ribbon1 : IRibbonExtensibility
    {
        /// <summary>
        /// Null until OnRibbonLoad runs. It is the handle on which the ribbon can be told to query
        /// its callbacks again, for example to refresh the page-name label.
        /// </summary>
        IRibbonUI ribbon;
        public Ribbon1()
        {
        }
        #region IRibbonExtensibility Members

        /// <summary>
        /// The ribbonID argument is ignored, so the same XML is returned for every ribbon that
        /// asks. If the resource is not found, GetResourceText yields null and no custom UI is
        /// supplied.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            // The name is the assembly's manifest resource name: the default namespace, a dot,
            // then the file name. It must match an embedded resource, although GetResourceText
            // ignores case when comparing.
            return GetResourceText("ELRITRA.Ribbon1.xml");
        }

       
        /// <summary>
        /// Label callback for the page name. When no window is open, or the active window shows
        /// no page (a stencil), it returns an empty string.
        /// </summary>
        public string GetLayerLabel(IRibbonControl control)
        {
            // ActiveWindow is tested first, so ActivePage is read only when a window exists. The
            // || operator stops at the first true test.
            if (Globals.ThisAddIn.Application.ActiveWindow == null || Globals.ThisAddIn.Application.ActivePage == null)
            {
                // An empty string gives the label control no visible text, rather than leaving it
                // with a stale page name.
                return "";
            }
            else
            {
                // Returns the Name of whichever page is active when the ribbon asks. The ribbon
                // keeps showing that text until it is told to query this callback again.
                return Globals.ThisAddIn.Application.ActivePage.Name;
            }
            
         }
        /// <summary>
        /// Visibility callback. It returns true only when the licensed user name exactly equals one
        /// of two fixed strings. The == comparison is ordinal and case-sensitive, so any other
        /// name, an empty one or a different casing hides the control.
        /// </summary>
        public bool GetHighlightVisibleCallback(IRibbonControl a)
        {
            if (Globals.ThisAddIn.LicenseInfo.UserName=="Sam Example1")
            {
                return true;
            }
            // Each accepted name has its own early return. A name that matches neither block falls
            // through to false.
            if (Globals.ThisAddIn.LicenseInfo.UserName == "Jo Sample")
            {
                return true;
            }
            return false;
        }

        public static void InvalidateOurRibbon()
        {
        }

        #endregion

        #region Ribbon Callbacks
        //Create callback methods here. For more information about adding callback methods, visit http://go.microsoft.com/fwlink/?LinkID=271226

        public void OnRibbonLoad(IRibbonUI ribbonUI)
        {
            // Keeps the IRibbonUI handle passed in when the ribbon loads. Office makes this call
            // only if the ribbon XML names this method as its load callback.
            ribbon = ribbonUI;
        }
 
        /// <summary>
        /// Shows a fixed message box and does nothing else. Any control bound to this callback gets
        /// only that message.
        /// </summary>
        public void OnAction(IRibbonControl control)
        {
            MessageBox.Show("OnAction");

        }
        /// <summary>
        /// Handles the application menu. The Id is matched exactly, and because there is no default
        /// case, an unknown Id returns without doing anything.
        /// </summary>
        public void ApplicationAction(IRibbonControl control)
        {


            // Unlike PageAction and ShapeAction, the Id is not trimmed here, so these control Ids
            // must appear in the XML exactly as written.
            switch (control.Id)
            {


                case "AddonsReportMenuButton":
                    { ApplicationCode.AddonsReport();
                        break;
                    }
                case "ClearUndoDataMenuButton":
                    { ApplicationCode.ClearUndoData();
                        break;
                    }
            }
           }

        /// <summary>
        /// One callback serves every document-menu button. The exact control Id picks the
        /// DocumentCode method to run, and an Id matching no case does nothing.
        /// </summary>
        public void DocumentAction(IRibbonControl control)
        {
            // The comparison is exact and case-sensitive. A button copied in the XML with a
            // numeric suffix would match nothing here, because this switch does not trim digits.
            switch (control.Id)
            {

                case "CloseAllDocumentsMenuButton":
                    { DocumentCode.CloseAllDocuments();
                        break;
                    }
                case "MarkAllDocumentsSavedMenuButton":
                    { DocumentCode.MarkAllDocumentsSaved();
                        break;
                    }
                // Whole-document export. The page-level image export is reached through PageAction
                // under its own Id.
                case "ExportDocumentAsImagesMenuButton":
                    { DocumentCode.ExportDocumentAsImages();
                        break;
                    }
                case "AlternativeWebPageExportMenuButton":
                    { DocumentCode.AlternativeWebPageExport();
                        break;
                    }
                case "ShapesTextExportThisDocumentMenuButton":
                    { DocumentCode.ShapesTextExportThisDocument();
                        break;
                    }
                case "ShapesTextExportAllOpenDocumentsMenuButton":
                    { DocumentCode.ShapesTextExportAllOpenDocuments();
                        break;
                    }
                case "ShapesTextExportFromFilesMenuButton":
                    { DocumentCode.ShapesTextExportFromFiles();
                        break;
                    }

                case "ShapesInDocumentReportMenuButton":
                    { DocumentCode.ShapesInDocumentReport();
                        break;
                    }

                case "CountShapesInDocumentReportMenuButton":
                    { DocumentCode.CountShapesInDocumentReport();
                        break;
                    }

                // Calls DocumentCode.WordCountReport. PageAction maps its own Id to
                // PageCode.WordCountReport, so the two reports are reached through different Ids.
                case "DocumentWordCountReportMenuButton":
                    { DocumentCode.WordCountReport();
                        break;
                    }
                // Both copy buttons share one method, which receives false for the Id naming the
                // end of the other document.
                case "CopyDocumentToEndOtherDocumentMenuButton":
                    { DocumentCode.CopyDocumentToOtherDocument(false);
                        break;
                    }
                // The same method receives true for the Id naming the beginning of the other
                // document.
                case "CopyDocumentToBegOtherDocumentMenuButton":
                    { DocumentCode.CopyDocumentToOtherDocument(true);
                        break;
                    }
                case "DocumentConnectionsBetweenShapesReportMenuButton":
                    { DocumentCode.DocumentConnectionsBetweenShapesReport();
                        break;
                    }

                case "CompareDocumentsMenuButton":
                    { DocumentCode.CompareDocuments();
                        break;
                    }

                case "ListGotoDocumentMenuButton":
                    { DocumentCode.ListGotoDocument();
                        break;
                    }
                case "ListAllOpenDocumentsMenuButton":
                    { DocumentCode.ListAllOpenDocuments();
                        break;
                    }

                case "DocumentCommentsReportMenuButton":
                    { DocumentCode.DocumentCommentsReport();
                        break;
                    }
                case "HyperlinkReportCurrentDocumentMenuButton":
                    { DocumentCode.HyperlinkReportCurrentDocument();
                        break;
                    }

                case "HyperlinkCheckCurrentDocumentMenuButton":
                    { DocumentCode.HyperlinkCheckCurrentDocument();
                        break;
                    }
                case "DocumentLayersReportMenuButton":
                    { DocumentCode.DocumentLayersReport();
                        break;
                    }


                case "DocumentConvertCommentsToTextBoxesMenuButton":
                    { DocumentCode.DocumentConvertCommentsToTextBoxes();
                        break;
                    }
                case "DocumentCopyShapeDataMenuButton":
                    { DocumentCode.DocumentCopyShapeData();
                        break;
                    }

                // The copy cases here fill whatever the matching paste cases below read back. The
                // copy method must have run before its paste counterpart has anything to paste.
                case "DocumentCopyUserDefinedCellsMenuButton":
                    { DocumentCode.DocumentCopyUserDefinedCells();
                        break;
                    }


                case "DocumentPasteShapeDataMenuButton":
                    { DocumentCode.DocumentPasteShapeData();
                        break;
                    }

                case "DocumentPasteUserDefinedCellsMenuButton":
                    { DocumentCode.DocumentPasteUserDefinedCells();
                        break;
                    }
                // Unlike the other cases, this Id has no MenuButton suffix, so the XML must use
                // exactly this string.
                case "DocumentExtractImages":
                    { DocumentCode.DocumentExtractImages();
                        break;
                    }
            }
        }
        /// <summary>
        /// One callback serves every page-menu button. The Id is normalised before matching, so
        /// duplicated controls can reach the same PageCode method.
        /// </summary>
        public void PageAction(IRibbonControl control)
        {
            // TrimEnd removes any run of the characters 1 to 5 from the end. For example,
            // "RenamePagesMenuButton3" becomes "RenamePagesMenuButton", and
            // "RenamePagesMenuButton12" loses both digits. A trailing 0 or 6 to 9 stops the
            // trimming, so such an Id reaches no case.
            switch (control.Id.TrimEnd(new Char[] { '1', '2', '3', '4', '5' }))
            {

                case "ExportPagesAsImagesMenuButton":
                    { PageCode.ExportPagesAsImages();
                        break;
                    }
                case "PageAlternativeWebPageExportMenuButton":
                    { PageCode.PageAlternativeWebPageExport();
                        break;
                    }

                case "ShapesOnPageReportMenuButton":
                    { PageCode.ShapesOnPageReport();
                        break;
                    }

                case "CountShapesOnPageReportMenuButton":
                    { PageCode.CountShapesOnPageReport();
                        break;
                    }
                case "PageWordCountReportMenuButton":
                    { PageCode.WordCountReport();
                        break;
                    }

                case "ShapesTextExportThisPageMenuButton":
                    { PageCode.ShapesTextExportThisPage();
                        break;
                    }

                case "PageReportMenuButton":
                    { PageCode.PageReport();
                        break;
                    }
                case "PageShapeDataReportMenuButton":
                    { PageCode.PageShapeDataReport();
                        break;
                    }
                case "PageConnectionsBetweenShapesReportMenuButton":
                    { PageCode.PageConnectionsBetweenShapesReport();
                        break;
                    }

                // The compare cases come in pairs: one Id for pages in the current document, one
                // for pages in another document. Each pair has a variant for contents and one for
                // properties.
                case "ComparePagesMenuButton":
                    { PageCode.ComparePages();
                        break;
                    }
                case "CompareOtherDocPagesMenuButton":
                    { PageCode.CompareOtherDocPages();
                        break;
                    }
                case "ComparePagePropertiesMenuButton":
                    { PageCode.ComparePageProperties();
                        break;
                    }
                case "CompareOtherDocPagePropertiesMenuButton":
                    { PageCode.CompareOtherDocPageProperties();
                        break;
                    }

                case "PageCopyToThisDocumentMenuButton":
                    { PageCode.PageCopyToThisDocument();
                        break;
                    }
                // Here, and for ImportImagesEachToNewPageButton below, the PageCode method has the
                // same name as the control Id.
                case "SelectByMasterMenuButton":
                    { PageCode.SelectByMasterMenuButton();
                        break;
                    }

                case "PageCopyToOtherDocumentMenuButton":
                    { PageCode.PageCopyToOtherDocument();
                        break;
                    }
                case "PageCopyAsNewDocumentMenuButton":
                    { PageCode.PageCopyAsNewDocument();
                        break;
                    }
                case "PageCopyAllPagesToSeparateDocumentsMenuButton":
                    { PageCode.PageCopyAllPagesToSeparateDocuments();
                        break;
                    }

                case "AddNewPagesMenuButton":
                    { PageCode.AddNewPages();
                        break;
                    }

                case "ListGotoPagesMenuButton":
                    { PageCode.ListGotoPages();
                        break;
                    }

                case "RenamePagesMenuButton":
                    { PageCode.RenamePages();
                        break;
                    }

                case "HyperlinkReportCurrentPageMenuButton":
                    { PageCode.HyperlinkReportCurrentPage();
                        break;
                    }

                case "HyperlinkCheckCurrentPageMenuButton":
                    { PageCode.HyperlinkCheckCurrentPage();
                        break;
                    }

                // This Id ends in Button rather than MenuButton. It still matches after trimming,
                // because no digit 1 to 5 follows it.
                case "ImportImagesEachToNewPageButton":
                    { PageCode.ImportImagesEachToNewPageButton();
                        break;
                    }
                   
                case "PageLayersReportMenuButton":
                    { PageCode.PageLayersReport();
                        break;
                    }
                case "PageCommentsReportMenuButton":
                    { PageCode.PageCommentsReport();
                        break;
                    }

                case "PageConvertCommentsToTextBoxesMenuButton":
                    { PageCode.PageConvertCommentsToTextBoxes();
                        break;
                    }

                // Copy and paste pairs for shape data, user-defined cells, actions and layers
                // follow. Each paste case reads back what the matching copy case stored.
                case "PageCopyShapeDataMenuButton":
                    { PageCode.PageCopyShapeData();
                        break;
                    }
                case "PageCopyUserDefinedCellsMenuButton":
                    { PageCode.PageCopyUserDefinedCells();
                        break;
                    }
                case "PageCopyActionsMenuButton":
                    { PageCode.PageCopyActions();
                        break;
                    }
                case "PageCopyLayersMenuButton":
                    { PageCode.PageCopyLayers();
                        break;
                    }
                case "PagePasteShapeDataMenuButton":
                    { PageCode.PagePasteShapeData();
                        break;
                    }
                case "PagePasteUserDefinedCellsMenuButton":
                    { PageCode.PagePasteUserDefinedCells();
                        break;
                    }
                case "PagePasteActionsMenuButton":
                    { PageCode.PagePasteActions();
                        break;
                    }
                case "PagePasteLayersMenuButton":
                    { PageCode.PagePasteLayers();
                        break;
                    }

            }
        }

        /// <summary>
        /// One callback serves every shape-menu button, with the same trailing-digit trimming as
        /// PageAction. An unmatched Id does nothing.
        /// </summary>
        public void ShapeAction(IRibbonControl control)
        {
            // Trims the same way as in PageAction. For example, "ShapesNudgeMenuButton2" matches
            // the "ShapesNudgeMenuButton" case.
            switch (control.Id.TrimEnd(new Char[] { '1', '2', '3', '4', '5' }))
            {


                case "SelectedShapesTextReportMenuButton":
                    { ShapeCode.SelectedShapesTextReport();
                        break;
                    }
                case "GroupedShapeReportMenuButton":
                    { ShapeCode.GroupedShapeReport();
                        break;
                    }

                case "CompareShapesMenuButton":
                    { ShapeCode.CompareShapes();
                        break;
                    }

                case "ShapeSubstituteMenuButton":
                    { ShapeCode.ShapeSubstitute();
                        break;
                    }

                case "RemoveSmallDetailsFromShapesMenuButton":
                    { ShapeCode.RemoveSmallDetailsFromShapes();
                        break;
                    }


                // For each kind of shape content (shape data, connection points, user-defined
                // cells, actions, geometry) there are a copy, a paste and a delete case. Paste
                // relies on a prior copy.
                case "ShapeCopyShapeDataMenuButton":
                    { ShapeCode.ShapeCopyShapeData();
                        break;
                    }
                case "ShapeCopyConnectionPointsMenuButton":
                    { ShapeCode.ShapeCopyConnectionPoints();
                        break;
                    }
                case "ShapeCopyUserDefinedCellsMenuButton":
                    { ShapeCode.ShapeCopyUserDefinedCells();
                        break;
                    }
                // The method called, ShapeCopyActionsMenu, carries a Menu suffix that its paste
                // and delete counterparts do not. Only the Id string has to match the XML.
                case "ShapeCopyActionsMenuButton":
                    { ShapeCode.ShapeCopyActionsMenu();
                        break;
                    }
                case "ShapeCopyGeometryMenuButton":
                    { ShapeCode.ShapeCopyGeometry();
                        break;
                    }
                case "ShapePasteShapeDataMenuButton":
                    { ShapeCode.ShapePasteShapeData();
                        break;
                    }
                case "ShapePasteConnectionPointsMenuButton":
                    { ShapeCode.ShapePasteConnectionPoints();
                        break;
                    }
                case "ShapePasteUserDefinedCellsMenuButton":
                    { ShapeCode.ShapePasteUserDefinedCells();
                        break;
                    }
                case "ShapePasteActionsMenuButton":
                    { ShapeCode.ShapePasteActions();
                        break;
                    }
                case "ShapePasteGeometryMenuButton":
                    { ShapeCode.ShapePasteGeometry();
                        break;
                    }
                case "ShapeDeleteShapeDataMenuButton":
                    { ShapeCode.ShapeDeleteShapeData();
                        break;
                    }
                case "ShapeDeleteConnectionPointsMenuButton":
                    { ShapeCode.ShapeDeleteConnectionPoints();
                        break;
                    }
                case "ShapeDeleteUserDefinedCellsMenuButton":
                    { ShapeCode.ShapeDeleteUserDefinedCells();
                        break;
                    }
                case "ShapeDeleteActionsMenuButton":
                    { ShapeCode.ShapeDeleteActions();
                        break;
                    }
                case "ShapeDeleteGeometryMenuButton":
                    { ShapeCode.ShapeDeleteGeometry();
                        break;
                    }

                // The Id spells TextTransform while the methods spell TxtTransform. Only the Id
                // has to match the ribbon XML.
                case "ShapeCopyTextTransformMenuButton":
                    { ShapeCode.ShapeCopyTxtTransform();
                        break;
                    }
                case "ShapePasteTextTransformMenuButton":
                    { ShapeCode.ShapePasteTxtTransform();
                        break;
                    }


         
                case "SetShapesCommentMenuButton":
                    { ShapeCode.SetShapesComment();
                        break;
                    }
                case "ShapesNudgeMenuButton":
                    { ShapeCode.ShapesNudge();
                        break;
                    }
                case "ClearShapesTextFormattingMenuButton":
                    { ShapeCode.ClearShapesTextFormatting();
                        break;
                    }

                case "AlignAndGlueMenuButton":
                    { ShapeCode.AlignAndGlue();
                        break;
                    }

                // The Id and the method name differ here; the case maps
                // InstantIsometricsMenuButton to DoInstantIsometrics.
                case "InstantIsometricsMenuButton":
                    { ShapeCode.DoInstantIsometrics();
                        break;
                    }


                // The Selection and SelectedShapes align cases are separate Ids that call separate
                // ShapeCode methods, one horizontal and one vertical for each.
                case "SelectionPageAlignMiddleHorzButton":
                    { ShapeCode.SelectionPageAlignMiddleHorzButton();
                        break;
                    }
                case "SelectionPageAlignMiddleVertButton":
                    { ShapeCode.SelectionPageAlignMiddleVertButton();
                        break;
                    }


                case "SelectedShapesPageAlignMiddleHorzButton":
                    { ShapeCode.SelectedShapesPageAlignMiddleHorzButton();
                        break;
                    }
                case "SelectedShapesPageAlignMiddleVertButton":
                    { ShapeCode.SelectedShapesPageAlignMiddleVertButton();
                        break;
                    }



            }
        }


        /// <summary>
        /// Stencil-menu callback. Ids are matched exactly without digit trimming, and an unknown Id
        /// does nothing.
        /// </summary>
        public void StencilAction(IRibbonControl control)
        {

            switch (control.Id)
            {

                case "ManageStartupStencilsMenuButton":
                    { StencilCode.ManageStartupStencils();
                        break;
                    }

                case "CloseAllStencilsMenuButton":
                    { StencilCode.CloseAllStencils();
                        break;
                    }


                case "HideShapeSearchWindowMenuButton":
                    { StencilCode.HideShapeSearchWindow();
                        break;
                    }


                case "StencilReportMenuButton":
                    { StencilCode.StencilReport();
                        break;
                    }

                case "StencilDisplayMenuButton":
                    { StencilCode.StencilDisplay();
                        break;
                    }

                case "CreateNewStencilMasterBaseIDsMenuButton":
                    { StencilCode.CreateNewStencilMasterBaseIDs();
                        break;
                    }
                case "DeleteItemFromStencilMenuButton":
                    { StencilCode.DeleteItemFromStencil();
                        break;
                    }

                case "CreateStencilIllustrationMenuButton":
                    { StencilCode.CreateStencilIllustration();
                        break;
                    }

                // These two Ids are singular and lack the MenuButton suffix, while the methods
                // they call are plural. The XML must use the Id strings exactly as written here.
                case "SaveStencilAsVSS":
                    { StencilCode.SaveStencilsAsVSS();
                        break;
                    }
                case "SaveStencilAsVSSX":
                    { StencilCode.SaveStencilsAsVSSX();
                        break;
                    }
                // The remaining two cases also use bare Ids without the MenuButton suffix.
                case "BulkConvertStencilFormat":
                    { StencilCode.BulkConvertStencilFormat();
                        break;
                    }
                case "CreateStencilFromImages":
                    { StencilCode.CreateStencilFromImages();
                        break;
                    }


            }
        }
        /// <summary>
        /// Enabled-state callback. It returns true only for one exact, case-sensitive user name,
        /// which is a different string from those accepted by GetHighlightVisibleCallback. Every
        /// other name, including an empty one, disables the control.
        /// </summary>
        public bool MeEnable(IRibbonControl a)
        {
            if (Globals.ThisAddIn.LicenseInfo.UserName=="Sam Example")
            {

                return true;
               
            }
            return false;
        }
        /// <summary>
        /// Only the OptionsMenuButton Id is acted on, and any other control bound to this callback
        /// is ignored.
        /// </summary>
        public void OptionsAction(IRibbonControl control)
        {

            if (control.Id=="OptionsMenuButton")
            {
                // The control itself is passed on, so Options.DoOptions can read the Id or other
                // properties of the control that was clicked.
                Options.DoOptions(control);
            }
        }



        /// <summary>
        /// Runs Visio's built-in commands by passing a fixed integer command ID to
        /// Application.DoCmd, one case per control Id. No selection or document checks happen here,
        /// so each command's own requirements are left to Visio.
        /// </summary>
        public void HiddenCommandsAction(IRibbonControl control)
        {
            // Exact Id match. Several Ids here have no MenuButton suffix, so the XML must use them
            // verbatim.
            switch (control.Id)
            {
                case "VisioAbout":
                    { Globals.ThisAddIn.Application.DoCmd(1100); //VisioAbout
                        break;
                    }
                case "VisioArrayShapes":
                    { Globals.ThisAddIn.Application.DoCmd(1354); //VisioArrayShapes
                        break;
                    }
                case "VisioAutoCorrectOptions":
                    { Globals.ThisAddIn.Application.DoCmd(2042); //VisioAutoCorrectOptions
                        break;
                    }
                case "VisioSnapAndGlue":
                    { Globals.ThisAddIn.Application.DoCmd(1084); //VisioSnapAndGlue
                        break;
                    }
                case "VisioCenterDrawing":
                    { Globals.ThisAddIn.Application.DoCmd(1202); //VisioCenterDrawing
                        break;
                    }
                case "Union":
                    { Globals.ThisAddIn.Application.DoCmd(1060);  //Union
                        break;
                    }
                case "Combine":
                    { Globals.ThisAddIn.Application.DoCmd(1061);  //Combine
                        break;
                    }
                case "Fragment":
                    { Globals.ThisAddIn.Application.DoCmd(1062);  //Fragment
                        break;
                    }
                case "Intersect":
                    { Globals.ThisAddIn.Application.DoCmd(1830);  //Intersect
                        break;
                    }
                case "Subtract":
                    { Globals.ThisAddIn.Application.DoCmd(1454);  //Subtract
                        break;
                    }
                case "Join":
                    { Globals.ThisAddIn.Application.DoCmd(1533);  //Join
                        break;
                    }
                case "Trim":
                    { Globals.ThisAddIn.Application.DoCmd(1534);  //Trim
                        break;
                    }
                case "Offset":
                    { Globals.ThisAddIn.Application.DoCmd(1387);  //Offset
                        break;
                    }
                case "AlignBox":
                    { Globals.ThisAddIn.Application.DoCmd(1768);  //AlignBox
                        break;
                    }
                case "ConnectShapes":
                    { Globals.ThisAddIn.Application.DoCmd(1050);  //ConnectShapes
                        break;
                    }
            }
        }

        /// <summary>
        /// Help-menu callback. Four exact Ids map to HelpCode methods, and any other Id does
        /// nothing.
        /// </summary>
        public void HelpAction(IRibbonControl control)
        {

            switch (control.Id)
            {
                case "CheckForUpdatesMenuButton":
                    {
                        HelpCode.CheckForUpdates();
                        break;
                    }
                case "EnterRegistrationKeyMenuButton":
                    {          
                        // This case leads to HelpCode.EnterRegistrationKey. The
                        // LicenseInfo.UserName read by the visibility and enabled callbacks is
                        // kept on Globals.ThisAddIn.
                        HelpCode.EnterRegistrationKey();
                        break;
                    }
                case "HelpMenuButton":
                    {
                        HelpCode.HelpHandler();
                        break;
                    }
                case "AboutMenuButton":
                    {
                        HelpCode.AboutHandler();
                        break;
                    }

            }

        }
        /// <summary>
        /// Dispatches the highlight pair. One Id turns highlighting on and the other turns it off,
        /// both in ShapeCode.
        /// </summary>
        public void HighlightAction(IRibbonControl control)
        {
            switch (control.Id)
            {
                case "HighlightEnable":
                    {
                        ShapeCode.HighlightEnableAction();
                        break;
                    }
                case "HighlightDisable":
                    {
                        ShapeCode.HighlightDisableAction();
                        break;
                    }
            }

        }
        /// <summary>
        /// Handles only the StencilMRUButton Id. Its icon is supplied by GetMyRibbonIcon.
        /// </summary>
        public void StencilMRUAction(IRibbonControl control)
        {

            if (control.Id == "StencilMRUButton")
            {
                StencilCode.ProcessStencilMRU();
            }
        }



        /// <summary>
        /// Org-chart callback. The first five cases call MyOrgChartCode methods, scoped to the
        /// document, page, selection or subordinates, and an unknown Id does nothing.
        /// </summary>
        public void MyOrgChartAction(IRibbonControl control)
        {

            switch (control.Id)
            {
                case "OrgChartDocumentHeadCount":
                    {
                        MyOrgChartCode.MyOrgChartDocumentHeadCount();
                        break;
                    }
                case "OrgChartPageHeadCount":
                    {
                        MyOrgChartCode.MyOrgChartPageHeadCount();
                        break;
                    }
                case "OrgChartSelectionHeadCount":
                    {
                        MyOrgChartCode.MyOrgChartSelectionHeadCount();
                        break;
                    }
                case "OrgChartSubordinatesHeadCount":
                    {
                        MyOrgChartCode.MyOrgChartSubordinatesHeadCount();
                        break;
                    }
                case "OrgChartDocumentRemoveAllPictures":
                    {
                        MyOrgChartCode.MyOrgChartDocumentRemoveAllPictures();
                        break;
                    }
                case "OrgChartSort":
                    {
                        // Unlike the other org-chart cases, sorting is handled by the separate
                        // OrgChartSort class rather than a MyOrgChartCode method.
                        OrgChartSort.Execute();
                        break;
                    }

            }

        }

        /// <summary>
        /// Image callback for the top-level buttons. Each call builds a new Bitmap copied from the
        /// named resource image, so the ribbon receives its own object rather than the shared
        /// resource instance.
        /// </summary>
        public Bitmap GetMyRibbonIcon(IRibbonControl control)
        {
            switch (control.Id)
            {

                case "ApplicationButton":
                    {
                        return new Bitmap(Resources.ribbon_application);
                    }

                case "DocumentButton":
                    {
                        return new Bitmap(Resources.ribbon_document);
                    }

                case "PageButton":
                    {
                        return new Bitmap(Resources.ribbon_page);
                    }


                case "ShapeButton":
                    {
                        return new Bitmap(Resources.ribbon_shape);
                    }

                case "StencilButton":
                    {
                        return new Bitmap(Resources.ribbon_stencil);
                    }

                case "HiddenCommandsButton":
                    {
                        return new Bitmap(Resources.ribbon_hidden);
                    }
                // Reuses the stencil menu's icon, so the MRU button and StencilButton look the
                // same.
                case "StencilMRUButton":
                    {
                        return new Bitmap(Resources.ribbon_stencil);
                    }

                case "OptionsButton":
                    {
                        return new Bitmap(Resources.ribbon_options);
                    }

                case "HelpButton":
                    {
                        return new Bitmap(Resources.ribbon_help);
                    }
                // Any other Id gets null, which leaves that control without an image from this
                // callback.
                default:
                    {
                        return null;
                    }


            }
        }


        #endregion

        #region Helpers

        /// <summary>
        /// Scans every manifest resource name in this assembly, comparing without regard to case.
        /// It returns the whole text of the first match, or null when no name matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            // The executing assembly is this add-in's own assembly, which is where the ribbon XML
            // is embedded.
            Assembly asm = Assembly.GetExecutingAssembly();
            // The names come back as full manifest names, such as "ELRITRA.Ribbon1.xml". Passing
            // only a bare file name would match nothing.
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                // Manifest resource names are compared ordinally and ignoring case, so
                // "elritra.ribbon1.xml" would also match. The first match in the manifest order wins.
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The using block disposes the reader, and with it the resource stream, even
                    // though the method returns from inside the block.
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            // ReadToEnd returns the full XML as one string. StreamReader detects a
                            // byte-order mark and otherwise reads the stream as UTF-8.
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            // Reached when no resource name matches. GetCustomUI then passes null back to Office.
            return null;
        }

        #endregion
    }
}
