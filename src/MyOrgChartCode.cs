/*
 * Provides org chart commands for the active Visio document: deleting picture sub-shapes from org
 * chart shapes, and counting people by role across the whole document, the active page, the
 * current selection, or one selected shape plus everyone reachable below it. A shape counts as a
 * person when it has a User.HasSubordinates cell. Its role comes from the numeric User.ShapeType
 * cell, mapped through the same seven-case switch in every method. Each public command first
 * refuses to run without an active document, then calls the registration routine, then tallies
 * into local integers and writes them to a new OutputDialog. The subordinate count passes its
 * counters by reference to the recursive AccumulateSubordinates, which follows outgoing
 * connections shape by shape.
 */
using System;
using System.Windows.Forms;
using Vis = Microsoft.Office.Interop.Visio;

namespace ELRITRA {
  /// <summary>
  /// Holds only static commands with no fields, so nothing is kept between calls and each command
  /// reads the document afresh.
  /// </summary>
  internal class MyOrgChartCode {
    // --------------------------------------------------------------------------
    //  Remove all pictures from OrgChart
    // --------------------------------------------------------------------------
    public static void MyOrgChartDocumentRemoveAllPictures() {
      // The check comes before anything else because every later step reads pages, shapes or the
      // selection of the active document or window.
      if (Globals.ThisAddIn.Application.ActiveDocument == null) {
        MessageBox.Show("No document to work with.");
        return;
      }
      // Runs only once an active document is confirmed, and before any shape is read or changed.
      ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

      Vis.Document doc = Globals.ThisAddIn.Application.ActiveDocument;

      // A picture in an org chart shape is a foreign object (image) among its sub-shapes.
      int pictureCount = 0;
      // All deletions happen inside one undo scope, so a single Undo in Visio restores every
      // removed picture together. The scope is opened before the first Delete and closed after the
      // last.
      int undoScope = Globals.ThisAddIn.Application.BeginUndoScope("Remove all pictures");
      // Pages and Shapes collections are 1-based, hence the loops run from 1 to Count inclusive.
      // Only top-level shapes of each page are visited, so an org chart shape nested inside a
      // group is not reached.
      for (int p = 1; p <= doc.Pages.Count; p++) {
        Vis.Shapes shapes = doc.Pages[p].Shapes;
        for (int i = 1; i <= shapes.Count; i++) {
          Vis.Shape shape = shapes.ItemU[i];
          // Only shapes carrying User.HasSubordinates are searched, so pictures placed loose on
          // the page are left alone.
          if (shape.CellExists["User.HasSubordinates", (short)Vis.VisExistsFlags.visExistsAnywhere] != 0) {
            // Walks sub-shapes from the last index down because each Delete shifts later items
            // forward. With sub-shapes [text, picture, picture], counting upward would delete
            // index 2, move the other picture into index 2, then stop at j = 3 and miss it. Only
            // direct sub-shapes are checked.
            for (int j = shape.Shapes.Count; j >= 1; j--) {
              if (shape.Shapes[j].Type == (short)Vis.VisShapeTypes.visTypeForeignObject) {
                shape.Shapes[j].Delete();
                pictureCount++;
              }
            }
          }
        }
      }
      // Passing true commits the scope, keeping every deletion as one undoable action.
      Globals.ThisAddIn.Application.EndUndoScope(undoScope, true);
      // The number reported is the count of Delete calls made; it is zero when no org chart shape
      // holds a picture.
      MessageBox.Show(pictureCount.ToString() + " pictures removed.");

    } // End MyOrgChartDocumentRemoveAllPictures.

