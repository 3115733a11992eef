/*
 * Commands for a Visio add-in that read, report on or change shapes in the active document, the
 * active page or the current selection. The text export walks shapes depth-first into an
 * OutputDialog, and the removal of small details deletes shapes bottom-up inside one undo scope.
 * Most commands first check for an active window or a selection, then call
 * ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay, then wrap their edits in a Visio undo
 * scope. The glow highlight keeps its state in static fields shared by SetShapeFormatting,
 * RestoreShapeFormatting, the enable and disable actions and Shape_Selection_Changed, so only one
 * shape holds the glow at a time. Many Copy, Paste and Delete entries only forward to
 * CopyPasteDelete.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    public class ShapeCode
    {
        /// <summary>
        /// Each value picks one branch of the switch in DoTextExport, which decides whose shapes
        /// are read: the active page, the active document, the selection, every open drawing, or
        /// files the user picks.
        /// </summary>
        public enum TextExportModes
        {
            pageTextExport = 0,
            docTextExport = 1,
            selectionTextExport = 2,
            allDocsTextExport = 3,
            fileDocsTextExport = 4
        };

        /// <summary>
        /// Writes the shape's own text first and then recurses into its sub-shapes in index order,
        /// so a group's text comes before its members' text. Shapes with empty text add nothing.
        /// For example, a group with text "A" holding sub-shapes "B" and "" outputs "A\nB\n". Visio
        /// collections are 1-based, hence the loop runs from 1 to Count inclusive.
        /// </summary>
        public static void DoShapeText(Microsoft.Office.Interop.Visio.Shape s, OutputDialog  dlg)
        {
            string shapeText = s.Characters.Text;
            if (shapeText != "") dlg.OutputText(shapeText + "\n");
            if (s.Shapes.Count > 0)
            {
                for (int i = 1; i <= s.Shapes.Count; i++)
                {
                    DoShapeText(s.Shapes[i], dlg);
                }
            }
        }

        /// <summary>
        /// The dialog is shown before any shape is read, so text appears as it is written. Its save
        /// button stays disabled until "Done" has been output. A mode with no matching case outputs
        /// only "Done".
        /// </summary>
        public static void DoTextExport(TextExportModes mode)
        {
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            OutputDialog dlg = new OutputDialog();
            dlg.Text = "Text Report";
            dlg.EnableExcelButton(false);
            dlg.EnableStopButton(false);
            dlg.EnableOutputSaveTextButton(false);
            dlg.Show();
            dlg.BringToFront();
            switch (mode)
            {
                case TextExportModes.docTextExport:
                    // Only top-level shapes of each page are passed in; DoShapeText reaches the
                    // shapes inside groups.
                    Microsoft.Office.Interop.Visio.Document vDoc1 = Globals.ThisAddIn.Application.ActiveDocument;
                    for (int page = 1; page <= vDoc1.Pages.Count; page++)
                    {
                        Microsoft.Office.Interop.Visio.Shapes shps = vDoc1.Pages[page].Shapes;
                        if (shps.Count > 0)
                        {
                            for (int shape = 1; shape <= shps.Count; shape++)
                            {
                                DoShapeText(shps[shape], dlg);
                            }
                        }
                    }
                    break;
                // vDoc1 is the variable declared in the previous case, since all switch sections
                // share one scope. Documents that are not drawings, such as stencils, are skipped
                // by the type test.
                case TextExportModes.allDocsTextExport:
                    for (int doc = 1; doc <= Globals.ThisAddIn.Application.Documents.Count; doc++)
                    {
                        vDoc1 = Globals.ThisAddIn.Application.Documents[doc];
                        if(vDoc1.Type == Microsoft.Office.Interop.Visio.VisDocumentTypes.visTypeDrawing)
                            for (int page = 1; page <= vDoc1.Pages.Count; page++)
                            {
                                Microsoft.Office.Interop.Visio.Shapes shps = vDoc1.Pages[page].Shapes;
                                if (shps.Count > 0)
                                {
                                    for (int shape = 1; shape <= shps.Count; shape++)
                                    {
                                        DoShapeText(shps[shape], dlg);
                                    }
                                }
                            }
                    }
                    break;
                case TextExportModes.pageTextExport:
                    // Covers the active page alone, not the other pages of its document.
                    Microsoft.Office.Interop.Visio.Shapes shps1 = Globals.ThisAddIn.Application.ActivePage.Shapes;
                    if (shps1.Count > 0)
                    {
                        for (int shape = 1; shape <= shps1.Count; shape++)
                        {
                            DoShapeText(shps1[shape], dlg);
                        }
                    }
                    break;
                case TextExportModes.selectionTextExport:
                    // The loop index is cast to short for the Selection indexer. Count is read
                    // again on each pass.
                    if (Globals.ThisAddIn.Application.ActiveWindow.Selection.Count > 0)
                    {
                        for (int shape = 1; shape <= Globals.ThisAddIn.Application.ActiveWindow.Selection.Count; shape++)
                        {
                            DoShapeText(Globals.ThisAddIn.Application.ActiveWindow.Selection[(short)shape], dlg);
                        }
                    }
                    break;
                case TextExportModes.fileDocsTextExport:
                    // Several files can be picked at once. The filter is a single entry that
                    // matches all four extensions.
                    OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                    ofd.Multiselect = true;
                    ofd.Filter = "Visio documents (*.vsd, *.vdx, *.vsdx, *.vsdm)|*.vsd" + ";" + "*.vdx" + ";" + "*.vsdx" + ";" + "*.vsdm";
                    ofd.DefaultExt = ".vsd";
                    ofd.Title = "Text export from files";
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen names are copied into a list before the dialog is disposed,
                        // so they stay usable after Dispose.
                        List<string> chosenFiles = new List<string>();
                        chosenFiles.Clear();
                        foreach (String name in ofd.FileNames)
                        {
                            chosenFiles.Add(name);
                        }
                        ofd.Dispose();
                        foreach (string filename in chosenFiles)
                        {
                            // A file that fails to open or read is skipped silently, and the
                            // export goes on with the remaining files. A file that opened is
                            // closed again, also when reading it fails.
                            Microsoft.Office.Interop.Visio.Document oDoc = null;
                            // Each file is opened in the running Visio instance, and then all
                            // pages and their top-level shapes are walked in the same way as the
                            // other modes.
                            try
                            {
                                oDoc = Globals.ThisAddIn.Application.Documents.Open(filename);
                                foreach (Microsoft.Office.Interop.Visio.Page page in oDoc.Pages)
                                {
                                    foreach (Microsoft.Office.Interop.Visio.Shape shape in page.Shapes)
                                    {
                                        DoShapeText(shape, dlg);
                                    }
                                }
                            }
                            catch
                            {
                            }
                            finally
                            {
                                if (oDoc != null)
                                {
                                    // Marking the document as saved means Close does not stop to
                                    // ask about saving changes, so the loop can go on to the next
                                    // file without user input.
                                    oDoc.Saved = true;
                                    oDoc.Close();
                                }
                            }
                        }
                    }
                    break;
            }
            dlg.OutputText("Done\n");
            dlg.EnableOutputSaveTextButton(true);
        }

        /// <summary>
        /// Checks that there is a window and a selection before starting the export, so
        /// DoTextExport's selection branch is never reached with nothing to read.
        /// </summary>
        public static void SelectedShapesTextReport()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                System.Windows.Forms.MessageBox.Show("No document to analyse.");
                return;
            }
            if (Globals.ThisAddIn.Application.ActiveWindow.Selection.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select one or more shapes.");
                return;
            }

            DoTextExport(TextExportModes.selectionTextExport);

        }

        /// <summary>
        /// Lists the direct members of one selected group: their index, Name, NameU, ID and NameID.
        /// The registration check runs after the one-shape test but before the group test, so a
        /// non-group selection still goes through it.
        /// </summary>
        public static void GroupedShapeReport()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                System.Windows.Forms.MessageBox.Show("No document to analyse.");
                return;
            }
            Microsoft.Office.Interop.Visio.Selection vSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (vSel.Count != 1)
            {
                System.Windows.Forms.MessageBox.Show("Please select just one shape.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            Microsoft.Office.Interop.Visio.Shape vShp = vSel[1];
            if (vShp.Type != (short)Microsoft.Office.Interop.Visio.VisShapeTypes.visTypeGroup)
            {
                System.Windows.Forms.MessageBox.Show("Shape is not a group.");
                return;
            }
            OutputDialog dlg = new OutputDialog();
            dlg.Text = "Grouped shape report";
            dlg.EnableExcelButton(false);
            dlg.EnableStopButton(false);
            dlg.EnableOutputSaveTextButton(false);
            dlg.Show();
            dlg.BringToFront();
            for (int index = 1; index <= vShp.Shapes.Count; index++)
            {
                // Name and NameU are read once here, so that they can be compared below.
                string name = vShp.Shapes[index].Name;
                string NameU = vShp.Shapes[index].NameU;
                dlg.OutputTextnl(Convert.ToString(index) + ":");
                dlg.OutputTextnl("  Index = " + Convert.ToString(vShp.Shapes[index].Index));
                dlg.OutputTextnl("  Name =  " + name);
                dlg.OutputTextnl("  NameU = " + NameU);
                dlg.OutputTextnl("  ID = " + Convert.ToString(vShp.Shapes[index].ID));
                dlg.OutputTextnl("  NameID = " + Convert.ToString(vShp.Shapes[index].NameID));
                if (vShp.Shapes[index].Shapes.Count > 1) dlg.OutputTextnl("  shape within group is a group.");
                // The question box is shown only when the two names differ, because && stops at
                // the first false test. Answering Yes copies Name into NameU. A rename that throws
                // is logged to the dialog and the loop moves on to the next sub-shape.
                if ((name != NameU) && (MessageBox.Show("Sub-shape Name and NameU are different\n"
                                      + ". Set both names to " + name + "?", "", MessageBoxButtons.YesNo) == DialogResult.Yes))
                {
                    try { vShp.Shapes[index].NameU = name; }
                    catch { dlg.OutputTextnl("  **** Error - could not rename shape ****"); }
                }
            }
            dlg.OutputTextnl("Group report finished.");
            dlg.EnableOutputSaveTextButton(true);
        }

        public static void CompareShapes()
        {
            ShapeCompare.DoShapeCompare();
        }

        public static void ShapeSubstitute()
        {
            ShapeSubstituteForm.DoShapeSubstitute();
        }

        /// <summary>
        /// Deletes, bottom-up, every shape in the tree whose width and height are both strictly
        /// below the limits, counting successes in deletions and failures in failures. Children are
        /// visited before their parent, so the parent itself may be deleted after its children.
        /// Sub-shapes are walked from the last index down to the first, so deleting one does not
        /// shift the indexes of those still to visit. An exception anywhere inside a sub-shape's
        /// subtree is swallowed by the catch around that call.
        /// </summary>
        private static void WorkThroughSubShapes(Microsoft.Office.Interop.Visio.Shape shpObj, string widthValStr, string heightValStr, string widthUnitsValStr, string heightUnitsValStr, ref int deletions, ref int failures)
        {
            if (shpObj.Shapes.Count > 0)
            {
                for (int i = shpObj.Shapes.Count; i >= 1; i--)
                {
                    try
                    {
                        // work through subshapes first
                        WorkThroughSubShapes(shpObj.Shapes[i], widthValStr, heightValStr, widthUnitsValStr, heightUnitsValStr, ref deletions, ref failures);
                    }
                    catch { }
                }
            }

            // The unit strings from the dialog, such as "mm", pick the unit in which Visio returns
            // each cell's value, so both sides of the comparison are in the user's units.
            double shpWidth = shpObj.CellsU["Width"][widthUnitsValStr];
            double shpHeight = shpObj.CellsU["Height"][heightUnitsValStr];

            double limitWidth = Convert.ToDouble(widthValStr);
            double limitHeight = Convert.ToDouble(heightValStr);

            // Both dimensions must be under their limits. With limits of 1 mm by 1 mm, a shape of
            // 0.5 mm by 3 mm is kept and a shape of 0.5 mm by 0.8 mm is deleted.
            if ((shpWidth < limitWidth) && (shpHeight < limitHeight))
            {
                try
                {
                    // FormulaForce writes the lock cell even when it is guarded, so a shape locked
                    // against deletion can still be deleted. A shape that still refuses to be
                    // deleted is counted as a failure.
                    shpObj.CellsSRC[(short)VisSectionIndices.visSectionObject,
                                (short)VisRowIndices.visRowLock,
                                (short)VisCellIndices.visLockDelete].FormulaForce = "=0";
                    shpObj.Delete();
                    ++deletions;
                }
                catch
                {
                    ++failures;
                }
            }
        }

        /// <summary>
        /// Reads the last-used limits from the registry, lets the user edit them, saves them back,
        /// and then deletes small shapes under each selected shape inside one undo scope, so a
        /// single undo restores them all.
        /// </summary>
        public static void RemoveSmallDetailsFromShapes()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                System.Windows.Forms.MessageBox.Show("No document to work with.");
                return;
            }
            Microsoft.Office.Interop.Visio.Selection vSelection = Globals.ThisAddIn.Application.ActiveWindow.Selection;

            if (vSelection.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select at least one shape.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            string widthValStr = ELRITRA_Registry.GetELRITRARegistry("RemoveSmallDetails", "Width", "1");
            string heightValStr = ELRITRA_Registry.GetELRITRARegistry("RemoveSmallDetails", "Height", "1");
            string widthUnitsValStr = ELRITRA_Registry.GetELRITRARegistry("RemoveSmallDetails", "WidthUnits", "mm");
            string heightUnitsValStr = ELRITRA_Registry.GetELRITRARegistry("RemoveSmallDetails", "HeightUnits", "mm");

            DetailSizeForm ds = new DetailSizeForm();
            // The same defaults of 1 and mm are applied again if a registry read gives null.
            if (widthValStr == null) widthValStr = "1";
            if (heightValStr == null) heightValStr = "1";
            if (widthUnitsValStr == null) widthUnitsValStr = "mm";
            if (heightUnitsValStr == null) heightUnitsValStr = "mm";

            ds.SetWidth(widthValStr);
            ds.SetWidthUnits(widthUnitsValStr);
            ds.SetHeight(heightValStr);
            ds.SetHeightUnits(heightUnitsValStr);
            if (ds.ShowDialog() == DialogResult.OK)
            {
                widthValStr = ds.GetWidth();
                heightValStr = ds.GetHeight();
                widthUnitsValStr = ds.GetWidthUnits();
                heightUnitsValStr = ds.GetHeightUnits();

                ELRITRA_Registry.SetELRITRARegistry("RemoveSmallDetails", "Width", widthValStr);
                ELRITRA_Registry.SetELRITRARegistry("RemoveSmallDetails", "Height", heightValStr);
                ELRITRA_Registry.SetELRITRARegistry("RemoveSmallDetails", "WidthUnits", widthUnitsValStr);
                ELRITRA_Registry.SetELRITRARegistry("RemoveSmallDetails", "HeightUnits", heightUnitsValStr);

                int deletions = 0;
                int failures = 0;

                int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Remove small items");

                // The selection is walked from its last item to its first, matching the reverse
                // order used for sub-shapes.
                for (int i = vSelection.Count; i >= 1; i--)
                {
                    WorkThroughSubShapes(vSelection[(short)i], widthValStr,
                        heightValStr, widthUnitsValStr,
                        heightUnitsValStr, ref deletions, ref failures);
                }


                Globals.ThisAddIn.Application.EndUndoScope(undoScope, true);

                // For example, three deletions and one failure give "3 shapes deleted." and then
                // "Could not delete 1 shapes" on the next line.
                string message = deletions.ToString() + " shapes deleted.";
                if (failures > 0)
                    message = message + "\nCould not delete " + failures.ToString() + " shapes";
                System.Windows.Forms.MessageBox.Show(message);
            }
        }

        /// <summary>
        /// This and each Copy, Paste and Delete wrapper up to ShapePasteTxtTransform forward to
        /// their CopyPasteDelete counterpart and do no checks of their own.
        /// </summary>
        public static void ShapeCopyShapeData()
        {
            CopyPasteDelete.DoShapeCopyShapeData();
        }

        public static void ShapeCopyConnectionPoints()
        {
            CopyPasteDelete.DoShapeCopyConnectionPoints();
        }

        public static void ShapeCopyUserDefinedCells()
        {
            CopyPasteDelete.DoShapeCopyUserDefined();
        }

        public static void ShapeCopyActionsMenu()
        {
            CopyPasteDelete.DoShapeCopyActions();
        }

        public static void ShapeCopyGeometry()
        {
            CopyPasteDelete.DoShapeCopyGeometry();
        }

        public static void ShapePasteShapeData()
        {
            CopyPasteDelete.DoShapePasteShapeData();
        }

        public static void ShapePasteConnectionPoints()
        {
            CopyPasteDelete.DoShapePasteConnectionPoints();
        }

        public static void ShapePasteUserDefinedCells()
        {
            CopyPasteDelete.DoShapePasteUserDefined();
        }

        public static void ShapePasteActions()
        {
            CopyPasteDelete.DoShapePasteActions();
        }

        public static void ShapePasteGeometry()
        {
            CopyPasteDelete.DoShapePasteGeometry();
        }

        public static void ShapeDeleteShapeData()
        {
            CopyPasteDelete.DoShapeDeleteShapeData();
        }

        public static void ShapeDeleteConnectionPoints()
        {
            CopyPasteDelete.DoShapeDeleteConnectionPoints();
        }

        public static void ShapeDeleteUserDefinedCells()
        {
            CopyPasteDelete.DoShapeDeleteUserDefined();
        }

        public static void ShapeDeleteActions()
        {
            CopyPasteDelete.DoShapeDeleteActions();
        }

        public static void ShapeDeleteGeometry()
        {
            CopyPasteDelete.DoShapeDeleteGeometry();
        }

        public static void ShapeCopyTxtTransform()
        {
            CopyPasteDelete.DoShapeCopyTxtTransform();
        }

        public static void ShapePasteTxtTransform()
        {
            CopyPasteDelete.DoShapePasteTxtTransform();
        }

        /// <summary>
        /// Sets the same comment on every selected shape, inside one undo scope.
        /// </summary>
        public static void SetShapesComment()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                System.Windows.Forms.MessageBox.Show("No document to work with.");
                return;
            }
            Microsoft.Office.Interop.Visio.Selection vSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (vSel.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select one or more shapes.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            ShapeCommentForm cf = new ShapeCommentForm();
            if (cf.ShowDialog() == DialogResult.OK)
            {
                // The comment is the shape's Comment cell, a quoted string formula.
                string formula = "\"" + cf.GetComment().Replace("\"", "\"\"") + "\"";
                int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Set shapes comment");
                foreach (Microsoft.Office.Interop.Visio.Shape s in vSel)
                {
                    s.CellsU["Comment"].FormulaU = formula;
                }
                Globals.ThisAddIn.Application.EndUndoScope(undoScope, true);
            }
        }

        /// <summary>
        /// The Nudge form is shown modeless and kept on top, so this method returns while the form
        /// stays open for use on the drawing. It starts at a distance of 1 with units index 0.
        /// </summary>
        public static void ShapesNudge()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                System.Windows.Forms.MessageBox.Show("No document to work with.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            Nudge nudge = new Nudge();
            nudge.SetDistance(1);
            nudge.SetUnits(0);
            nudge.TopMost = true;
            nudge.Show();
        }

        /// <summary>
        /// Clears text formatting on each selected shape. A shape that throws is skipped, and
        /// "Done" is shown in any case.
        /// </summary>
        public static void ClearShapesTextFormatting()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                System.Windows.Forms.MessageBox.Show("No document to analyse.");
                return;
            }
            Microsoft.Office.Interop.Visio.Selection vSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;

            if (vSel.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select one or more shapes.");
                return;
            }

            for (int index = 1; index <= vSel.Count; index++)
            {
                try { ClearTheShapeTextFormatting(vSel[(short)index]); }
                catch { }
            }
            System.Windows.Forms.MessageBox.Show("Done");
        }

        /// <summary>
        /// Applies the same reset as ClearTheShapeTextFormatting to each member of a group that has
        /// text, then recurses into members that have sub-shapes. The registration check runs on
        /// every call, so once for each group reached at any depth.
        /// </summary>
        private static void clearGroupFormatting(Microsoft.Office.Interop.Visio.Shape groupShape)
        {
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            for (int i = 1; i <= groupShape.Shapes.Count; i++)
            {
                Microsoft.Office.Interop.Visio.Shape s = groupShape.Shapes[i];
                if (s.Characters.Text != "")
                {
                    // If the lock formula cannot be read, tmp stays "" and that is what gets
                    // written back afterwards.
                    string tmp = "";
                    try
                    { tmp = s.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLock, (short)VisCellIndices.visLockTextEdit].Formula; }
                    catch { }
                    // Text edits need the text-edit lock off, so its formula is saved, forced to 0
                    // here and restored after the Char cells are written. FormulaForce writes the
                    // cell even when it is guarded.
                    s.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLock, (short)VisCellIndices.visLockTextEdit].FormulaForce = "=0";
                    s.Text = s.Characters.Text;

                    s.CellsU["Char.Font"].ResultIU = 0;
                    // The size is set to 8 in points, while the font, style and color cells are
                    // set to 0 as internal values.
                    s.CellsU["Char.Size"]["pt"] = 8.0;
                    s.CellsU["Char.Style"].ResultIU = 0;
                    s.CellsU["Char.Color"].ResultIU = 0;

                    s.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLock, (short)VisCellIndices.visLockTextEdit].FormulaForce = tmp;
                }
                // A failure inside a nested group is swallowed, so the remaining members of this
                // group are still processed.
                try
                {
                    if (s.Shapes.Count > 0)
                    {
                        clearGroupFormatting(s);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Resets the text of the shape itself, then handles its members through
        /// clearGroupFormatting. The two parts sit in separate try blocks, so a failure on the
        /// shape's own text does not stop its members from being processed.
        /// </summary>
        private static void ClearTheShapeTextFormatting(Microsoft.Office.Interop.Visio.Shape s)
        {
            try
            {
                if (s.Characters.Text != "")
                {
                    // Unlike clearGroupFormatting, a failed read here ends the shape's own part at
                    // once and leaves its lock cell untouched.
                    string tmp = s.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLock, (short)VisCellIndices.visLockTextEdit].Formula;
                    s.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLock, (short)VisCellIndices.visLockTextEdit].FormulaForce = "=0";

                    s.Text = s.Characters.Text;

                    s.CellsU["Char.Font"].ResultIU = 0;
                    s.CellsU["Char.Size"]["pt"] = 8.0;
                    s.CellsU["Char.Style"].ResultIU = 0;
                    s.CellsU["Char.Color"].ResultIU = 0;
                    s.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLock, (short)VisCellIndices.visLockTextEdit].FormulaForce = tmp;
                }
            }
            catch { }
            try
            {
                if (s.Shapes.Count > 0)
                {
                    clearGroupFormatting(s);
                }
            }
            catch { }
        }

        // highlighting code
        public static bool bHighLightEnabled = false;
        /// <summary>
        /// The page index and shape ID identify the glowing shape, so it can be found again after
        /// the selection has moved elsewhere. Both are 0 while no glow is applied.
        /// </summary>
        public static int iStoredShapeID = 0;
        public static int iStoredPageIndex = 0;
        public static string sGlowAppliedMarker = "";
        /// <summary>
        /// The original glow color and glow size formulas, written back by RestoreShapeFormatting.
        /// </summary>
        public static string sStoredShapeGlowColorFormula = "";
        public static string sStoredShapeGlowSizeFormula = "";

        /// <summary>
        /// Gives the first selected shape a glow in the theme accent color, 18 pt wide, after
        /// saving the formulas it replaces. The ID, page and marker are set before the cell writes,
        /// so a restore is still attempted if the writes fail partway.
        /// </summary>
        private static void SetShapeFormatting()
        {
            Microsoft.Office.Interop.Visio.Selection vSel =
                Globals.ThisAddIn.Application.ActiveWindow.Selection;

            iStoredShapeID = vSel[1].ID;
            iStoredPageIndex = Globals.ThisAddIn.Application.ActivePage.Index;
            // This non-empty marker is what the other highlight methods test to know a glow is
            // currently applied and must be restored.
            sGlowAppliedMarker = "hello";
            try
            {
                sStoredShapeGlowColorFormula = vSel[1].CellsSRC[(short)VisSectionIndices.visSectionObject,
                                            (short)VisRowIndices.visRowOtherEffectProperties,
                                            (short)VisCellIndices.visGlowColor].FormulaU;
                vSel[1].CellsSRC[(short)VisSectionIndices.visSectionObject,
                                            (short)VisRowIndices.visRowOtherEffectProperties,
                                            (short)VisCellIndices.visGlowColor].FormulaU = "THEMEGUARD(THEMEVAL(\"AccentColor5\"))";
                sStoredShapeGlowSizeFormula = vSel[1].CellsSRC[(short)VisSectionIndices.visSectionObject,
                                            (short)VisRowIndices.visRowOtherEffectProperties,
                                            (short)VisCellIndices.visGlowSize].FormulaU;
                vSel[1].CellsSRC[(short)VisSectionIndices.visSectionObject,
                                            (short)VisRowIndices.visRowOtherEffectProperties,
                                            (short)VisCellIndices.visGlowSize].FormulaU = "18 pt";
            }
            catch { }
        }

        /// <summary>
        /// Finds the shape by its stored page index and ID in the active document rather than
        /// through the selection, so it works after the selection has changed. A missing page or
        /// shape, or another active document, makes the lookup throw, which is swallowed. All
        /// stored state is cleared in either case.
        /// </summary>
        private static void RestoreShapeFormatting()
        {
            try
            {
                Globals.ThisAddIn.Application.ActiveDocument.Pages[iStoredPageIndex].Shapes.ItemFromID[iStoredShapeID].CellsSRC[(short)VisSectionIndices.visSectionObject,
                                                    (short)VisRowIndices.visRowOtherEffectProperties,
                                                    (short)VisCellIndices.visGlowColor].FormulaU = sStoredShapeGlowColorFormula;
                Globals.ThisAddIn.Application.ActiveDocument.Pages[iStoredPageIndex].Shapes.ItemFromID[iStoredShapeID].CellsSRC[(short)VisSectionIndices.visSectionObject,
                                                    (short)VisRowIndices.visRowOtherEffectProperties,
                                                    (short)VisCellIndices.visGlowSize].FormulaU = sStoredShapeGlowSizeFormula;
            }
            catch { }
            iStoredShapeID = 0;
            iStoredPageIndex = 0;
            sGlowAppliedMarker = "";
            sStoredShapeGlowColorFormula = "";
            sStoredShapeGlowSizeFormula = "";
        }

        /// <summary>
        /// Only sets the flag. Nothing glows until the next call to Shape_Selection_Changed.
        /// </summary>
        public static void HighlightEnableAction()
        {
            bHighLightEnabled = true;
        }

        /// <summary>
        /// Turns the highlight off. If a glow is applied, the shape's formulas are restored;
        /// otherwise only the stored fields are reset.
        /// </summary>
        public static void HighlightDisableAction()
        {
            bHighLightEnabled = false;
            if (sGlowAppliedMarker == "")
            {
                iStoredShapeID = 0;
                iStoredPageIndex = 0;
                sGlowAppliedMarker = "";
                sStoredShapeGlowColorFormula = "";
                sStoredShapeGlowSizeFormula = "";
                return;
            }
            RestoreShapeFormatting();
        }

        /// <summary>
        /// Does nothing while highlighting is disabled, and reads the active window's selection
        /// rather than WinObj. With nothing selected or more than one shape selected, any glow is
        /// removed. With exactly one shape, the old glow is removed and the new shape glows. For
        /// example, selecting A makes A glow, then selecting B restores A and makes B glow, and
        /// selecting both leaves neither glowing.
        /// </summary>
        public static void Shape_Selection_Changed(Microsoft.Office.Interop.Visio.Window WinObj)
        {
            if (bHighLightEnabled)
            {
                Microsoft.Office.Interop.Visio.Selection vSel =
                    Globals.ThisAddIn.Application.ActiveWindow.Selection;
                if (vSel.Count == 0)
                {
                    if (sGlowAppliedMarker != "")
                    {
                        RestoreShapeFormatting();
                    }
                    return;
                }

                if (vSel.Count == 1)
                {
                    // Restoring before applying matters when the same shape is selected again: the
                    // formulas saved by SetShapeFormatting are then its originals, not the glow
                    // values.
                    if (sGlowAppliedMarker != "")
                    {
                        RestoreShapeFormatting();
                    }
                    SetShapeFormatting();
                }
                else if(sGlowAppliedMarker != "")
                {
                    RestoreShapeFormatting();
                }
            }
        }

        /// <summary>
        /// Puts the selected 2-D shapes on one centre line through the primary shape's pin and
        /// glues each selected 1-D shape's ends to the nearest 2-D shape. All of this happens
        /// inside one undo scope.
        /// </summary>
        public static void AlignAndGlue()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                System.Windows.Forms.MessageBox.Show("No document to work with.");
                return;
            }
            Microsoft.Office.Interop.Visio.Selection vSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            // Shapes whose OneD is 0 are the 2-D boxes. Only these count for the selection check.
            List<Shape> boxes = vSel.Cast<Shape>().Where(s => s.OneD == 0).ToList();
            if (boxes.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select one or more 2-D shapes.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

            Shape primary = vSel.PrimaryItem;
            // If the primary item is missing or is 1-D, the first box is used instead.
            if (primary == null || primary.OneD != 0) primary = boxes[0];
            // Shapes spread out more across than down are put on the primary shape's horizontal
            // centre line, the others on its vertical one.
            bool alongX = boxes.Max(s => s.CellsU["PinX"].ResultIU) - boxes.Min(s => s.CellsU["PinX"].ResultIU)
                       >= boxes.Max(s => s.CellsU["PinY"].ResultIU) - boxes.Min(s => s.CellsU["PinY"].ResultIU);
            // For pins at (1, 5), (4, 5.5) and (8, 6), the spread across is 7 and the spread down
            // is 1, so alongX is true and every box's PinY is set to the primary's PinY. A tie
            // also picks PinY, because the test uses >=.
            string pin = alongX ? "PinY" : "PinX";

            int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Align and glue");
            // Each end of a 1-D shape is glued to the 2-D shape whose pin is nearest to it.
            foreach (Shape line in vSel.Cast<Shape>().Where(s => s.OneD != 0).ToList())
            {
                foreach (string end in new[] { "Begin", "End" })
                {
                    double x = line.CellsU[end + "X"].ResultIU, y = line.CellsU[end + "Y"].ResultIU;
                    // Distances are compared squared, which gives the same order as true
                    // distances. When two boxes are equally near, OrderBy is stable, so the one
                    // earlier in the selection wins.
                    Shape nearest = boxes.OrderBy(b => Math.Pow(b.CellsU["PinX"].ResultIU - x, 2) + Math.Pow(b.CellsU["PinY"].ResultIU - y, 2)).First();
                    line.CellsU[end + "X"].GlueTo(nearest.CellsU["PinX"]);
                }
            }
            // The centre is read after the gluing, and the boxes are moved after it, so the glued
            // line ends move with the boxes.
            double centre = primary.CellsU[pin].ResultIU;
            foreach (Shape box in boxes)
            {
                box.CellsU[pin].ResultIU = centre;
            }
            Globals.ThisAddIn.Application.EndUndoScope(undoScope, true);
        }

        /// <summary>
        /// Opens a form that runs the callback once for each direction the user chooses. Each run
        /// checks the current selection again and rotates its shapes inside its own undo scope.
        /// </summary>
        public static void DoInstantIsometrics()
        {
            var form = new InstantIsometricsForm(direction =>
            {
                ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
                Microsoft.Office.Interop.Visio.Selection selection = Globals.ThisAddIn.Application.ActiveWindow.Selection;
                if (selection.Count == 0)
                {
                    MessageBox.Show("Please select one or more shapes.", "Instant Isometrics", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                var undoScopeID = Globals.ThisAddIn.Application.BeginUndoScope("Instant Isometrics");
                try
                {
                    var page = selection.ContainingPage;
                    // The IDs are collected first and each shape is looked up by ID on the
                    // selection's page, so the loop does not depend on the Selection object while
                    // shapes are rotated.
                    var shapeIds = selection.Cast<Shape>().Select(s => s.ID).ToList();
                    foreach (var shapeId in shapeIds)
                    {
                        InstantIsometrics.RotateShape(page.Shapes.ItemFromID[shapeId], direction);
                    }

                    Globals.ThisAddIn.Application.EndUndoScope(undoScopeID, true);
                }
                catch (Exception ex)
                {
                    // Passing false ends the undo scope without committing it, so rotations
                    // already applied in this run are discarded before the error is shown.
                    Globals.ThisAddIn.Application.EndUndoScope(undoScopeID, false);
                    MessageBox.Show($"An error happened {ex.Message}", "Instant Isometrics", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            });

            // The form is shown modeless and owned by the Visio main window, found through its
            // window handle.
            int hwnd = Globals.ThisAddIn.Application.WindowHandle32;
            form.Show(NativeWindow.FromHandle(new IntPtr(hwnd)));
        }

            /// <summary>
            /// Grouping the selection and centring the group moves all of its shapes as one block,
            /// so their positions relative to each other are kept. Ungrouping then leaves them
            /// where they are. Errors are swallowed and the undo scope is committed anyway.
            /// </summary>
            public static void SelectionPageAlignMiddleHorzButton()
        {
            Microsoft.Office.Interop.Visio.Selection vSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (vSel.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select one or more shapes.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Selection Page Align Middle Horizontal");
            try
            {
                Microsoft.Office.Interop.Visio.Shape g = vSel.Group();
                g.CellsU["PinX"].Formula = "=ThePage!PageWidth/2";
                g.Ungroup();
            }
            catch { }
            Globals.ThisAddIn.Application.EndUndoScope(undoScope, true); 
        }

        /// <summary>
        /// The vertical form of the method above: the block is centred on half the page height.
        /// </summary>
        public static void SelectionPageAlignMiddleVertButton ()
        {
            Microsoft.Office.Interop.Visio.Selection vSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (vSel.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select one or more shapes.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Selection Page Align Middle Vertical");
            try
            {
                Microsoft.Office.Interop.Visio.Shape g = vSel.Group();
                g.CellsU["PinY"].Formula = "=ThePage!PageHeight/2";
                g.Ungroup();
            }
            catch { }
            Globals.ThisAddIn.Application.EndUndoScope(undoScope, true); 
        }

        /// <summary>
        /// Unlike the grouped form, each shape's own pin is centred, so the shapes line up on the
        /// page's vertical centre line. The formula keeps PinX tied to the page width. An exception
        /// ends the loop, and the shapes already changed keep their new pin.
        /// </summary>
        public static void SelectedShapesPageAlignMiddleHorzButton()
        {
            Microsoft.Office.Interop.Visio.Selection vSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (vSel.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select one or more shapes.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Selected Shapes Page Align Middle Horizontal");

            try
            {
                foreach (Microsoft.Office.Interop.Visio.Shape s in vSel)
                {
                    s.CellsU["PinX"].Formula = "=ThePage!PageWidth/2";
                }
            }
            catch
            {
            }
            Globals.ThisAddIn.Application.EndUndoScope(undoScope, true); 
        }

        /// <summary>
        /// The vertical form of the method above: each shape's PinY is set by formula to half the
        /// page height.
        /// </summary>
        public static void SelectedShapesPageAlignMiddleVertButton()
        {
            Microsoft.Office.Interop.Visio.Selection vSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
            if (vSel.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select one or more shapes.");
                return;
            }
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);
            int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Selected Shapes Page Align Middle Vertical");
            try
            {
                foreach (Microsoft.Office.Interop.Visio.Shape s in vSel)
                {
                    s.CellsU["PinY"].Formula = "=ThePage!PageHeight/2";
                }
            }
            catch { }
            Globals.ThisAddIn.Application.EndUndoScope(undoScope, true); 
        }
    }
}
