// Stand-in for Microsoft Visio's interop library: not part of ELRITRA. Pages, layers and comments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Visio
{
    // The interface the add-in casts a page to before pasting.
    public interface IVPage { void Paste(); }

    public class Page : IVPage
    {
        internal Document doc; internal int id, nextId = 1; internal string name, nameU; internal short background;
        internal Shapes shapes; internal Shape sheet; internal Comments comments;

        internal Page(Document d, int id, string name)
        {
            doc = d; this.id = id; this.name = nameU = name;
            sheet = new Shape(d, this, 1, 0);
            shapes = new Shapes(this, sheet);
            comments = new Comments(this);
        }

        internal int NextId() { return nextId++; }
        internal static IEnumerable<Shape> Nested(IEnumerable<Shape> l) { return l.SelectMany(s => new[] { s }.Concat(Nested(s.shapes.list))); }
        internal IEnumerable<Shape> AllShapes() { return Nested(shapes.list).ToList(); }
        // As in Visio, a name that another page of the document has is refused.
        void Free(string n, Func<Page, string> key) { if (doc.pages.list.Any(p => p != this && key(p) == n)) throw new ArgumentException("Page name already in use: " + n); }

        public Document Document { get { return doc; } }
        public int ID { get { return id; } }
        public string Name { get { return name; } set { Free(value, p => p.name); if (nameU == name) nameU = value; name = value; doc.saved = false; } }
        public string NameU { get { return nameU; } set { Free(value, p => p.nameU); nameU = value; doc.saved = false; } }
        public short Index
        {
            get { return (short)(doc.pages.list.IndexOf(this) + 1); }
            set
            {
                doc.pages.list.Remove(this);
                doc.pages.list.Insert(Math.Max(0, Math.Min(value - 1, doc.pages.list.Count)), this);
                doc.saved = false;
            }
        }
        public short Background { get { return background; } set { background = value; doc.saved = false; } }
        public Shapes Shapes { get { return shapes; } }
        public Shape PageSheet { get { return sheet; } }
        public Layers Layers { get { return new Layers(this); } }
        public Comments Comments { get { return comments; } }

        internal Shape NewShape(short type)
        {
            Shape s = new Shape(doc, this, type, NextId());
            shapes.list.Add(s);
            s.Changed();
            return s;
        }

        static void Set(Shape s, string cell, double v) { s.get_CellsU(cell).ResultIU = v; }

        internal static void Place(Shape s, double pinX, double pinY, double w, double h)
        {
            Set(s, "PinX", pinX); Set(s, "PinY", pinY); Set(s, "Width", w); Set(s, "Height", h);
            Set(s, "LocPinX", w / 2); Set(s, "LocPinY", h / 2);
        }

        public Shape DrawRectangle(double x1, double y1, double x2, double y2)
        {
            Shape s = NewShape((short)VisShapeTypes.visTypeShape);
            double w = Math.Abs(x2 - x1), h = Math.Abs(y2 - y1);
            Place(s, (x1 + x2) / 2, (y1 + y2) / 2, w, h);
            short g = s.AddSection((short)VisSectionIndices.visSectionFirstComponent);
            s.AddRow(g, 0, 0);
            double[] xs = { 0, 1, 1, 0, 0 }, ys = { 0, 0, 1, 1, 0 };
            for (short i = 0; i < 5; i++)
            {
                s.AddRow(g, (short)(i + 1), 0);
                s.get_CellsSRC(g, (short)(i + 1), 0).Formula = "Width*" + xs[i];
                s.get_CellsSRC(g, (short)(i + 1), 1).Formula = "Height*" + ys[i];
            }
            return s;
        }

        public Shape DrawLine(double xBegin, double yBegin, double xEnd, double yEnd)
        {
            Shape s = NewShape((short)VisShapeTypes.visTypeShape);
            s.oneD = 1;
            double dx = xEnd - xBegin, dy = yEnd - yBegin, len = Math.Sqrt(dx * dx + dy * dy);
            Place(s, (xBegin + xEnd) / 2, (yBegin + yEnd) / 2, len, 0);
            Set(s, "BeginX", xBegin); Set(s, "BeginY", yBegin); Set(s, "EndX", xEnd); Set(s, "EndY", yEnd);
            Set(s, "Angle", Math.Atan2(dy, dx));
            short g = s.AddSection((short)VisSectionIndices.visSectionFirstComponent);
            s.AddRows(g, 0, 0, 3);
            s.get_CellsSRC(g, 2, 0).ResultIU = len;
            return s;
        }

        // Drops a master with its pin at x, y.
        public Shape Drop(object ObjectToDrop, double xPos, double yPos)
        {
            Master m = doc.masters.Local((Master)ObjectToDrop);
            List<Shape> src = m.page.shapes.list;
            Shape s;
            if (src.Count == 1) { s = src[0].Clone(this, null); shapes.list.Add(s); }
            else
            {
                s = NewShape((short)VisShapeTypes.visTypeGroup);
                foreach (Shape c in src) s.shapes.list.Add(c.Clone(this, s));
            }
            s.master = m;
            s.name = s.nameU = AllShapes().Any(o => o != s && o.name == m.nameU) ? m.nameU + "." + s.id : m.nameU;
            Set(s, "PinX", xPos); Set(s, "PinY", yPos);
            return s;
        }

        // An imported image becomes a foreign shape holding the file's bytes.
        public Shape Import(string FileName)
        {
            byte[] bytes = File.ReadAllBytes(FileName);
            Shape s = NewShape((short)VisShapeTypes.visTypeForeignObject);
            s.image = bytes; s.imageName = System.IO.Path.GetFileName(FileName);
            double w = 1, h = 1;
            // An image GDI+ cannot decode still becomes a 1 by 1 inch shape holding the bytes,
            // where Visio's Import fails; a decoded image is sized from its pixels at 96 per inch,
            // ignoring the resolution stored in the file.
            try
            {
                using (var ms = new MemoryStream(bytes)) using (Image img = Image.FromStream(ms)) { w = img.Width / 96.0; h = img.Height / 96.0; }
            }
            catch (Exception e) when (e is ArgumentException || e is OutOfMemoryException) { }
            Place(s, sheet.get_CellsU("PageWidth").ResultIU / 2, sheet.get_CellsU("PageHeight").ResultIU / 2, w, h);
            return s;
        }

        // No renderer: writes a blank white picture of the page's size (96 dpi) in the format the extension names.
        public void Export(string FileName)
        {
            int w = Math.Max(1, (int)Math.Round(sheet.get_CellsU("PageWidth").ResultIU * 96)), h = Math.Max(1, (int)Math.Round(sheet.get_CellsU("PageHeight").ResultIU * 96));
            string ext = System.IO.Path.GetExtension(FileName).ToLowerInvariant();
            if (ext == ".svg")
            {
                File.WriteAllText(FileName, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"" + w + "\" height=\"" + h + "\"><rect width=\"100%\" height=\"100%\" fill=\"white\"/></svg>");
                return;
            }
            ImageFormat f = ext == ".jpg" || ext == ".jpeg" ? ImageFormat.Jpeg : ext == ".gif" ? ImageFormat.Gif : ext == ".bmp" ? ImageFormat.Bmp
                : ext == ".tif" || ext == ".tiff" ? ImageFormat.Tiff : ImageFormat.Png;
            SaveBlank(FileName, w, h, f);
        }

        internal static void SaveBlank(string FileName, int w, int h, ImageFormat f)
        {
            using (Bitmap b = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.White);
                b.Save(FileName, f);
            }
        }

        // Pastes the shapes last copied inside this stand-in and selects them when the page is showing.
        public void Paste()
        {
            var pasted = Shape.CloneGlued(doc.Application.clipboard, this);
            shapes.list.AddRange(pasted);
            Window w = doc.Application.ActiveWindow;
            if (w != null && w.page == this) { w.sel.Clear(); w.sel.AddRange(pasted); doc.Application.OnSelectionChanged(w); }
        }
    }

    public class Pages : IEnumerable
    {
        internal List<Page> list = new List<Page>(); internal Document doc;
        internal Pages(Document d) { doc = d; }
        public short Count { get { return (short)list.Count; } }
        public Page this[object Index]
        {
            get
            {
                // A missing page raises ArgumentException here, whereas Visio raises a
                // COMException; a string is tried as local name, then universal name, for both
                // this indexer and ItemU, whereas Visio's Item takes local names and ItemU
                // universal ones.
                if (Index is string) return list.FirstOrDefault(p => p.name == (string)Index) ?? list.FirstOrDefault(p => p.nameU == (string)Index) ?? throw new ArgumentException("No page " + Index);
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > list.Count) throw new ArgumentException("Index out of range");
                return list[i - 1];
            }
        }
        public Page get_ItemU(object Index) { return this[Index]; }
        public Indexed<object, Page> ItemU { get { return new Indexed<object, Page>(get_ItemU); } }
        public Page Add()
        {
            int n = list.Count + 1;
            while (list.Any(x => x.name == "Page-" + n)) n++;
            Page p = new Page(doc, doc.NextPageId(), "Page-" + n);
            list.Add(p);
            doc.saved = false;
            return p;
        }
        public IEnumerator GetEnumerator() { return list.ToList().GetEnumerator(); }
    }

    // Layers are the rows of the page sheet's Layer section (241).
    public class Layers
    {
        readonly Page page;
        internal Layers(Page p) { page = p; }
        List<Row> Rows { get { Section x = page.sheet.Sec(241); return x == null ? new List<Row>() : x.Rows; } }
        public short Count { get { return (short)Rows.Count; } }
        public Layer this[object Index]
        {
            get
            {
                if (Index is string)
                    return Rows.Select(r => new Layer(r)).FirstOrDefault(l => l.Name == (string)Index) ?? throw new ArgumentException("No layer " + Index);
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > Rows.Count) throw new ArgumentException("Index out of range");
                return new Layer(Rows[i - 1]);
            }
        }
        // Layer names are unique on a page; a blank name is not checked.
        public Layer Add(string LayerName)
        {
            if (LayerName.Length > 0 && Rows.Any(o => new Layer(o).Name == LayerName)) throw new ArgumentException("Layer " + LayerName + " exists");
            short r = page.sheet.AddRow(241, -1, 0);
            Layer l = new Layer(page.sheet.Sec(241).Rows[r]);
            l.Name = l.NameU = LayerName;
            foreach (int c in new[] { 4, 5, 8, 9 }) l[(short)c].Formula = "1";
            l[2].Formula = "255";
            return l;
        }
    }

    public class Layer
    {
        readonly Row row;
        internal Layer(Row r) { row = r; }
        public string Name { get { return row.Get(0).get_ResultStr(""); } set { row.Get(0).Formula = Units.Quote(value); } }
        public string NameU { get { return row.Get(10).get_ResultStr(""); } set { row.Get(10).Formula = Units.Quote(value); } }
        public Cell this[short Column] { get { return row.Get(Column); } }
        /// <summary>
        /// fPresMems is ignored and only this shape's own layer list changes; in Visio that
        /// argument decides whether a group's members keep their layer assignments.
        /// </summary>
        public void Add(Shape SheetObject, short fPresMems)
        {
            var l = SheetObject.LayerIndices;
            if (!l.Contains(row.Index)) { l.Add(row.Index); SheetObject.LayerIndices = l; }
        }
    }

    public class Comments
    {
        internal List<Comment> list = new List<Comment>(); readonly Page page;
        internal Comments(Page p) { page = p; }
        public int Count { get { return list.Count; } }
        public Comment this[int Index] { get { return list[Index - 1]; } }
        // A page comment, or (with a shape) a comment on that shape.
        public Comment Add(string Text, Shape shape = null)
        {
            // The author is the operating system's user name and the initials are its first
            // letter, whereas Visio takes both from the Office user settings.
            Comment c = new Comment { Text = Text, AssociatedObject = (object)shape ?? page, AuthorName = Environment.UserName };
            c.AuthorInitials = c.AuthorName.Length > 0 ? c.AuthorName.Substring(0, 1).ToUpper() : "";
            list.Add(c);
            page.doc.saved = false;
            return c;
        }
    }

    public class Comment
    {
        internal Comment() { CreateDate = EditDate = DateTime.Now; }
        public string Text { get; set; }
        public string AuthorName { get; set; }
        public string AuthorInitials { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime EditDate { get; set; }
        public object AssociatedObject { get; internal set; }
    }
}
