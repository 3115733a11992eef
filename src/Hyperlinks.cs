/*
 * Builds a hyperlink report for every page of the active Visio document, or for the active page
 * alone, and can also test each link, writing the results to a non-modal OutputDialog.
 * DoDocumentHyperlinkReport and DoPageHyperlinkReport set up the dialog, clear its hyperlink table
 * and pass each page to HyperlinksCommon. HyperlinksCommon scans the page sheet and then each
 * top-level shape through ShapeHyperlinks, which recurses into sub-shapes. Report text and the
 * link and error counts travel through ref parameters, so the counts add up across pages while the
 * text is flushed to the dialog after each page.
 */
using System;
using System.Net;
using System.IO;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA
{
    /// <summary>
    /// Holds no fields: all state is passed in and out through parameters, so the two public entry
    /// points can run repeatedly without leftovers.
    /// </summary>
    class Hyperlinks
    {
        // ***** hyperlinks report
        static private void ShapeHyperlinks(Visio.Shape shpObj, bool testLink, bool doSubshapes,
                                    ref string textOutput, ref int linkCount, ref int errorCount)
        {
            // Appends one "From ... to ..." line per hyperlink on this shape, adds a table row per
            // link and, when testLink is set, a verdict line that may raise errorCount. The
            // hyperlinks are done before any sub-shapes, so a group's own links are listed ahead
            // of its members' links.
            if (shpObj.Hyperlinks.Count > 0)
            {
                // The counter runs 1..Count but every access uses i - 1, so Hyperlinks is read
                // with zero-based indices 0..Count-1.
                for (var i = 1; i <= shpObj.Hyperlinks.Count; i++)
                {
                    // get hyperlink - only address field is sufficient, subaddress is probably not useful
                    // get into array
                    try
                    {
                        // The trimmed URL is what gets reported and stored in the table, while the
                        // test below reads the URL again untrimmed.
                        string address = shpObj.Hyperlinks[i - 1].CreateURL(0); // address plus subaddress, if any
                        address = address.Trim();
                        // Gives a label such as "Plan.vsdx#Page-1/Sheet.3": document, page and
                        // trimmed shape name.
                        string shapeIdentity = shpObj.Document.Name + "#" + shpObj.ContainingPage.Name + "/" + shpObj.Name.Trim();
                        textOutput += "From " + shapeIdentity + " to " + address + "\n";
                        // This is the shape's whole text, so every hyperlink on one shape gets the
                        // same anchor text.
                        string anchortext = shpObj.Characters.Text;
                        // The link is counted before any test runs, so a link whose test throws
                        // later is counted both here and as an error in the outer catch.
                        linkCount += 1;
                        // This stays empty when testLink is false, so report-only runs give table
                        // rows with a blank result.
                        string checkLinkResult = "";
                        // validate links
                        if (testLink)
                        {
                            string completeString = shpObj.Hyperlinks[i - 1].CreateURL(0);
                            string linktype1 = "file://";
                            string linktype2 = "http://";
                            string linktype3 = "https://";
                            // The branch is chosen by a case-sensitive prefix match: file URLs,
                            // then web URLs, then everything else is treated as a Visio
                            // address/subaddress pair.
                            if (completeString.StartsWith(linktype1))
                            {
                                completeString = new Uri(completeString).LocalPath; // the file's path, without the escapes of the URL
                                textOutput += "   " + completeString + "\n";
                                // File.Exists is false for a directory or an invalid path, so such
                                // links are reported as failures.
                                if (File.Exists(completeString) == true)
                                {
                                    checkLinkResult = ("hyperlink OK");
                                    textOutput += "    hyperlink OK\n";
                                }
                                else
                                {
                                    checkLinkResult = ("hyperlink failure");
                                    textOutput += "    hyperlink failure\n";
                                    errorCount += 1;
                                }
                            }
                            else if (completeString.StartsWith(linktype2) || completeString.StartsWith(linktype3))
                            {
                                textOutput += "   " + completeString + "\n";
                                // check www connection
                                HttpWebRequest req = WebRequest.Create(completeString) as HttpWebRequest;
                                req.Method = "HEAD"; // apparently saves bandwidth 
                                HttpWebResponse res;
                                // GetResponse throws a WebException for error statuses. The filter
                                // takes only exceptions that carry a response, so its status code
                                // can be judged. Exceptions with no response, such as a failed
                                // name lookup or a timeout, go to the outer catch, which prints
                                // "Cannot access hyperlink data" and adds no table row.
                                try
                                {
                                    res = req.GetResponse() as HttpWebResponse;
                                }
                                catch (WebException ex) when (ex.Response != null)
                                {
                                    res = ex.Response as HttpWebResponse; // 404, 500 ... go through the switch below
                                }
                                res.Close();

                                bool hyperlinkGood = false;

                                // Only 200, 206, 302, 303 and 307 count as good. Every other code,
                                // for example 404, 500 or 301, is a failure.
                                switch (res.StatusCode)
                                {
                                    case HttpStatusCode.OK:
                                    case HttpStatusCode.PartialContent:
                                    case HttpStatusCode.Found:
                                    case HttpStatusCode.SeeOther:
                                    case HttpStatusCode.TemporaryRedirect:
                                        hyperlinkGood = true;
                                        break;
                                    default:
                                        hyperlinkGood = false;
                                        break;
                                }
                                if (hyperlinkGood)
                                {
                                    checkLinkResult = ("hyperlink OK");
                                    textOutput += "    hyperlink OK\n";
                                }
                                else
                                {
                                    checkLinkResult = ("hyperlink failure");
                                    textOutput += "    hyperlink failure\n";
                                    errorCount += 1;
                                }
                            }
                            else // those without http:// should have address with location, or same document subaddress
                            {
                                // An empty Address means the target is inside this document and
                                // only SubAddress is checked. A non-empty one is tested as a plain
                                // file path, with no URL unescaping.
                                string drawing = shpObj.Hyperlinks[i - 1].Address;
                                // "Page-2/Sheet.5" splits to ["Page-2", "Sheet.5"], "Page-2" to
                                // ["Page-2"], and an empty subaddress to [""], which means same
                                // page, no shape, and is reported OK.
                                string[] subaddress = shpObj.Hyperlinks[i - 1].SubAddress.Split('/');
                                string shapeName = subaddress.Length > 1 ? subaddress[1] : ""; // a page alone has no '/'
                                if (drawing != "")   // external file
                                {
                                    if (File.Exists(drawing) == true)
                                    {
                                        checkLinkResult = ("hyperlink OK");
                                        textOutput += "    hyperlink OK\n";
                                    }
                                    else
                                    {
                                        checkLinkResult = ("hyperlink failure");
                                        textOutput += "    hyperlink failure\n";
                                        errorCount += 1;
                                    }
                                }
                                else  // same document
                                {
                                    try  // does page or shape exist ?
                                    {
                                        Visio.Page targetPage;
                                        if (subaddress[0] == "")  // same page
                                        {
                                            targetPage = shpObj.ContainingPage;
                                        }
                                        else  // other page
                                        {
                                            // The page is looked up by name in the application's
                                            // active document, not in shpObj.Document. An unknown
                                            // name throws and is reported as a failure by the
                                            // catch below.
                                            targetPage = Globals.ThisAddIn.Application.ActiveDocument.Pages[subaddress[0]];
                                        }
                                        if (shapeName == "")   // no shape
                                        {
                                            checkLinkResult = ("hyperlink OK");
                                            textOutput += "    hyperlink OK\n";
                                        }
                                        else  // yes shape
                                        {
                                            // Indexing Shapes by a name that does not exist
                                            // throws. The ID is read only to force that lookup.
                                            long shpID = targetPage.Shapes[shapeName].ID; // to verify shape exists
                                            checkLinkResult = ("hyperlink OK");
                                            textOutput += "    hyperlink OK\n";
                                        }
                                    }
                                    catch
                                    {
                                        checkLinkResult = ("hyperlink failure");
                                        textOutput += "    hyperlink failure\n";
                                        errorCount += 1;
                                    }
                                }
                            }
                        }
                        // save output
                        OutputDialog.HyperlinksTableAdd(shapeIdentity, anchortext, address, checkLinkResult);
                    }
                    catch
                    {
                        // Any exception in the block above lands here, and in that case no table
                        // row is added for the link.
                        textOutput += "Cannot access hyperlink data\n";
                        errorCount += 1;
                    }
                }
            }
            // get subshape hyperlinks
            if (doSubshapes)
            {
                // Sub-shapes, such as group members, are scanned with the same flags, so nested
                // groups are walked to any depth. The page-sheet call passes false and never
                // recurses.
                if (shpObj.Shapes.Count > 0)
                {
                    for (int subshapecount = 1; subshapecount <= shpObj.Shapes.Count; subshapecount++)
                    {
                        ShapeHyperlinks(shpObj.Shapes[subshapecount], testLink, doSubshapes, ref textOutput, ref linkCount, ref errorCount);
                    }
                }
            }
        }

        /// <summary>
        /// Scans one page: first its page sheet, then each top-level shape. Text is reset on each
        /// call, but linkCount and errorCount are not, so callers total them across pages.
        /// </summary>
        static private void HyperlinksCommon(Visio.Page pagObj, bool testLink, ref string textOutput, ref int linkCount, ref int errorCount)
        {
            textOutput = "";

            // do page hyperlinks
            try
            {
                // Page-level hyperlinks live on the page sheet, which has no sub-shapes to walk.
                ShapeHyperlinks(pagObj.PageSheet, testLink, false, ref textOutput, ref linkCount, ref errorCount);
            }
            catch
            {
                textOutput += "Cannot access page hyperlinks.\n";
                errorCount += 1;
            }

            // do shape hyperlinks
            try
            {
                Visio.Shapes shapesObj = pagObj.Shapes; // normal flow shapes only
                if (shapesObj.Count > 0)
                {
                    for (var i = 1; i <= shapesObj.Count; i++)
                    {
                        // A per-shape try lets one unreadable shape add an error and continue with
                        // the rest of the page.
                        try
                        {
                            // if shape has no data, still should run this but not critical
                            ShapeHyperlinks(shapesObj[i], testLink, true, ref textOutput, ref linkCount, ref errorCount);
                        }
                        catch
                        {
                            textOutput += "Cannot access shape.\n";
                            errorCount += 1;
                        }
                    }
                }
            } 
            catch
            {
                // silent
            }
        }
        /// <summary>
        /// With check true, links are tested and errors counted. With false, they are only listed.
        /// The hyperlink table is cleared before scanning so it holds only this run, and the
        /// text-save button stays disabled until the final lines are written.
        /// </summary>
        public static void DoDocumentHyperlinkReport(bool check)
        {
            // dependencies
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            //setup
            OutputDialog dlg = new OutputDialog();
            if (check)
            {
                dlg.Text = "Document hyperlink Check";
            }
            else 
            {
                dlg.Text = "Document hyperlink Report";
            }
            OutputDialog.HyperlinkdataClear();
            dlg.EnableExcelButton(true);

            dlg.EnableStopButton(false);
            dlg.EnableOutputSaveTextButton(false);
            dlg.Show(); // non-modal so dialog and stop button work
            dlg.BringToFront();
            Visio.Document thedoc = Globals.ThisAddIn.Application.ActiveDocument;
            int solutionLinkCount = 0;
            int solutionErrorCount = 0;

            // report
            string textOut = ""; 
            // Pages are visited in collection order, one HyperlinksCommon call each, and each
            // page's text is shown before the next page starts.
            for (int pagecount = 1; pagecount <= thedoc.Pages.Count; pagecount++)
            {
                // do a page at a time
                HyperlinksCommon(thedoc.Pages[pagecount], check, ref textOut, ref solutionLinkCount, ref solutionErrorCount);
                dlg.OutputTextnl(textOut);
                textOut = ""; // clear for next round
            }
            // For example, 1 gives "1 hyperlink found" and 0 gives "0 hyperlinks found".
            string plurality = "hyperlinks found";
            if (solutionLinkCount == 1)
            {
                plurality = "hyperlink found";
            }
            dlg.OutputTextnl(Convert.ToString(solutionLinkCount) + " " + plurality);
            if (check)
            {
                string pluralityerror = " errors found";
                if (solutionErrorCount == 1)
                {
                    pluralityerror = " error found";
                }
                dlg.OutputTextnl(Convert.ToString(solutionErrorCount) + pluralityerror);
                dlg.OutputTextnl("Document hyperlink check finished.");
            }
            else
            {
                dlg.OutputTextnl("Document hyperlink report finished.");
            }
            dlg.EnableOutputSaveTextButton(true);
        }
        /// <summary>
        /// Runs the same flow as the document report for the active page only, with a single
        /// HyperlinksCommon call.
        /// </summary>
        public static void DoPageHyperlinkReport(bool check)
        {
            // dependencies
            ELRITRA_Registry.ImplementRegistrationCheckAndAboutDelay(false, null);

            //setup
            OutputDialog dlg = new OutputDialog();
            if (check)
            {
                dlg.Text = "Page hyperlink Check";
            }
            else
            {
                dlg.Text = "Page hyperlink Report";
            }
            OutputDialog.HyperlinkdataClear();
            dlg.EnableExcelButton(true);

            dlg.EnableStopButton(false);
            dlg.EnableOutputSaveTextButton(false);
            dlg.Show(); // non-modal so dialog and stop button work
            dlg.BringToFront();
            Visio.Page thepage = Globals.ThisAddIn.Application.ActivePage;
            int solutionLinkCount = 0;
            int solutionErrorCount = 0;

            // report
            string textOut = "";
            HyperlinksCommon(thepage, check, ref textOut, ref solutionLinkCount, ref solutionErrorCount);
            dlg.OutputTextnl(textOut);

            string plurality = " hyperlinks found";
            if (solutionLinkCount == 1)
            {
                plurality = " hyperlink found";
            }
            dlg.OutputTextnl(Convert.ToString(solutionLinkCount) + plurality);
            if (check)
            {
                string pluralityerror = " errors found";
                if (solutionErrorCount == 1)
                {
                    pluralityerror = " error found";
                }
                dlg.OutputTextnl(Convert.ToString(solutionErrorCount) + pluralityerror);
                dlg.OutputTextnl("Page hyperlink check finished.");
            }
            else
            {
                dlg.OutputTextnl("Page hyperlink report finished.");
            }

            dlg.EnableOutputSaveTextButton(true);
        }
    }
}
