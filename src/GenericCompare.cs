using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Helpers shared by the compare jobs. Each one appends one difference record to outputText
    /// and adds 1 to errorCount.
    /// </summary>
    public static class GenericCompare
    {
        /// <summary>
        /// A difference with both values: the label, then each value on its own indented line.
        /// </summary>
        public static void AddDifference(ref string outputText, string label, string value1, string value2, ref int errorCount)
        {
            outputText += label + "\n  " + value1 + "\n  " + value2 + "\n";
            errorCount++;
        }

        /// <summary>
        /// A difference with no values to show, such as a section that exists on one side only.
        /// </summary>
        public static void AddDifference(ref string outputText, string label, ref int errorCount)
        {
            outputText += label + "\n";
            errorCount++;
        }

        /// <summary>
        /// Compares the formula of the named cell on both sheets. A cell missing on both sheets is
        /// no difference; a cell missing on one side only is shown as "(missing)".
        /// </summary>
        public static void CompareCells(ref string outputText, Shape sheet1, Shape sheet2, string cellName, string label, ref int errorCount)
        {
            string formula1 = null;
            string formula2 = null;
            try
            {
                formula1 = sheet1.get_CellsU(cellName).Formula;
            }
            catch { }
            try
            {
                formula2 = sheet2.get_CellsU(cellName).Formula;
            }
            catch { }
            if (formula1 != formula2)
            {
                AddDifference(ref outputText, label, formula1 ?? "(missing)", formula2 ?? "(missing)", ref errorCount);
            }
        }
    }
}