    // --------------------------------------------------------------------------
    //  Display OrgChart Head Count dialog and produce a document report
    // --------------------------------------------------------------------------
    public static void MyOrgChartDocumentHeadCount() {
      if (Globals.ThisAddIn.Application.ActiveDocument == null) {
        MessageBox.Show("No document to work with.");
        return;
      }
      ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

      // Get a reference to the active document.
      Vis.Document doc = Globals.ThisAddIn.Application.ActiveDocument;

      // Get reports.
      int orgChartShapeCount = 0;
      // There is one counter per role, plus orgChartShapeCount for all org chart shapes. The total
      // can exceed the sum of the roles, because a ShapeType outside 0 to 6 matches no case yet is
      // still counted.
      int executivesCount = 0;
      int managerCount = 0;
      int positionCount = 0;
      int assistantCount = 0;
      int consultantCount = 0;
      int vacancyCount = 0;
      int staffCount = 0;
      for (int p = 1; p <= doc.Pages.Count; p++) {
        Vis.Shapes shapes = doc.Pages[p].Shapes;
        if (shapes.Count > 0) {
          for (int i = 1; i <= shapes.Count; i++) {
            // See if a report shape.
            Vis.Shape shape = shapes.ItemU[i];
            // The presence of User.HasSubordinates is what marks a shape as an org chart person.
            // visExistsAnywhere also accepts a cell inherited from the master, so shapes dropped from
            // the stencil qualify. Shapes without this cell are skipped entirely.
            if (shape.CellExists["User.HasSubordinates", (short)Vis.VisExistsFlags.visExistsAnywhere] != 0) {
              // Convert.ToInt16 rounds the double cell result to the nearest integer with halves
              // going to even, so 1.6 counts as a Manager and 2.5 as a Position. A value outside
              // the short range throws OverflowException.
              int shapeType = Convert.ToInt16(shape.CellsU["User.ShapeType"].Result[""]);
              // The total is incremented before the switch, so every qualifying shape adds to it
              // whatever its type.
              orgChartShapeCount++;
              // Case labels follow the numeric codes, not the report order; the report lists
              // Assistants before Staff and Vacancies last.
              switch (shapeType) {
              case 0:  // Executive
                executivesCount++;
                break;

              case 1:  // Manager
                managerCount++;
                break;

              case 2:  // Position
                positionCount++;
                break;

              case 3:  // Consultant
                consultantCount++;
                break;

              case 4:  // Vacancy
                vacancyCount++;
                break;

              case 5:  // Assistant
                assistantCount++;
                break;

              case 6:  // Staff
                staffCount++;
                break;
              }
            }
          }
        }
      }

      // Setup dialog display.
      OutputDialog od = new OutputDialog();
      od.Text = "Document Head Count";
      od.EnableExcelButton(false);
      od.EnableStopButton(false);
      // Save text stays disabled while the lines are written and is switched back on after the
      // last one, so it only becomes available once the whole report is in the dialog.
      od.EnableOutputSaveTextButton(false);
      od.Show();
      od.BringToFront();
      // Each OutputTextnl call writes one line, and the role lines are indented two spaces under
      // the total.
      od.OutputTextnl("Document head count = " + orgChartShapeCount.ToString());
      od.OutputTextnl("  Executives: " + executivesCount.ToString());
      od.OutputTextnl("  Managers: " + managerCount.ToString());
      od.OutputTextnl("  Positions: " + positionCount.ToString());
      od.OutputTextnl("  Consultants: " + consultantCount.ToString());
      od.OutputTextnl("  Assistants: " + assistantCount.ToString());
      od.OutputTextnl("  Staff: " + staffCount.ToString());
      od.OutputTextnl("  Vacancies: " + vacancyCount.ToString());
      od.EnableOutputSaveTextButton(true);

    } // End MyOrgChartDocumentHeadCount.

