// Stand-in for Microsoft Visio's interop library: not part of ELRITRA. Windows and selections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Visio
{
    public class Window
    {
        internal Application app; internal Document doc; internal Page page; internal List<Shape> sel = new List<Shape>();

        internal int id; internal Windows children;

        internal Window(Application a, Document d, int id = 0)
        {
            app = a; doc = d; this.id = id; page = d.pages.list.FirstOrDefault(); children = new Windows();
            if (id == 0 && d.type != VisDocumentTypes.visTypeStencil) children.list.Add(new Window(a, d, (int)VisWinTypes.visWinIDShapeSearch));
        }

        public bool Visible { get; set; } = true;
        // The windows anchored in this one (a drawing window holds a shape search window).
        public Windows Windows { get { return children; } }

        public Application Application { get { return app; } }
        public Document Document { get { return doc; } }
        public object Page
        {
            set
            {
                // Only a Page object is accepted here, and any other value fails the cast; Visio
                // also accepts the name of a page.
                Page p = (Page)value;
                if (p.doc != doc) throw new ArgumentException("The page is not in this window's document");
                if (p == page) return;
                page = p;
                bool had = sel.Count > 0;
                sel.Clear();
                if (had) app.OnSelectionChanged(this);
            }
        }
        public Page PageAsObj { get { return page; } }
        /// <summary>
        /// This stub always gives 0, not the handle of a real window as Visio does.
        /// </summary>
        public int WindowHandle32 { get { return 0; } }
        public Selection Selection { get { return new Selection(this, sel.ToList()); } }

        public void Activate() { app.active = this; }

        internal void Close()
        {
            app.Windows.list.Remove(this);
            if (app.active == this) app.active = app.Windows.list.LastOrDefault();
        }

        public void Select(Shape SheetObject, short SelectAction)
        {
            var old = sel.ToList();
            if ((SelectAction & (short)VisSelectArgs.visDeselectAll) != 0) sel.Clear();
            if ((SelectAction & ((short)VisSelectArgs.visSelect | (short)VisSelectArgs.visSubSelect)) != 0) { sel.Remove(SheetObject); sel.Add(SheetObject); }
            if (!old.SequenceEqual(sel)) app.OnSelectionChanged(this);
        }

        public void SelectAll()
        {
            var old = sel.ToList();
            sel.Clear();
            if (page != null) sel.AddRange(page.shapes.list);
            if (!old.SequenceEqual(sel)) app.OnSelectionChanged(this);
        }

        public void DeselectAll()
        {
            if (sel.Count == 0) return;
            sel.Clear();
            app.OnSelectionChanged(this);
        }

        internal void Deselect(Shape s) { if (sel.Remove(s)) app.OnSelectionChanged(this); }
    }

    public class Windows : IEnumerable
    {
        internal List<Window> list = new List<Window>();
        public short Count { get { return (short)list.Count; } }
        public Window this[short Index]
        {
            get
            {
                if (Index < 1 || Index > list.Count) throw new ArgumentException("Index out of range");
                return list[Index - 1];
            }
        }
        public Window get_ItemFromID(int nID) { return list.FirstOrDefault(w => w.id == nID) ?? throw new ArgumentException("No window with ID " + nID); }
        public IEnumerator GetEnumerator() { return list.ToList().GetEnumerator(); }
    }

    // The interface the add-in casts a selection to before copying.
    public interface IVSelection { void Copy(); }

    // A snapshot of a window's selected shapes, 1-based.
    public class Selection : IVSelection, IEnumerable
    {
        readonly Window win; readonly List<Shape> items;
        internal Selection(Window w, List<Shape> l) { win = w; items = l; }
        public short Count { get { return (short)items.Count; } }
        public Shape this[short Index]
        {
            get
            {
                if (Index < 1 || Index > items.Count) throw new ArgumentException("Index out of range");
                return items[Index - 1];
            }
        }
        public Shape PrimaryItem { get { return items.FirstOrDefault(); } }
        public Page ContainingPage { get { return win.page; } }

        // Keeps copies inside the stand-in (no system clipboard) for Page.Paste.
        public void Copy() { win.app.clipboard = Shape.CloneGlued(items, null); }

        // Makes a group of the selected shapes; sub-shape pins become relative to the group.
        public Shape Group()
        {
            if (items.Count == 0) throw new InvalidOperationException("Nothing selected");
            Page p = win.page;
            double l = double.MaxValue, b = double.MaxValue, r = double.MinValue, t = double.MinValue;
            foreach (Shape s in items)
            {
                double x = s.get_CellsU("PinX").ResultIU - s.get_CellsU("LocPinX").ResultIU, y = s.get_CellsU("PinY").ResultIU - s.get_CellsU("LocPinY").ResultIU;
                l = Math.Min(l, x); b = Math.Min(b, y);
                r = Math.Max(r, x + s.get_CellsU("Width").ResultIU); t = Math.Max(t, y + s.get_CellsU("Height").ResultIU);
            }
            Shape g = new Shape(p.doc, p, (short)VisShapeTypes.visTypeGroup, p.NextId());
            Page.Place(g, (l + r) / 2, (b + t) / 2, r - l, t - b);
            int at = p.shapes.list.IndexOf(items[0]);
            foreach (Shape s in items)
            {
                s.Container.list.Remove(s);
                s.parent = g;
                s.get_CellsU("PinX").ResultIU -= l; s.get_CellsU("PinY").ResultIU -= b;
                g.shapes.list.Add(s);
            }
            p.shapes.list.Insert(Math.Max(0, Math.Min(at, p.shapes.list.Count)), g);
            g.Changed();
            win.sel.Clear(); win.sel.Add(g);
            win.app.OnSelectionChanged(win);
            return g;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
