/*
 * Checks the hyperlink report and check commands against a real HTTP endpoint. The constructor
 * starts a listener on a free loopback port, and a background thread answers its requests. Each
 * test builds links in a fresh Visio document, presses the report and check buttons, and reads the
 * resulting status table through OutputDialog. Dispose closes the listener, which also ends the
 * answering thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using Visio = Microsoft.Office.Interop.Visio;

namespace ELRITRA.Tests
{
    // A local web server on 127.0.0.1 answers "/ok" with 200 and everything else with 404.
    public class HyperlinkTests : IDisposable
    {
        readonly HttpListener server = new HttpListener();
        readonly string url;

        public HyperlinkTests()
        {
            // Port 0 lets the system pick a free port. The probe is stopped at once so
            // HttpListener can take that port, under a prefix ending in the slash HttpListener
            // requires.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            server.Prefixes.Add(url);
            server.Start();
            new Thread(() =>
            {
                try
                {
                    // GetContext blocks until a request arrives. Once Dispose closes the listener
                    // it throws, the catch swallows the exception and the thread ends.
                    // IsBackground keeps the thread from holding the process open.
                    while (true)
                    {
                        HttpListenerContext c = server.GetContext();
                        c.Response.StatusCode = c.Request.Url.AbsolutePath == "/ok" ? 200 : 404;
                        c.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { server.Close(); }

        // A row of the Hyperlink section (244), whose columns 1 and 2 are Address and SubAddress.
        static void Link(Visio.Shape s, string address, string subAddress)
        {
            short r = s.AddRow(244, s.RowCount[244], 0);
            s.CellsSRC[244, r, 1].Formula = "\"" + address + "\"";
            s.CellsSRC[244, r, 2].Formula = "\"" + subAddress + "\"";
        }

        /// <summary>
        /// Reads the first count rows of the table the last check filled. The third and fourth out
        /// values, joined by a space, give strings such as url + "ok hyperlink OK". The same four
        /// variables are reused for every row.
        /// </summary>
        static string[] Statuses(int count)
        {
            string df = "", dft = "", dt = "", ls = "";
            return Enumerable.Range(0, count).Select(i => { OutputDialog.HyperlinksTableGet((short)i, ref df, ref dft, ref dt, ref ls); return dt + " " + ls; }).ToArray();
        }

        [Fact]
        public void DocumentReportAndCheckJudgeEachLinkOnItsOwnPage()
        {
            var app = Harness.Start();
            var d = app.Documents.Add("");
            var web = d.Pages[1].DrawRectangle(0, 0, 1, 1);
            Link(web, url + "missing", "");
            Link(web, url + "ok", "");
            Visio.Page p2 = d.Pages.Add();
            var s = p2.DrawRectangle(0, 0, 1, 1);
            p2.DrawRectangle(2, 2, 3, 3).Name = "Target";
            Link(s, "", "/Target");
            Link(s, "", "Page-1");

            // Page 1 holds two web links and page 2 two internal ones. The report names each
            // source as document#page/shape, here Sheet.1 on Page-2.
            Harness.Press("HyperlinkReportCurrentDocumentMenuButton");
            string o = Harness.Output("Document hyperlink Report").Replace("\r", "");
            Assert.Contains("From Drawing1#Page-2/Sheet.1 to #Page-1\n", o);
            Assert.Contains("4 hyperlinks found\n", o);

            // Only "missing" draws a 404. "/Target" passes because the shape it names is on the
            // link's own page 2. Rows come out in page order, page 1 first.
            Harness.Press("HyperlinkCheckCurrentDocumentMenuButton");
            Assert.Contains("1 error found\n", Harness.Output("Document hyperlink Check").Replace("\r", ""));
            Assert.Equal(new[] { url + "missing hyperlink failure", url + "ok hyperlink OK", "#/Target hyperlink OK", "#Page-1 hyperlink OK" }, Statuses(4));
        }

        [Fact]
        public void PageReportAndCheckCoverPageAndShapeLinks()
        {
            var app = Harness.Start();
            var d = app.Documents.Add("");
            d.Pages.Add();
            Visio.Page p = d.Pages[1];
            var s = p.DrawRectangle(0, 0, 1, 1);
            s.Text = "go";
            Link(s, url + "gone", "");
            Link(s, "", "/Nowhere");
            string file = Path.Combine(Path.GetTempPath(), "elritra link.txt");
            File.WriteAllText(file, "");
            Link(s, new Uri(file).AbsoluteUri, "");
            Link(p.PageSheet, "", "Page-2");

            Harness.Press("HyperlinkReportCurrentPageMenuButton");
            string o = Harness.Output("Page hyperlink Report").Replace("\r", "");
            Assert.Contains("From Drawing1#Page-1/ThePage to #Page-2\n", o);
            Assert.Contains("4 hyperlinks found\n", o);

            Harness.Press("HyperlinkCheckCurrentPageMenuButton");
            Assert.Contains("2 errors found\n", Harness.Output("Page hyperlink Check").Replace("\r", ""));
            Assert.Equal(new[] { "#Page-2 hyperlink OK", url + "gone hyperlink failure", "#/Nowhere hyperlink failure", new Uri(file).AbsoluteUri + " hyperlink OK" }, Statuses(4));
        }
    }
}
