// Stand-in for Visio, the program that loads the add-in: not part of ELRITRA. It starts the add-in, opens
// the drawings named on its command line, builds menus from the add-in's ribbon XML,
// calls the ribbon's callbacks by name, and shows the active page's shapes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ELRITRA;
using Microsoft.Office.Core;
using Visio = Microsoft.Office.Interop.Visio;

namespace VisioHost
{
    class RibbonControl : IRibbonControl { public string Id { get; set; } }

    class RibbonUI : IRibbonUI { }

    class HostForm : Form
    {
        readonly Visio.Application app = new Visio.Application();
        readonly IRibbonExtensibility ribbon;
        readonly Dictionary<object, XDocument> ribbonXml = new Dictionary<object, XDocument>();
        readonly MenuStrip menu = new MenuStrip();
        readonly ListView shapes = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        bool showing;
        readonly ToolStripStatusLabel status = new ToolStripStatusLabel();

        HostForm(string[] files)
        {
            ThisAddIn addIn = new ThisAddIn(app);
            addIn.Startup();
            ribbon = addIn.CreateRibbonExtensibilityObject();
            foreach (string f in files)
                app.Documents.Open(Path.GetFullPath(f));
            if (files.Length == 0)
                app.Documents.Add("");
            Text = "VisioHost (stand-in for Visio)";
            Size = new Size(900, 600);
            shapes.Columns.Add("ID", 60);
            shapes.Columns.Add("Name", 250);
            shapes.Columns.Add("Text", 500);
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);
            Controls.Add(shapes);
            Controls.Add(statusStrip);
            Controls.Add(menu);
            MainMenuStrip = menu;
            Activated += (s, e) => ShowModel();
            // Selecting shapes in the list selects them in the active window, as clicking them in Visio does.
            shapes.SelectedIndexChanged += (s, e) =>
            {
                if (showing)
                    return;
                app.ActiveWindow.DeselectAll();
                foreach (ListViewItem item in shapes.SelectedItems)
                    app.ActiveWindow.Select((Visio.Shape)item.Tag, (short)Visio.VisSelectArgs.visSelect);
            };
            ShowModel();
        }

        object Call(object target, string callback, IRibbonControl control)
        {
            return target.GetType().GetMethod(callback).Invoke(target, new object[] { control });
        }

        // The ribbon's XML, read once; onLoad is called then.
        XElement Ribbon(object target)
        {
            XDocument x;
            if (!ribbonXml.TryGetValue(target, out x))
            {
                ribbonXml[target] = x = XDocument.Parse(((IRibbonExtensibility)target).GetCustomUI("Microsoft.Visio.Drawing"));
                string onLoad = (string)x.Root.Attribute("onLoad");
                if (onLoad != null)
                    target.GetType().GetMethod(onLoad).Invoke(target, new object[] { new RibbonUI() });
            }
            return x.Root;
        }

        // One top menu per tab, its groups parted by separators; menus become submenus and buttons items.
        void AddMenus(object target)
        {
            foreach (XElement tab in Ribbon(target).Descendants(Ribbon(target).Name.Namespace + "tab"))
            {
                var top = new ToolStripMenuItem((string)tab.Attribute("label"));
                foreach (XElement group in tab.Elements())
                {
                    if (top.DropDownItems.Count > 0)
                        top.DropDownItems.Add(new ToolStripSeparator());
                    top.DropDownItems.AddRange(group.Elements().Select(e => Item(target, e)).ToArray());
                }
                menu.Items.Add(top);
            }
        }

        // A get-callback that throws counts as having returned nothing, as in Office.
        ToolStripItem Item(object target, XElement e)
        {
            string id = (string)e.Attribute("id");
            Func<string, object> get = a =>
            {
                try
                {
                    return e.Attribute(a) == null ? null : Call(target, (string)e.Attribute(a), new RibbonControl { Id = id });
                }
                catch (System.Reflection.TargetInvocationException)
                {
                    return null;
                }
            };
            var item = new ToolStripMenuItem((string)get("getLabel") ?? (string)e.Attribute("label"), (Image)get("getImage"));
            item.Visible = (bool)(get("getVisible") ?? true);
            item.Enabled = e.Name.LocalName != "labelControl" && (bool)(get("getEnabled") ?? true);
            if (e.Name.LocalName == "menu")
                item.DropDownItems.AddRange(e.Elements().Select(c => Item(target, c)).ToArray());
            string onAction = (string)e.Attribute("onAction");
            if (onAction != null)
                item.Click += (s, a) => { Call(target, onAction, new RibbonControl { Id = id }); ShowModel(); };
            return item;
        }

        // Menus (the add-in's, and a document's own ribbon while it is active), the window list, the shapes.
        void ShowModel()
        {
            // Every menu is rebuilt and every get-callback called again each time the form is
            // activated and after each action. Office calls these callbacks once and again only
            // after the ribbon or control is invalidated.
            menu.Items.Clear();
            AddMenus(ribbon);
            foreach (var r in app.RibbonXs.Where(r => r.Key == app.ActiveDocument))
                AddMenus(r.Value);
            var windows = new ToolStripMenuItem("Window");
            for (short i = 1; i <= app.Windows.Count; i++)
            {
                Visio.Window w = app.Windows[i];
                var item = new ToolStripMenuItem(w.Document.Name) { Checked = w == app.ActiveWindow };
                item.Click += (s, a) => { w.Activate(); ShowModel(); };
                windows.DropDownItems.Add(item);
            }
            menu.Items.Add(windows);
            showing = true;
            shapes.Items.Clear();
            Visio.Page page = app.ActivePage;
            if (page != null)
            {
                List<Visio.Shape> selected = app.ActiveWindow.Selection.Cast<Visio.Shape>().ToList();
                for (int i = 1; i <= page.Shapes.Count; i++)
                {
                    Visio.Shape s = page.Shapes[i];
                    shapes.Items.Add(new ListViewItem(new[] { s.ID.ToString(), s.Name, s.Text }) { Tag = s }).Selected = selected.Contains(s);
                }
            }
            showing = false;
            status.Text = (page == null ? "No page" : app.ActiveDocument.Name + " - " + page.Name) + "    Last DoCmd: " + app.LastDoCmd;
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm(args));
        }
    }
}
