using System.Linq;
using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Compares the page sheet of the active page with that of another page: its page cells and
    /// its sections. Shapes are not compared.
    /// </summary>
    public static class PagePropertiesCompare
    {
        // The page cells that PageCode copies with a page. A cell missing on both sheets is no
        // difference.
        static readonly string[] pageCellNames = PageCode.pagePropertiesToCopy.Concat(PageCode.pagePropertiesToCopy2016).ToArray();

        static readonly VisSectionIndices[] sections = { VisSectionIndices.visSectionUser, VisSectionIndices.visSectionProp,
            VisSectionIndices.visSectionHyperlink, VisSectionIndices.visSectionScratch, VisSectionIndices.visSectionAction,
            VisSectionIndices.visSectionSmartTag, VisSectionIndices.visSectionLayer };
        static readonly string[] sectionNames = { "User", "Shapedata", "Hyperlink", "Scratch", "Actions", "Smart Tags", "Layers" };

        public static void DoPagePropertiesCompare(string thisOrChoose)
        {
            PageCompare.ComparePagesReport(thisOrChoose, "Compare Page Properties", false);
        }

        /// <summary>
        /// Compares the page cells and the sections of two page sheets. Each difference adds to
        /// errorCount.
        /// </summary>
        public static void ComparePageProperties(ref string outputText, Shape p1, Shape p2, ref int errorCount)
        {
            foreach (string cellName in pageCellNames)
            {
                GenericCompare.CompareCells(ref outputText, p1, p2, cellName, "Page " + cellName + " cells are different", ref errorCount);
            }
            for (int i = 0; i < sections.Length; i++)
            {
                short section = (short)sections[i];
                string name = "Page " + sectionNames[i] + " section ";
                try
                {
                    // A section on neither sheet is skipped. Otherwise the cell range comes from
                    // the sheet that has the section, so a section on one side only is reported.
                    Shape p = p1.get_SectionExists(section, 0) != 0 ? p1 : p2;
                    if (p.get_SectionExists(section, 0) != 0)
                    {
                        ShapeCompare.CompareSection(ref outputText, p1, p2, section, 0, p.get_RowsCellCount(section, 0), 0,
                            name + "existence different", name + "row count different", name + "row item different", ref errorCount);
                    }
                }
                catch
                {
                    outputText += "**** Exception comparing " + name + "\n";
                }
            }
        }
    }
}
