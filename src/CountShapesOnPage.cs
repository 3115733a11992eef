using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Counts the shapes on the active page, or on every page of the active document with a
    /// document total. The twin of ShapesOnPage, which lists the shapes themselves.
    /// </summary>
    public class CountShapesOnPage
    {
        // Count slots: top-level shapes, plain shapes, groups, 1-D shapes, shapes with a master,
        // shapes inside groups.
        private static readonly string[] countNames = { "Top-level shapes", "Shapes", "Groups", "1-D shapes", "Shapes with a master", "Sub-shapes" };

        public static void DoCountShapesOnPageOrDocCommon(bool pageOrDoc)
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No document to analyse.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            OutputDialog OD = OpenReport("Count shapes report");

            int[] totals = new int[countNames.Length];
            foreach (Page P in JobPages(pageOrDoc))
            {
                int[] counts = new int[countNames.Length];
                counts[0] = P.Shapes.Count;
                for (int j = 1; j <= P.Shapes.Count; j++)
                {
                    CountShape(P.Shapes[j], counts, false);
                }
                OD.OutputTextnl("Page " + P.Name);
                for (int k = 0; k < counts.Length; k++)
                {
                    OD.OutputTextnl("   " + countNames[k] + " = " + counts[k].ToString());
                    totals[k] += counts[k];
                }
            }

            if (pageOrDoc)
            {
                OD.OutputTextnl("Document");
                for (int k = 0; k < totals.Length; k++)
                {
                    OD.OutputTextnl("   " + countNames[k] + " = " + totals[k].ToString());
                }
            }

            OD.OutputTextnl("Count shapes report finished.");
            OD.EnableOutputSaveTextButton(true);
        }

        // A report window with that title, its buttons off until the report has finished.
        internal static OutputDialog OpenReport(string title)
        {
            OutputDialog OD = new OutputDialog();
            OD.Text = title;
            OD.EnableExcelButton(false);
            OD.EnableStopButton(false);
            OD.EnableOutputSaveTextButton(false);
            OD.Show();
            OD.BringToFront();
            return OD;
        }

        // The pages a job covers: the active page, or every page of the active document.
        internal static List<Page> JobPages(bool pageOrDoc)
        {
            if (!pageOrDoc)
                return new List<Page> { Globals.ThisAddIn.Application.ActivePage };
            List<Page> pages = new List<Page>();
            foreach (Page P in Globals.ThisAddIn.Application.ActiveDocument.Pages)
                pages.Add(P);
            return pages;
        }

        // Counts one shape by kind, then every shape inside it as a sub-shape.
        private static void CountShape(Shape S, int[] counts, bool subShape)
        {
            if (subShape)
                counts[5]++;
            if (S.Type == (short)VisShapeTypes.visTypeShape)
                counts[1]++;
            if (S.Type == (short)VisShapeTypes.visTypeGroup)
                counts[2]++;
            if (S.OneD != 0)
                counts[3]++;
            if (S.Master != null)
                counts[4]++;
            for (int j = 1; j <= S.Shapes.Count; j++)
            {
                CountShape(S.Shapes[j], counts, true);
            }
        }
    }
}
