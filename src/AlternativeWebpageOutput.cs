/*
 * Exports the active page, or every page of the active document, as image files plus HTML that
 * shows each image under its encoded page name, followed by the encoded text of its shapes and
 * sub-shapes. DoAlternativeWebpageOutput takes the pages from CountShapesOnPage.JobPages and fills
 * one shared StringBuilder, which AppendShapeText extends recursively. The builder is cleared
 * after each write. One-file mode therefore gathers all pages until the last one, while multi-file
 * mode writes each page on its own. The include files are read once, before the loop, and their
 * text is copied into every file.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// A plain alternative to Visio's own web page output: the image of each page followed by the
    /// text of its shapes, with optional head, header and footer include files, written as one
    /// HTML file or one file per page. The options are chosen in AlternativeWebpageOutputForm,
    /// which keeps them under the "AlternativeWebpageOutput" registry key.
    /// </summary>
    public class AlternativeWebpageOutput
    {
        public static void DoAlternativeWebpageOutput()
        {
            if (Globals.ThisAddIn.Application.ActiveWindow == null)
            {
                MessageBox.Show("No document to export.");
                return;
            }

            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            if (new AlternativeWebpageOutputForm().ShowDialog() != DialogResult.OK)
                return;

            // The options are read back from the registry, where the form has just stored them.
            string key = ELRITRA_Registry.AlternativeWebpageOutput;
            string imageExtension = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputImageExtension, "png");
            string path = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputPath, "");
            string fileExtension = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputFileExtension, "html");
            // An empty setting gives no include text. A named file that cannot be read makes
            // File.ReadAllText throw here, before any image is exported.
            string head = ReadIncludeFile(ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputHTMLHeadIncludeFile, ""));
            string header = ReadIncludeFile(ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputHeaderIncludeFile, ""));
            string footer = ReadIncludeFile(ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputFooterIncludeFile, ""));
            bool useTables = ELRITRA_Registry.GetELRITRARegistryBool(key, ELRITRA_Registry.AlternativeWebpageOutputOutputUseTables, true);
            bool useSeparator = ELRITRA_Registry.GetELRITRARegistryBool(key, ELRITRA_Registry.AlternativeWebpageOutputUseSeparator, true);
            // Only the exact value "Document" selects every page. The default "Page", or any other
            // value, covers only the active page.
            bool wholeDocument = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputOutputType, "Page") == "Document";
            bool oneFile = ELRITRA_Registry.GetELRITRARegistry(key, ELRITRA_Registry.AlternativeWebpageOutputOneOrMultipleFiles, "One") == "One";

            Document D = Globals.ThisAddIn.Application.ActiveDocument;
            string baseName = System.IO.Path.GetFileNameWithoutExtension(D.Name);
            System.Collections.Generic.List<Page> pages = CountShapesOnPage.JobPages(wholeDocument);

            StringBuilder body = new StringBuilder();
            int fileCount = 0;
            for (int i = 0; i < pages.Count; i++)
            {
                Page P = pages[i];
                // The page's Index, not the loop position, keeps names unique. For example, page 3
                // of "Plan.vsdx" with "png" becomes "Plan-3.png".
                string imageName = baseName + "-" + P.Index.ToString() + "." + imageExtension;
                P.Export(System.IO.Path.Combine(path, imageName));

                body.Append("<h2>" + WebUtility.HtmlEncode(P.Name) + "</h2>\n");
                // The src is the bare file name, so the image only loads when the HTML sits in the
                // same folder, which both writes use.
                body.Append("<img src=\"" + WebUtility.HtmlEncode(imageName) + "\" alt=\"" + WebUtility.HtmlEncode(P.Name) + "\">\n");
                if (useTables) body.Append("<table>\n");
                // Visio shape collections start at 1, so the loop runs from 1 to Count inclusive.
                for (int j = 1; j <= P.Shapes.Count; j++)
                {
                    AppendShapeText(P.Shapes[j], useTables, body);
                }
                if (useTables) body.Append("</table>\n");
                if (useSeparator) body.Append("<hr>\n");

                // One file takes every page; otherwise each page gets its own file.
                if (!oneFile || i == pages.Count - 1)
                {
                    // One file is named after the document, such as "Plan.html". Multiple files
                    // add the page index, such as "Plan-3.html".
                    string fileName = oneFile ? baseName : baseName + "-" + P.Index.ToString();
                    File.WriteAllText(System.IO.Path.Combine(path, fileName + "." + fileExtension),
                        "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>" + WebUtility.HtmlEncode(D.Name) + "</title>\n" + head +
                        "</head>\n<body>\n" + header + body.ToString() + footer + "</body>\n</html>\n");
                    // Clearing here keeps each page's markup from leaking into the next file in
                    // multi-file mode.
                    body.Clear();
                    // Four pages give 4 files in multi-file mode and 1 file in one-file mode.
                    fileCount++;
                }
            }
            MessageBox.Show(fileCount.ToString() + " web page file(s) written to " + path);
        }

        // The shape's own text, then that of its sub-shapes; shapes without text add nothing.
        private static void AppendShapeText(Shape S, bool useTables, StringBuilder body)
        {
            if (S.Text != "")
            {
                // The text is encoded before the line feeds are swapped, so the inserted <br> tags
                // are not escaped.
                string text = WebUtility.HtmlEncode(S.Text).Replace("\n", "<br>");
                body.Append(useTables ? "<tr><td>" + text + "</td></tr>\n" : "<p>" + text + "</p>\n");
            }
            // This recurses into groups at any depth, so nested shapes' text follows their
            // parent's text in document order.
            for (int j = 1; j <= S.Shapes.Count; j++)
            {
                AppendShapeText(S.Shapes[j], useTables, body);
            }
        }

        private static string ReadIncludeFile(string fileName)
        {
            return fileName == "" ? "" : File.ReadAllText(fileName);
        }
    }
}