    // --------------------------------------------------------------------------
    //  Count Active Page head count.
    // --------------------------------------------------------------------------
    public static void MyOrgChartPageHeadCount() {
      if (Globals.ThisAddIn.Application.ActiveDocument == null) {
        MessageBox.Show("No document to work with.");
        return;
      }
      ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

      // Get a reference to the active page.
      Vis.Page page = Globals.ThisAddIn.Application.ActivePage;

      // Get reports.
      int orgChartShapeCount = 0;
      int executivesCount = 0;
      int managerCount = 0;
      int positionCount = 0;
      int assistantCount = 0;
      int consultantCount = 0;
      int vacancyCount = 0;
      int staffCount = 0;
      Vis.Shapes shapes = page.Shapes;
      // An empty page shows a message instead of a dialog of zeros. The count here is of all
      // top-level shapes, so a page holding only connectors or text still opens the dialog and
      // reports zero people.
      if (shapes.Count > 0) {
        for (int i = 1; i <= shapes.Count; i++) {
          // See if a report shape.
          Vis.Shape shape = shapes.ItemU[i];
          if (shape.CellExists["User.HasSubordinates", (short)Vis.VisExistsFlags.visExistsAnywhere] != 0) {
            int shapeType = Convert.ToInt16(shape.CellsU["User.ShapeType"].Result[""]);
            orgChartShapeCount++;
            switch (shapeType) {
            case 0:  // Executive
              executivesCount++;
              break;

            case 1:  // Manager
              managerCount++;
              break;

            case 2:  // Position
              positionCount++;
              break;

            case 3:  // Consultant
              consultantCount++;
              break;

            case 4:  // Vacancy
              vacancyCount++;
              break;

            case 5:  // Assistant
              assistantCount++;
              break;

            case 6:  // Staff
              staffCount++;
              break;
            }
          }
        }

        // Setup dialog display.
        OutputDialog od = new OutputDialog();
        // The dialog setup matches the document report; only the title and the first line's
        // wording differ.
        od.Text = "Page Head Count";
        od.EnableExcelButton(false);
        od.EnableStopButton(false);
        od.EnableOutputSaveTextButton(false);
        od.Show();
        od.BringToFront();
        od.OutputTextnl("Page head count = " + orgChartShapeCount.ToString());
        od.OutputTextnl("  Executives: " + executivesCount.ToString());
        od.OutputTextnl("  Managers: " + managerCount.ToString());
        od.OutputTextnl("  Positions: " + positionCount.ToString());
        od.OutputTextnl("  Consultants: " + consultantCount.ToString());
        od.OutputTextnl("  Assistants: " + assistantCount.ToString());
        od.OutputTextnl("  Staff: " + staffCount.ToString());
        od.OutputTextnl("  Vacancies: " + vacancyCount.ToString());
        od.EnableOutputSaveTextButton(true);

      } else {
        MessageBox.Show("No shapes to work with.");
      }
    } // End MyOrgChartPageHeadCount.

