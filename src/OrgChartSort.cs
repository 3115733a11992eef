/*
 * Sorts the subordinate boxes of an org chart on the active Visio page by up to two shape data
 * properties. GetSortProperties builds the list of properties to choose from, and GetShapeInfoSet
 * records each org chart box's position, height, two comparable values and outgoing connections in
 * a dictionary keyed by shape ID. SortChildren orders every child list by on-page position, using
 * the same rule as FindPrimaryItem. Sort then bubble sorts a child list and runs the org chart
 * add-on's shift-right command for each swap. Its list swaps only match the drawing when each
 * child list starts in drawn order, as SortChildren leaves it.
 */
using Microsoft.Office.Interop.Visio;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ELRITRA
{
    public class OrgChartSort
    {
        private const short SECTION_PROP = (short)VisSectionIndices.visSectionProp;

        /// <summary>
        /// Reads every Prop row of the first shape that has both a User.ShowSubordinates cell and a
        /// Prop section. A blank label falls back to the row name, and a blank sort key falls back
        /// to the row index. The result is ordered by sort key with AlphanumericCompare. A page
        /// with no such shape yields an empty list.
        /// </summary>
        public static List<OrgChartProp> GetSortProperties(Window window)
        {
            var page = window.PageAsObj;
            var options = new List<OrgChartProp>();

            foreach (Shape shape in page.Shapes)
            {
                if ((shape.get_CellExistsU("User.ShowSubordinates", (short)VisExistsFlags.visExistsAnywhere) != 0) &&
                    (shape.SectionExists[SECTION_PROP, (short)VisExistsFlags.visExistsAnywhere] != 0))
                {
                    for (short row = 0; row < shape.RowCount[SECTION_PROP]; row++)
                    {
                        var nameCell = shape.get_CellsSRC(SECTION_PROP, row, (short)VisCellIndices.visCustPropsLabel);
                        string name = nameCell.get_ResultStr(VisUnitCodes.visNoCast);
                        string sortKeyStr = shape.get_CellsSRC(SECTION_PROP, row, (short)VisCellIndices.visCustPropsSortKey).get_ResultStr(VisUnitCodes.visNoCast);
                        int type = shape.get_CellsSRC(SECTION_PROP, row, (short)VisCellIndices.visCustPropsType).get_ResultInt(VisUnitCodes.visNoCast, 0);
                        int lang = shape.get_CellsSRC(SECTION_PROP, row, (short)VisCellIndices.visCustPropsLangID).get_ResultInt(VisUnitCodes.visNoCast, 0);
                        options.Add(new OrgChartProp
                        {
                            NameU = "Prop." + nameCell.RowNameU,
                            Label = string.IsNullOrEmpty(name) ? nameCell.RowNameU : name,
                            SortKey = string.IsNullOrEmpty(sortKeyStr) ? nameCell.Row.ToString() : sortKeyStr,
                            Type = type,
                            Language = lang
                        });
                    }
                    // Stopping here means the list comes from one shape alone, so rows are not
                    // repeated once for every box.
                    break;
                }
            }

            options.Sort((a, b) => AlphanumericCompare(a.SortKey, b.SortKey));
            return options;
        }

        /// <summary>
        /// Because children is a List, copies of this struct share it with the stored entry, so
        /// sorting it through a copy changes the dictionary's data.
        /// </summary>
        public struct ShapeInfo
        {
            public int id;
            public Shape shape;
            public double x, y, h;
            public string v1, v2;
            public List<int> children;
        }

        /// <summary>
        /// Returns the topmost box, and the leftmost box within that top band, by sorting all IDs
        /// with CompareShapeLocation.
        /// </summary>
        public static int? FindPrimaryItem(Dictionary<int, ShapeInfo> shapeInfoSet)
        {
            var idList = shapeInfoSet.Values.Select(x => x.id).ToList();
            idList.Sort((a, b) => CompareShapeLocation(a, b, shapeInfoSet));
            // With an empty set there is no primary item, so this returns null.
            return idList.Count > 0 ? idList[0] : (int?)null;
        }

        public static void Execute()
        {
            Window window = Globals.ThisAddIn.Application.ActiveWindow;
            if (window == null)
            {
                MessageBox.Show("Please open an OrgChart diagram to use this function.", "Org Chart Sort", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            OrgChartSortForm form = new OrgChartSortForm(window);
            // The dialog is modal and is given the Visio window's handle as its owner.
            form.ShowDialog(NativeWindow.FromHandle(
                (System.IntPtr)window.WindowHandle32));
        }

        /// <summary>
        /// Turns a property value into a string that AlphanumericCompare orders correctly. An empty
        /// NameU gives an empty string for every box, which makes all boxes tie on that key.
        /// </summary>
        private static string GetValue(Shape s, OrgChartProp prop)
        {
            if (string.IsNullOrEmpty(prop.NameU))
            {
                return string.Empty;
            }
            string value = s.get_CellsU(prop.NameU).ResultStr[VisUnitCodes.visNoCast];

            if (prop.Type == (int)VisCellVals.visPropTypeNumber &&
                double.TryParse(value, NumberStyles.Any, CultureInfo.GetCultureInfo(prop.Language), out var d))
            {
                // A number is parsed in the property's language and written back in the invariant
                // culture. For example, a German "1.234,5" becomes "1234.5".
                return d.ToString(CultureInfo.InvariantCulture);
            }

            if (prop.Type == (int)VisCellVals.visPropTypeDate &&
                DateTime.TryParse(value, CultureInfo.GetCultureInfo(prop.Language), System.Globalization.DateTimeStyles.AllowInnerWhite, out var dt))
            {
                // ToBinary yields a long, which fits within the 20-digit padding. As a result,
                // later dates compare as larger numbers.
                return dt.ToBinary().ToString();
            }

            return value;
        }

        /// <summary>
        /// The prop argument is not used here, so both keys are compared with the same alphanumeric
        /// rule.
        /// </summary>
        private static int CompareShapes(OrgChartProp prop, string v1, string v2)
        {
            return AlphanumericCompare(v1, v2);
        }

        private static int AlphanumericCompare(string v1, string v2)
        {
            string numberPattern = @"\d+";
            // Each run of digits is left-padded to 20 characters. For example, "Item 9" and "Item
            // 10" compare as "Item 0…09" and "Item 0…10", so 9 sorts before 10. A run longer than
            // 20 digits is left as it is.
            string paddedV1 = Regex.Replace(v1, numberPattern, m => m.Value.PadLeft(20, '0'));
            string paddedV2 = Regex.Replace(v2, numberPattern, m => m.Value.PadLeft(20, '0'));

            // The padded strings are compared with Comparer.Default, which uses the current
            // culture's string comparison.
            return System.Collections.Comparer.Default.Compare(paddedV1, paddedV2);
        }

        public static bool IsOrgChartShape(Shape s)
        {
            // A shape counts as an org chart box only if its User.Solsh cell exists and holds this
            // fixed GUID, compared without regard to case.
            return (s.get_CellExistsU("User.Solsh", (short)VisExistsFlags.visExistsAnywhere) != 0)
                && "{0BF98B35-200C-41D5-8A23-20EF77CBC94A}".Equals(
                    s.CellsU["User.Solsh"].ResultStr[VisUnitCodes.visNoCast],
                    System.StringComparison.OrdinalIgnoreCase);
        }

        public static Dictionary<int, ShapeInfo> GetShapeInfoSet(Window window,
            OrgChartProp prop1, OrgChartProp prop2)
        {
            var page = window.PageAsObj;
            var shapeInfoSet = new Dictionary<int, ShapeInfo>();

            foreach (Shape s in page.Shapes)
            {
                if (IsOrgChartShape(s))
                {
                    var info = new ShapeInfo {
                        id = s.ID,
                        shape = s,
                        x = s.CellsU["PinX"].ResultIU,
                        y = s.CellsU["PinY"].ResultIU,
                        h = s.CellsU["Height"].ResultIU,
                        v1 = GetValue(s, prop1),
                        v2 = GetValue(s, prop2),
                        children = s.ConnectedShapes(VisConnectedShapesFlags.visConnectedShapesOutgoingNodes, "")
                                    .Cast<int>()
                                    .ToList()
                    };
                    // Using the indexer means a repeated ID overwrites its earlier entry instead
                    // of throwing.
                    shapeInfoSet[info.id] = info;
                }
            }

            return shapeInfoSet;
        }

        /// <summary>
        /// Two boxes are in different bands when their pin Y values differ by more than the average
        /// of their heights. With heights of 1 each, Y values of 5 and 3.5 (a gap of 1.5) are in
        /// different bands, so the higher box sorts first because Visio's Y axis grows upward. Y
        /// values of 5 and 4.6 are in the same band, so X decides the order.
        /// </summary>
        private static int CompareShapeLocation(int s1, int s2, Dictionary<int, ShapeInfo> shapeInfoSet)
        {
            var info1 = shapeInfoSet[s1];
            var info2 = shapeInfoSet[s2];

            // If on different horizontal bands, top to bottom
            if (System.Math.Abs(info1.y - info2.y) > (info1.h + info2.h) / 2)
            {
                return info2.y.CompareTo(info1.y);
            }

            // Otherwise, left to right
            return info1.x.CompareTo(info2.x);
        }

        public static void SortChildren(Dictionary<int, ShapeInfo> shapeInfoSet)
        {
            foreach (var info in shapeInfoSet.Values)
            {
                // The comparison reads positions from shapeInfoSet, so every child ID must be a
                // key in it.
                info.children.Sort((a, b) => CompareShapeLocation(a, b, shapeInfoSet));
            }
        }

        public static void Relayout(Microsoft.Office.Interop.Visio.Application app)
        {
            app.Addons["Orgc11"].Run("/cmd=relayout");
        }

        /**
         * Bubble sort this subordinate list.
         */
        public static void Sort(Window window, int rootId,
            OrgChartProp prop1, OrgChartProp prop2, bool descending, bool recurse,
            Dictionary<int, ShapeInfo> shapeInfoSet)
        {
            Microsoft.Office.Interop.Visio.Application app = window.Application;
            // This is the same List object stored in the dictionary, so the swaps below persist
            // for later calls.
            List<int> children = shapeInfoSet[rootId].children;

            // When recurse is set, each child's subtree is sorted before this level, depth first.
            if (recurse)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    Sort(window, children[i], prop1, prop2, descending, recurse, shapeInfoSet);
                }
            }

            // On each pass the largest entry moves to the end, or the smallest when descending is
            // set. Equal entries are never swapped, so ties keep their layout order.
            for (int i = 0; i < children.Count; i++)
            {
                for (int j = 0; j < children.Count - i - 1; j++)
                {
                    ShapeInfo info1 = shapeInfoSet[children[j]];
                    ShapeInfo info2 = shapeInfoSet[children[j + 1]];
                    int compareValue = CompareShapes(prop1, info1.v1, info2.v1);
                    if (compareValue == 0)
                    {
                        // The second property decides only when the first property ties.
                        compareValue = CompareShapes(prop2, info1.v2, info2.v2);
                    }

                    if (descending ? compareValue < 0 : compareValue > 0)
                    {
                        // The box is selected alone, so the shift moves no box selected before.
                        window.Select(info1.shape, (short)((int)VisSelectArgs.visDeselectAll | (int)VisSelectArgs.visSelect | (int)VisSelectArgs.visSubSelect));
                        // The list swap below assumes this command moves info1 one place to the
                        // right, past info2.
                        app.Addons["Orgc11"].Run("/cmd=shiftright");
                        // Lets Visio process its pending messages before the next selection and
                        // shift.
                        System.Windows.Forms.Application.DoEvents();
                        // Swap locally
                        var x = children[j];
                        children[j] = children[j + 1];
                        children[j + 1] = x;
                    }
                }
            }
        }
    }
}
