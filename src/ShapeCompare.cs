/*
 * Compares two Visio shapes and writes a plain-text report of where they differ. DoShapeCompare
 * takes the two shapes selected in the active window, opens an output dialog and calls
 * CompareTwoShapes. CompareTwoShapes checks master name, grouping, text, pin, size, geometry and
 * layer cells itself, and passes row-based sections to CompareSection and fixed rows of the object
 * section to CompareObjectSection. Every check compares cell Formula strings and reports through
 * GenericCompare.AddDifference, sharing one report string and one difference counter passed by
 * ref. Each step has its own try/catch, so a read that fails is written into the report or
 * ignored, and the later checks still run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
	/// <summary>
	/// Holds only static methods and keeps no state of its own; every result goes back through the
	/// ref report string and ref counter.
	/// </summary>
	class ShapeCompare
	{
		/// <summary>
		/// Returns the name of the shape's master, or the shape's own name when reading the
		/// master's name throws, so shapes with and without a usable master can still be compared
		/// by name.
		/// </summary>
		public static string GetMasterName(Shape s)
		{
			string result;
			try
			{
				result = s.Master.Name;
			}
			catch
			{
				result = s.Name;
			}
			return result;
		}

		/// <summary>
		/// Compares one row-based section in three stages: whether the section exists, then the row
		/// counts, then each row's names and cell formulas. Only the first mismatch among the first
		/// two stages is reported, because later stages are skipped. Columns run from startCell to
		/// endCell inclusive, and offsetRow is added to each row index. A read that throws leaves
		/// an empty string, so a cell missing in one shape is reported only when the other shape's
		/// formula is not empty.
		/// </summary>
		public static void CompareSection(ref string outputText, Shape s1, Shape s2, short section, short startCell, short endCell, short offsetRow,
			 string sectionDifferentText, string rowCountDifferentText, string cellsDifferentText, ref int errorCount)
		{

			// first see if section exists in both
			short section1exists = 0;
			// A failed existence check leaves 0, the same as a section that is absent.
			short section2exists = 0;
			try
			{
				section1exists = s1.get_SectionExists(section, (short)VisExistsFlags.visExistsAnywhere);
			}
			catch { }
			try
			{
				section2exists = s2.get_SectionExists(section, (short)VisExistsFlags.visExistsAnywhere);
			}
			catch { }

			// When one shape has the section and the other does not, one difference is recorded
			// and no rows are read.
			if (section1exists != section2exists)
			{
				GenericCompare.AddDifference(ref outputText, sectionDifferentText, ref errorCount);
			}
			else
			{
				// Row counts also stay 0 when the read throws, so a failed read counts as an empty
				// section.
				short rowCount1 = 0;
				short rowCount2 = 0;

				try
				{
					rowCount1 = s1.get_RowCount(section);
				}
				catch { }

				try
				{
					rowCount2 = s2.get_RowCount(section);
				}
				catch { }

				// Rows can't be paired when the counts differ, so only the two counts are reported
				// and no cells are compared.
				if (rowCount1 != rowCount2)
				{
					GenericCompare.AddDifference(ref outputText, rowCountDifferentText, rowCount1.ToString(), rowCount2.ToString(), ref errorCount);
				}
				else
				{
					// rows exist, so compare the rows
					if (rowCount1 > 0)
					{
						// The bound is read from s1 again on each pass. For example, 3 rows with
						// offsetRow 0 visits rows 0, 1 and 2.
						for (short rowIndex = 0; rowIndex <= s1.get_RowCount(section) - 1; rowIndex++)
						{
							// check RowNameU
							string s_one = "";
							string s_two = "";
							try
							{
								// The row's universal name is read through the cell in column 0 of
								// that row.
								s_one = s1.get_CellsSRC(section, (short)(offsetRow + rowIndex), 0).RowNameU;
							}
							catch { }
							try
							{
								s_two = s2.get_CellsSRC(section, (short)(offsetRow + rowIndex), 0).RowNameU;
							}
							catch { }
							if (s_one != s_two)
							{
								GenericCompare.AddDifference(ref outputText, "RowNameU for " + cellsDifferentText, s_one, s_two, ref errorCount);
							}

							// next check RowName
							s_one = "";
							s_two = "";
							try
							{
								// The local row name is checked separately, so a row that differs
								// only in its local name is still reported.
								s_one = s1.get_CellsSRC(section, (short)(offsetRow + rowIndex), 0).RowName;
							}
							catch { }
							try
							{
								s_two = s2.get_CellsSRC(section, (short)(offsetRow + rowIndex), 0).RowName;
							}
							catch { }
							if (s_one != s_two)
							{
								GenericCompare.AddDifference(ref outputText, "RowName for " + cellsDifferentText, s_one, s_two, ref errorCount);
							}


							// Next, Go through all the cells of the row
							for (short cellColumnIndex = startCell; cellColumnIndex <= endCell; cellColumnIndex++)
							{
								// Columns are inclusive at both ends. For example, startCell 0 and
								// endCell 7 reads 8 cells in each row.
								s_one = "";
								s_two = "";
								try
								{
									s_one = s1.get_CellsSRC(section, (short)(offsetRow + rowIndex), cellColumnIndex).Formula;
								}
								catch { }
								try
								{
									s_two = s2.get_CellsSRC(section, (short)(offsetRow + rowIndex), cellColumnIndex).Formula;
								}
								catch { }
								// For the listed sections, the column index picks a readable cell
								// name from a CellNames table. Any other section is reported
								// without a row or cell name.
								if (s_one != s_two)
								{
									// special cases to get a friendly cell name for certain sections
									if (section == (short)VisSectionIndices.visSectionAction)
									{
										// The table is indexed directly by column. An index
										// outside the table throws out of this method, and the
										// caller's catch ends the comparison of that section.
										string cellName = CellNames.actionsCellNames[(int)cellColumnIndex];
										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else if (section == (short)VisSectionIndices.visSectionCharacter)
									{
										string cellName = "??";
										// Character columns come from two tables. Columns 0 to 17
										// index the first table directly. Columns 51 to 57 index
										// the second table shifted by 51, so column 53 reads entry
										// 2. Any other column is labelled "??".
										if (cellColumnIndex <= 17)
										{
											cellName = CellNames.characterCellNames[(int)cellColumnIndex];
										}
										else if (cellColumnIndex >= 51 && cellColumnIndex <= 57)
										{
											cellName = CellNames.character51CellNames[cellColumnIndex - 51];
										}
										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else if (section == (short)VisSectionIndices.visSectionConnectionPts)
									{
										string cellName = CellNames.connectionPointsCellNames[(int)cellColumnIndex];
										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else if (section == (short)VisSectionIndices.visSectionControls)
									{
										string cellName = CellNames.controlsCellNames[(int)cellColumnIndex];

										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else if (section == (short)VisSectionIndices.visSectionProp)
									{
										string cellName = CellNames.customPropsCellNames[(int)cellColumnIndex];

										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else if (section == (short)VisSectionIndices.visSectionHyperlink)
									{
										string cellName = CellNames.hyperlinkCellNames[(int)cellColumnIndex];

										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else if (section == (short)VisSectionIndices.visSectionParagraph)
									{
										string cellName = CellNames.paragraphCellNames[(int)cellColumnIndex];

										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else if (section == (short)VisSectionIndices.visSectionScratch)
									{
										string cellName = CellNames.scratchCellNames[(int)cellColumnIndex];

										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else if (section == (short)VisSectionIndices.visSectionTextField)
									{
										string cellName = CellNames.textFieldsCellNames[(int)cellColumnIndex];

										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else if (section == (short)VisSectionIndices.visSectionUser)
									{
										string cellName = CellNames.userCellNames[(int)cellColumnIndex];

										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else if (section == (short)VisSectionIndices.visSectionSmartTag)
									{
										string cellName = CellNames.smartTagsCellNames[(int)cellColumnIndex];

										GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Row = " + rowIndex.ToString() + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
									}
									else
									{
										// For a section without a name table, only the caller's
										// text and the two formulas are reported.
										GenericCompare.AddDifference(ref outputText, cellsDifferentText, s_one, s_two, ref errorCount);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Compares one fixed row, offsetRow, of a section, column by column from startCell to
		/// endCell inclusive. The readable cell name is chosen by the row number rather than the
		/// section. A failure while naming or reporting a cell adds exceptionText to the report
		/// without counting a difference, and the loop moves on to the next column.
		/// </summary>
		public static void CompareObjectSection(ref string outputText, Shape s1, Shape s2, short section, short startCell, short endCell, short offsetRow,
			string cellsDifferentText, string exceptionText, ref int errorCount)
		{

			// The counter is an int and is cast to short for each cell read.
			for (int cellColumnIndex = startCell; cellColumnIndex <= endCell; cellColumnIndex++)
			{
				string s_one = "";
				string s_two = "";
				try
				{
					s_one = s1.get_CellsSRC(section, offsetRow, (short)cellColumnIndex).Formula;
				}
				catch { }
				try
				{
					s_two = s2.get_CellsSRC(section, offsetRow, (short)cellColumnIndex).Formula;
				}
				catch { }
				// This try covers the name lookup and the report call, so a bad table index
				// affects only that one column.
				try
				{
					if (s_one != s_two)
					{
						// special cases to get a friendly cell name for certain sections
						if (offsetRow == (short)VisRowIndices.visRowLock)
						{
							string cellName = CellNames.protectionCellNames[cellColumnIndex];
							GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
						}
						else if (offsetRow == 14)
						{
							string cellName = CellNames.alignmentCellNames[cellColumnIndex];
							GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
						}
						else if (offsetRow == 3)
						{
							string cellName = CellNames.fillCellNames[cellColumnIndex];
							GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
						}
						else if (offsetRow == 9)
						{
							string cellName = CellNames.foreignImageCellNames[cellColumnIndex];
							GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
						}
						else if (offsetRow == 21)
						{
							string cellName = CellNames.imagePropertiesCellNames[cellColumnIndex];
							GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
						}
						else if (offsetRow == 17)
						{
							string cellName = CellNames.miscCellNames[cellColumnIndex];
							GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
						}
						else if (offsetRow == 2)
						{
							string cellName = CellNames.lineFormatCellNames[cellColumnIndex];
							GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
						}
						else if (offsetRow == 23)
						{
							string cellName = CellNames.shapeLayoutCellNames[cellColumnIndex];
							GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
						}
						else if (offsetRow == 11)
						{
							string cellName = CellNames.textBlockFormatCellNames[cellColumnIndex];
							GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
						}
						else if (offsetRow == 12)
						{
							string cellName = CellNames.textTransformCellNames[cellColumnIndex];
							GenericCompare.AddDifference(ref outputText, cellsDifferentText + ", Cell name = " + cellName, s_one, s_two, ref errorCount);
						}
						else
						{
							GenericCompare.AddDifference(ref outputText, cellsDifferentText, s_one, s_two, ref errorCount);
						}
					}
				}
				catch
				{
					// The exception line is added to the text only; errorCount does not change.
					outputText += exceptionText + "\n";
				}
			}
		}

		/// <summary>
		/// Runs every check in a fixed order, each in its own try so one failure does not stop the
		/// rest. Of the catch handlers here, only the one for the text comparison adds to
		/// errorCount; the others only write a line to the report. Pin position is compared only
		/// when compareXY is true.
		/// </summary>
		public static void CompareTwoShapes(ref string outputText, Shape s1, Shape s2, ref int errorCount, bool compareXY)
		{
			try
			{
				// GetMasterName already catches a failed master read, so this catch covers the
				// rest of the block.
				string n1 = GetMasterName(s1);
				string n2 = GetMasterName(s2);
				if (n1 != n2)
				{
					outputText += "Master names different\n  " + n1 + "\n  " + n2 + "\n";
					errorCount += 1;
				}
			}
			catch
			{
				outputText += "**** Exception comparing shape master names\n";
			}

			// can't really compare contents if one shape or other is a group
			try
			{
				// A group or container counts as one difference. The cell checks below still run,
				// but only on the two top-level shapes.
				if (s1.Shapes.Count > 0 || s2.Shapes.Count > 0 || s1.ContainerProperties != null || s2.ContainerProperties != null)
				{
					outputText += "Shape is a group or container - cannot compare sub-shapes.\n";
					errorCount += 1;
				}
			}
			catch
			{
				outputText += "**** Exception comparing shape grouping or container properties\n";
			}

			try
			{
				// The text is read again when it is reported, so the report shows both full texts.
				if (s1.Characters.Text != s2.Characters.Text)
				{
					outputText += "Text different.\n  " + s1.Characters.Text + "\n  " + s2.Characters.Text + "\n";
					errorCount += 1;
				}
			}
			catch
			{
				outputText += "**** Exception comparing shape text.\n";
				errorCount += 1;
			}

			// DoShapeCompare passes false, so shapes at different places on the page don't differ
			// here.
			if (compareXY)
			{
				try
				{
					// PinX and PinY share one try, so if a PinX read throws, PinY is not checked
					// in that run.
					if (s1.get_CellsU("PinX").Formula != s2.get_CellsU("PinX").Formula)
					{
						GenericCompare.AddDifference(ref outputText, "PinX different", s1.get_CellsU("PinX").Formula, s2.get_CellsU("PinX").Formula, ref errorCount);
					}
					if (s1.get_CellsU("PinY").Formula != s2.get_CellsU("PinY").Formula)
					{
						GenericCompare.AddDifference(ref outputText, "PinY different", s1.get_CellsU("PinY").Formula, s2.get_CellsU("PinY").Formula, ref errorCount);
					}

				}
				catch
				{
					outputText += "**** Exception comparing shape PinX/Y\n";
				}
			}
			try
			{
				// The local pin is always compared, whatever compareXY is.
				if (s1.get_CellsU("LocPinX").Formula != s2.get_CellsU("LocPinX").Formula)
				{
					GenericCompare.AddDifference(ref outputText, "LocPinX different", s1.get_CellsU("LocPinX").Formula, s2.get_CellsU("LocPinX").Formula, ref errorCount);
				}
				if (s1.get_CellsU("LocPinY").Formula != s2.get_CellsU("LocPinY").Formula)
				{
					GenericCompare.AddDifference(ref outputText, "LocPinY different", s1.get_CellsU("LocPinY").Formula, s2.get_CellsU("LocPinY").Formula, ref errorCount);
				}

			}
			catch
			{
				outputText += "**** Exception comparing shape LocPinX/Y.\n";
			}

			try
			{
				if (s1.get_CellsU("Width").Formula != s2.get_CellsU("Width").Formula)
				{
					GenericCompare.AddDifference(ref outputText, "Width different", s1.get_CellsU("Width").Formula, s2.get_CellsU("Width").Formula, ref errorCount);
				}

			}
			catch
			{
				outputText += "**** Exception comparing shape Width.\n";
			}

			try
			{
				if (s1.get_CellsU("Height").Formula != s2.get_CellsU("Height").Formula)
				{
					GenericCompare.AddDifference(ref outputText, "Height different", s1.get_CellsU("Height").Formula, s2.get_CellsU("Height").Formula, ref errorCount);
				}

			}
			catch
			{
				outputText += "**** Exception comparing shape Height.\n";
			}

			try
			{
				// Only s1's geometry sections are walked. For example, with 2 sections in s1 and 3
				// in s2, the count mismatch is reported once, and sections 1 and 2 are compared
				// cell by cell.
				int geomSec1Count = s1.GeometryCount;
				int geomSec2Count = s2.GeometryCount;
				if (geomSec1Count != geomSec2Count)
				{
					GenericCompare.AddDifference(ref outputText, "Geometry sections count", geomSec1Count.ToString(), geomSec2Count.ToString(), ref errorCount);
				}
				for (int i = 0; i < geomSec1Count; i++)
				{
					// Geometry sections are numbered consecutively from visSectionFirstComponent,
					// so the i-th section is that index plus i.
					int geomSecNumber = (int)VisSectionIndices.visSectionFirstComponent + i;

					int rows1Count = 0;
					int rows2Count = 0;
					try
					{
						rows1Count = s1.get_RowCount((short)geomSecNumber);
					}
					catch { }
					try
					{
						rows2Count = s2.get_RowCount((short)geomSecNumber);
					}
					catch { }
					// Rows are walked up to the larger count, so an extra row in one shape is
					// compared against empty strings. For example, with 4 rows against 5, row 4 is
					// reported with "" for the shorter shape.
					int rows12Max = Math.Max(rows1Count, rows2Count);
					for (int j = 0; j < rows12Max; j++)
					{
						int rowsCell1Count = 0;
						int rowsCell2Count = 0;
						try
						{
							rowsCell1Count = s1.get_RowsCellCount((short)geomSecNumber, (short)j);
						}
						catch { }
						try
						{
							rowsCell2Count = s2.get_RowsCellCount((short)geomSecNumber, (short)j);
						}
						catch { }
						// Cells in a row use the same rule: the larger count is walked, and a read
						// that fails gives "".
						int rowsCell12Max = Math.Max(rowsCell1Count, rowsCell2Count);
						for (int k = 0; k < rowsCell12Max; k++)
						{
							string c1f = "";
							string c2f = "";
							try
							{
								c1f = s1.get_CellsSRC((short)geomSecNumber, (short)j, (short)k).Formula;
							}
							catch { }
							try
							{
								c2f = s2.get_CellsSRC((short)geomSecNumber, (short)j, (short)k).Formula;
							}
							catch { }
							if (c1f != c2f)
							{ 
								// The label numbers the geometry sections from 1, offset from
								// visSectionFirstComponent.
								GenericCompare.AddDifference(ref outputText, "Geometry sections differ - Geometry section " + System.Convert.ToString(geomSecNumber - (int)VisSectionIndices.visSectionFirstComponent + 1) + " row " + j + " cell " + k , c1f, c2f, ref errorCount);
							}
						}
					}
				}

			}
			catch
			{
				outputText += "**** Exception comparing shape Geometry.\n";
			}

			try
			{
				// LangID is compared like the size cells, as a formula string.
				if (s1.get_CellsU("LangID").Formula != s2.get_CellsU("LangID").Formula)
				{
					GenericCompare.AddDifference(ref outputText, "LangID different", s1.get_CellsU("LangID").Formula, s2.get_CellsU("LangID").Formula, ref errorCount);
				}

			}
			catch
			{
				outputText += "**** Exception comparing shape LangID.\n";
			}

			// Actions section - compare the row count and the contents of each row
			try
			{
				// endCell comes from the cell count for row 0 of shape 1, or of shape 2 when shape 1
				// has no row, and CompareSection treats it as inclusive. That shape therefore
				// decides how many columns are read in every row of both shapes.
				CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionAction, 0, DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionAction), 0,
							   "Actions section existence different", "Actions section row count different", "Actions section row item different", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing shape Actions.\n";
			}

			// Object 'Alignment' section
			try
			{
				// The object section groups below pass start column, end column and row. The end
				// column is inclusive, so alignment reads columns 0 to 5, which is six cells.
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 0, 5, 14,
									"Objects alignment row item different", "Exception in Object alignment section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Alignment.\n";
			}

			// Object 'Events' section
			try
			{
				// Events starts at column 1, so column 0 of that row is not compared.
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 1, 4, 5,
									"Events section row item different", "Exception in Events section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Events.\n";
			}

			// Object 'Fill' section
			try
			{
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 0, 15, 3,
									"Fill section row item different", "Exception in Fill section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Fill.\n";
			}

			// Object 'Foreign image' section
			try
			{
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 0, 3, 9,
									"Foreign Object row item different", "Exception in Foreign Object section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Foreign image.\n";
			}

			// Object 'Image Properties' section
			try
			{
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 0, 5, 21,
									"Image Properties section row item different", "Exception in Image Properties section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Image Properties.\n";
			}


			// Object 'Line' section
			try
			{
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 0, 8, 2,
									"Line section row item different", "Exception in Line section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Line format.\n";
			}

			// Object 'Miscellaneous' section
			try
			{
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 0, 28, 17,
									"Miscellaneous section row item different", "Exception in Miscellaneous section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Miscellaneous.\n";
			}

			// Object 'Protection' section
			try
			{
				// Protection passes the row through the enum, which matches the enum branch in
				// CompareObjectSection that chooses its cell names.
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 0, 24, (int)VisRowIndices.visRowLock,
									"Protection section row item different", "Exception in Protection section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Protection.\n";
			}

			// Object 'Shape Layout' section
			try
			{
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 0, 17, 23,
									"Shape Layout section row item different", "Exception in Shape Layout section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Shape Layout.\n";
			}

			// Object 'Text Block' section
			try
			{
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 0, 11, 11,
									"Text Block section row item different", "Exception in Text Block section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Text Block Format.\n";
			}

			// Object 'Text Transform' section
			try
			{
				CompareObjectSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionObject, 0, 9, 12,
									"Text Transform section row item different", "Exception in Text Transform section", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Text Transform.\n";
			}

			// Layer Membership.
			try
			{
				// Layer membership is a single cell, column 0 of the layer membership row of the
				// object section.
				if (s1.get_CellsSRC((int)VisSectionIndices.visSectionObject, (int)VisRowIndices.visRowLayerMem, 0).Formula != s2.get_CellsSRC((int)VisSectionIndices.visSectionObject, (int)VisRowIndices.visRowLayerMem, 0).Formula)
				{
					GenericCompare.AddDifference(ref outputText, "Layer membership different", s1.get_CellsSRC((int)VisSectionIndices.visSectionObject, (int)VisRowIndices.visRowLayerMem, 0).Formula, s2.get_CellsSRC((int)VisSectionIndices.visSectionObject, (int)VisRowIndices.visRowLayerMem, 0).Formula, ref errorCount);
				}
			}
			catch
			{
				outputText += "**** Exception comparing Layer Mambership.\n";
			}

			// Character section - compare the row count and the contents of each row
			try
			{
				// Each remaining row-based section takes its end column from
				// DocumentCompare.RowCellCount, in the same way as the Actions section.
				CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionCharacter, 0, DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionCharacter), 0,
							   "Character section existence different", "Character section row count different", "Character section row item different", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Character section.\n";
			}

			// Connections points section - compare the row count and the contents of each row
			try
			{
				CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionConnectionPts, 0, DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionConnectionPts), 0,
							   "Connection points section existence different", "Connection points section row count different", "Connection points section row item different", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Connection Points.\n";
			}

			// Controls section - compare the row count and the contents of each row
			try
			{
				CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionControls, 0, DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionControls), 0,
							   "Controls section existence different", "Controls section row count different", "Controls section row item different", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Control Points.\n";
			}

			// Custom Properties section - compare the row count and the contents of each row
			try
			{
				CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionProp, 0, DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionProp), 0,
							   "Shapedata section existence different", "Shapedata section row count different", "Shapedata section row item different", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Shapedata.\n";
			}

			// Hyperlink section section - compare the row count and the contents of each row
			try
			{
				// The cell count is fetched in its own try, and a failure leaves 0. When the count
				// is 0, the Hyperlink section is skipped entirely, including the existence and
				// row-count checks.
				int rowsCellCount = 0;
				try
				{
					rowsCellCount = DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionHyperlink);
				}
				catch { }
				// Hyperlinks are compared only when the first hyperlink row of either shape has
				// cells.
				if (rowsCellCount > 0)
				{
					CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionHyperlink, 0, (short)rowsCellCount, 0,
									"Hyperlink section existence different", "Hyperlink section row count different", "Hyperlink section row item different", ref errorCount);
				}
			}
			catch
			{
				outputText += "**** Exception comparing Hyperlinks.\n";
			}

			// Paragraph section - compare the row count and the contents of each row
			try
			{
				CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionParagraph, 0, DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionParagraph), 0,
							   "Paragraph section existence different", "Paragraph section row count different", "Paragraph section row item different", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Paragraph section.\n";
			}

			// Scratch section - compare the row count and the contents of each row
			try
			{
				CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionScratch, 0, DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionScratch), 0,
							   "Scratch section existence different", "Scratch section row count different", "Scratch section row item different", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Scratch section.\n";
			}

			// Text Field section - compare the row count and the contents of each row
			try
			{
				CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionTextField, 0, DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionTextField), 0,
							   "Text Field section existence different", "Text Field section row count different", "Text Field section row item different", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Text Field section.\n";
			}

			// User section - compare the row count and the contents of each row
			try
			{
				CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionUser, 0, DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionUser), 0,
							   "User Defined section existence different", "User Defined section row count different", "User Defined section row item different", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing User Defined section.\n";
			}

			// Smart Tags section - compare the row count and the contents of each row
			try
			{
				CompareSection(ref outputText, s1, s2, (int)VisSectionIndices.visSectionSmartTag, 0, DocumentCompare.RowCellCount(s1, s2, (short)VisSectionIndices.visSectionSmartTag), 0,
							   "Smart Tags section existence different", "Smart Tags section row count different", "Smart Tags section row item different", ref errorCount);
			}
			catch
			{
				outputText += "**** Exception comparing Smart Tags section.\n";
			}

		}

		/// <summary>
		/// Entry point for the compare: it checks the selection, shows the report dialog, runs
		/// CompareTwoShapes and writes the result.
		/// </summary>
		public static void DoShapeCompare()
		{

			// Without an active window there is no selection to read, so the user is told and
			// nothing else runs.
			if (Globals.ThisAddIn.Application.ActiveWindow == null)
			{
				System.Windows.Forms.MessageBox.Show("No shapes to compare.");
				return;
			}

			Selection sel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
			// Exactly two selected shapes are required; any other count shows a prompt and
			// returns.
			if (sel.Count != 2)
			{
				System.Windows.Forms.MessageBox.Show("Please select the two shapes to be compared.");
				return;
			}

			// Do the registration check/about screen
			ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

			int errorCount = 0;
			// The Visio Selection collection is indexed from 1, so these are the first and second
			// selected shapes.
			Shape s1 = sel[1];
			Shape s2 = sel[2];

			// Excel, stop and save-text buttons are disabled while the compare runs; only
			// save-text is switched back on at the end.
			OutputDialog output = new OutputDialog();
			output.Text = "Shape compare report";
			output.EnableExcelButton(false);
			output.EnableStopButton(false);
			output.EnableOutputSaveTextButton(false);
			output.Show();
			output.BringToFront();

			// Report text builds up in this string and is written to the dialog in one call in the
			// finally block, so partial results still appear if CompareTwoShapes throws.
			string outputCompareText = "";
			// Now we're really ready to compare the two shapes

			try
			{
				CompareTwoShapes(ref outputCompareText, s1, s2, ref errorCount, false);
			}
			finally
			{

				output.OutputTextnl(outputCompareText);
				output.OutputTextnl("Compare finished");
				// Picks the singular or plural label: 1 gives "1 difference", and 0 or 2 give "0
				// differences" or "2 differences".
				if (errorCount == 1)
				{
					output.OutputTextnl(System.Convert.ToString(errorCount) + " difference");
				}
				else
				{
					output.OutputTextnl(System.Convert.ToString(errorCount) + " differences");
				}
			}
			// This line comes after the finally block, so it runs only when no exception escaped
			// the compare.
			output.EnableOutputSaveTextButton(true);

		}
	}
}