    // --------------------------------------------------------------------------
    //  Count the head count of the selected shapes.
    // --------------------------------------------------------------------------
    public static void MyOrgChartSelectionHeadCount() {
      if (Globals.ThisAddIn.Application.ActiveDocument == null) {
        MessageBox.Show("No document to work with.");
        return;
      }
      ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

      // Get reports.
      int orgChartShapeCount = 0;
      int executivesCount = 0;
      int managerCount = 0;
      int positionCount = 0;
      int assistantCount = 0;
      int consultantCount = 0;
      int vacancyCount = 0;
      int staffCount = 0;
      // Selected shapes are taken as they are. A selected group counts only if the group itself
      // carries User.HasSubordinates, and its members are not looked into.
      Vis.Selection sel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
      // A selection containing only non-org shapes still opens the dialog, reporting all zeros.
      if (sel.Count > 0) {
        for (int i = 1; i <= sel.Count; i++) {
          // See if a report shape.
          Vis.Shape shape = sel[(short)i];
          if (shape.CellExists["User.HasSubordinates", (short)Vis.VisExistsFlags.visExistsAnywhere] != 0) {
            int shapeType = Convert.ToInt16(shape.CellsU["User.ShapeType"].Result[""]);
            orgChartShapeCount++;
            switch (shapeType) {
            case 0:  // Executive
              executivesCount++;
              break;

            case 1:  // Manager
              managerCount++;
              break;

            case 2:  // Position
              positionCount++;
              break;

            case 3:  // Consultant
              consultantCount++;
              break;

            case 4:  // Vacancy
              vacancyCount++;
              break;

            case 5:  // Assistant
              assistantCount++;
              break;

            case 6:  // Staff
              staffCount++;
              break;
            }
          }
        }

        // Setup dialog display.
        OutputDialog od = new OutputDialog();
        od.Text = "Selection Head Count";
        od.EnableExcelButton(false);
        od.EnableStopButton(false);
        od.EnableOutputSaveTextButton(false);
        od.Show();
        od.BringToFront();
        od.OutputTextnl("Selection head count = " + orgChartShapeCount.ToString());
        od.OutputTextnl("  Executives: " + executivesCount.ToString());
        od.OutputTextnl("  Managers: " + managerCount.ToString());
        od.OutputTextnl("  Positions: " + positionCount.ToString());
        od.OutputTextnl("  Consultants: " + consultantCount.ToString());
        od.OutputTextnl("  Assistants: " + assistantCount.ToString());
        od.OutputTextnl("  Staff: " + staffCount.ToString());
        od.OutputTextnl("  Vacancies: " + vacancyCount.ToString());
        od.EnableOutputSaveTextButton(true);

      } else {
        MessageBox.Show("No shapes to work with.");
      }

    } // End MyOrgChartSelectionHeadCount.

    // --------------------------------------------------------------------------
    //  Count the head count of the selected shape and its subordinates.
    // --------------------------------------------------------------------------
    public static void MyOrgChartSubordinatesHeadCount() {
      if (Globals.ThisAddIn.Application.ActiveDocument == null) {
        MessageBox.Show("No document to work with.");
        return;
      }
      ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false);

      // Gain access to selected shape.
      Vis.Selection sel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
      // Both an empty selection and a multiple selection lead to the same prompt.
      if (sel.Count == 1) {
        // Use this shape and its subordinates.
        Vis.Shape shape1 = sel[1];
        // The selected shape must itself be an org chart shape. Otherwise nothing is walked, even
        // if it has connections.
        if (shape1.CellExists["User.HasSubordinates", (short)Vis.VisExistsFlags.visExistsAnywhere] != 0) {
          // Count parents.
          string outputText = "";
          int orgChartShapeCount = 0;
          int executivesCount = 0;
          int managerCount = 0;
          int positionCount = 0;
          int assistantCount = 0;
          int consultantCount = 0;
          int vacancyCount = 0;
          int staffCount = 0;
          // The selected shape is counted before any subordinate, so the reported subordinate head
          // count includes the starting person. A manager with two direct reports gives a total of
          // 3.
          int shapeType = Convert.ToInt16(shape1.CellsU["User.ShapeType"].Result[""]);
          orgChartShapeCount++;
          switch (shapeType) {
          case 0:  // Executive
            executivesCount++;
            break;

          case 1:  // Manager
            managerCount++;
            break;

          case 2:  // Position
            positionCount++;
            break;

          case 3:  // Consultant
            consultantCount++;
            break;

          case 4:  // Vacancy
            vacancyCount++;
            break;

          case 5:  // Assistant
            assistantCount++;
            break;

          case 6:  // Staff
            staffCount++;
            break;
          }

          // Get subordinates.
          Array subordinateIds = shape1.ConnectedShapes(Vis.VisConnectedShapesFlags.visConnectedShapesOutgoingNodes, "");
          // Only a null result adds the note to outputText. A non-null array with no elements
          // leaves outputText empty, so the report starts with a blank line.
          if (subordinateIds != null) {
            // Each ID starts a depth-first walk with a two-space level prefix. All counters are
            // passed by reference, so every level adds into these same totals.
            foreach (int subordinateId in subordinateIds) {
              AccumulateSubordinates("  ", subordinateId, ref outputText, ref orgChartShapeCount, ref executivesCount, ref managerCount, ref positionCount, ref assistantCount, ref consultantCount, ref vacancyCount, ref staffCount);
            }
          } else {
            outputText += "No connections found";
          }

          // Setup dialog display.
          OutputDialog od = new OutputDialog();
          od.Text = "Subordinate Head Count";
          od.EnableExcelButton(false);
          od.EnableStopButton(false);
          od.EnableOutputSaveTextButton(false);
          od.Show();
          od.BringToFront();
          // outputText is written ahead of the totals and holds at most the no-connections note.
          od.OutputTextnl(outputText);
          od.OutputTextnl("Subordinate head count = " + orgChartShapeCount.ToString());
          od.OutputTextnl("  Executives: " + executivesCount.ToString());
          od.OutputTextnl("  Managers: " + managerCount.ToString());
          od.OutputTextnl("  Positions: " + positionCount.ToString());
          od.OutputTextnl("  Consultants: " + consultantCount.ToString());
          od.OutputTextnl("  Assistants: " + assistantCount.ToString());
          od.OutputTextnl("  Staff: " + staffCount.ToString());
          od.OutputTextnl("  Vacancies: " + vacancyCount.ToString());
          od.EnableOutputSaveTextButton(true);

        } else {
          MessageBox.Show("This isn't an Org Chart shape.");
        }
      } else {
        MessageBox.Show("Please select just one shape.");
      }
    } // End MyOrgChartSubordinatesHeadCount.

    // ------------------------------------------------------------------------
    //  AccumulateSubordinates
    // ------------------------------------------------------------------------
    static void AccumulateSubordinates(string levelText, int shapeId, ref string outputText, ref int orgChartShapeCount, ref int executivesCount, ref int managerCount, ref int positionCount, ref int assistantCount, ref int consultantCount, ref int vacancyCount, ref int staffCount) {
      // Looks the ID up on the active page, so the walk assumes each connected shape lies on the
      // page in view; shape IDs in Visio are unique only within a page.
      Vis.Shape shape = Globals.ThisAddIn.Application.ActivePage.Shapes.ItemFromID[shapeId];
      // A connected shape without User.HasSubordinates adds nothing, and its own connections are
      // not followed, so the walk stops at any non org chart shape in a chain.
      if (shape.CellExists["User.HasSubordinates", (short)Vis.VisExistsFlags.visExistsAnywhere] != 0) {
        // Uses the same rounding and role mapping as the callers; a shape type outside 0 to 6
        // raises only the total.
        int shapeType = Convert.ToInt16(shape.CellsU["User.ShapeType"].Result[""]);
        orgChartShapeCount++;
        switch (shapeType) {
        case 0:  // Executive
          executivesCount++;
          break;

        case 1:  // Manager
          managerCount++;
          break;

        case 2:  // Position
          positionCount++;
          break;

        case 3:  // Consultant
          consultantCount++;
          break;

        case 4:  // Vacancy
          vacancyCount++;
          break;

        case 5:  // Assistant
          assistantCount++;
          break;

        case 6:  // Staff
          staffCount++;
          break;
        }

        // Get subordinates.
        Array subordinateIds = shape.ConnectedShapes(Vis.VisConnectedShapesFlags.visConnectedShapesOutgoingNodes, "");
        if (subordinateIds != null) {
          foreach (int subordinateId in subordinateIds) {
            // levelText grows by two spaces per level, so at depth three it is six spaces. No
            // visited set is kept, so a shape reachable along two connection paths is counted once
            // per path.
            AccumulateSubordinates(levelText + "  ", subordinateId, ref outputText, ref orgChartShapeCount, ref executivesCount, ref managerCount, ref positionCount, ref assistantCount, ref consultantCount, ref vacancyCount, ref staffCount);
          }
        }
      }
    } // End AccumulateSubordinates.
  }
}
