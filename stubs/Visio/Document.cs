// Stand-in for Microsoft Visio's interop library: not part of ELRITRA. Documents (drawings and stencils)
// and masters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Visio
{
    public class Document
    {
        internal Application app; internal Pages pages; internal Masters masters; internal Shape sheet;
        internal VisDocumentTypes type; internal string name, path = ""; internal bool saved = true; internal int nextPageId;

        internal Document(Application a, VisDocumentTypes t, string name)
        {
            app = a; type = t; this.name = name;
            pages = new Pages(this); masters = new Masters(this);
            sheet = new Shape(this, null, 6, 0);
        }

        internal int NextPageId() { return nextPageId++; }
        internal static VisDocumentTypes TypeOf(string file)
        {
            string e = System.IO.Path.GetExtension(file).ToLowerInvariant();
            return e.StartsWith(".vss") ? VisDocumentTypes.visTypeStencil : VisDocumentTypes.visTypeDrawing;
        }

        public Application Application { get { return app; } }
        public VisDocumentTypes Type { get { return type; } }
        public string Name { get { return name; } }
        public string Path { get { return path; } }
        public string FullName { get { return path + name; } }
        public string Title { get; set; } = "";
        public string Creator { get; set; } = "";
        public string Description { get; set; } = "";
        public bool Saved { get { return saved; } set { saved = value; } }
        public Pages Pages { get { return pages; } }
        public Masters Masters { get { return masters; } }
        public Shape DocumentSheet { get { return sheet; } }

        public short SaveAs(string FileName)
        {
            string full = System.IO.Path.GetFullPath(FileName);
            VisioPackage.Write(this, full);
            name = System.IO.Path.GetFileName(full);
            path = System.IO.Path.GetDirectoryName(full) + System.IO.Path.DirectorySeparatorChar;
            type = TypeOf(full);
            saved = true;
            return 0;
        }

        public void Close()
        {
            app.Documents.list.Remove(this);
            foreach (Window w in app.Windows.list.Where(x => x.doc == this).ToList()) w.Close();
        }
    }

    public class Documents
    {
        internal List<Document> list = new List<Document>(); readonly Application app;
        internal Documents(Application a) { app = a; }
        public short Count { get { return (short)list.Count; } }
        public Document this[object Index]
        {
            get
            {
                if (Index is string)
                    return list.FirstOrDefault(d => string.Equals(d.Name, (string)Index, StringComparison.OrdinalIgnoreCase))
                        ?? list.FirstOrDefault(d => d.FullName == (string)Index) ?? throw new ArgumentException("No document " + Index);
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > list.Count) throw new ArgumentException("Index out of range");
                return list[i - 1];
            }
        }

        string NewName(string stem)
        {
            int n = 1;
            while (list.Any(d => d.Name == stem + n)) n++;
            return stem + n;
        }

        internal Document Attach(Document d, bool hidden = false)
        {
            list.Add(d);
            if (hidden) return d;
            Window w = new Window(app, d);
            app.Windows.list.Add(w);
            if (d.type != VisDocumentTypes.visTypeStencil || app.active == null) w.Activate();
            return d;
        }

        // A new blank document (the add-in names no template: FileName is ""): a drawing with one page.
        public Document Add(string FileName) { return AddEx(FileName, VisMeasurementSystem.visMSDefault, 0, 0); }

        // Flags: visAddStencil makes a new stencil, visAddHidden a document without a window.
        public Document AddEx(string FileName, VisMeasurementSystem MeasurementSystem, int Flags, int LangID)
        {
            // This stub ignores FileName, MeasurementSystem and LangID, so no template is applied,
            // unlike Visio, which bases the new document on the named template.
            bool stencil = (Flags & (int)VisOpenSaveArgs.visAddStencil) != 0;
            Document d = new Document(app, stencil ? VisDocumentTypes.visTypeStencil : VisDocumentTypes.visTypeDrawing, NewName(stencil ? "Stencil" : "Drawing"));
            if (!stencil) d.pages.Add();
            d.saved = true;
            return Attach(d, (Flags & (int)VisOpenSaveArgs.visAddHidden) != 0);
        }

        public Document Open(string FileName) { return OpenEx(FileName, 0); }

        public Document OpenEx(string FileName, short Flags)
        {
            string full = System.IO.Path.GetFullPath(FileName);
            Document d = list.FirstOrDefault(x => x.FullName == full);
            if (d != null) return d;
            d = VisioPackage.Read(app, full);
            d.type = Document.TypeOf(full);
            d.name = System.IO.Path.GetFileName(full);
            d.path = System.IO.Path.GetDirectoryName(full) + System.IO.Path.DirectorySeparatorChar;
            d.saved = true;
            // Of the flags, only visOpenHidden has an effect in this stub; Visio also honours
            // others, such as visOpenRO, which opens the file read-only.
            Attach(d, (Flags & (short)VisOpenSaveArgs.visOpenHidden) != 0);
            app.OnDocumentOpened(d);
            return d;
        }

    }

    public class Master
    {
        internal Document doc; internal Page page; internal int id; internal string name, nameU;

        internal Master(Document d, int id, string name)
        {
            doc = d; this.id = id; this.name = nameU = name; page = new Page(d, -1, name);
            BaseID = Guid.NewGuid().ToString("B").ToUpper(); UniqueID = Guid.NewGuid().ToString("B").ToUpper();
        }

        public short Index { get { return (short)(doc.masters.list.IndexOf(this) + 1); } }
        public string Name { get { return name; } set { if (nameU == name) nameU = value; name = value; doc.saved = false; } }
        public string NameU { get { return nameU; } set { nameU = value; doc.saved = false; } }
        public string BaseID { get; set; }
        public string UniqueID { get; set; }
        public string Prompt { get; set; } = "";
        public string Keywords { get; set; } = "";
        public string Copyright { get; set; } = "";
        public short Type { get { return 1; } }
        public short IconSize { get; set; } = 2;
        public void Delete() { doc.masters.list.Remove(this); doc.saved = false; }

        // No renderer: writes a blank 32 x 32 icon in the format Flags asks for; BMP is the one format here.
        public void ExportIcon(string FileName, short Flags)
        {
            if (Flags != (short)VisMasterProperties.visIconFormatBMP)
                throw new ArgumentException("Unknown icon format " + Flags);
            Page.SaveBlank(FileName, 32, 32, System.Drawing.Imaging.ImageFormat.Bmp);
        }
    }

    public class Masters : IEnumerable
    {
        internal List<Master> list = new List<Master>(); readonly Document doc; int nextId = 2;
        internal Masters(Document d) { doc = d; }
        public short Count { get { return (short)list.Count; } }
        public Master this[object Index]
        {
            get
            {
                if (Index is string) return list.FirstOrDefault(m => m.name == (string)Index) ?? list.FirstOrDefault(m => m.nameU == (string)Index) ?? throw new ArgumentException("No master " + Index);
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > list.Count) throw new ArgumentException("Index out of range");
                return list[i - 1];
            }
        }
        internal Master ItemFromID(int nID) { return list.FirstOrDefault(m => m.id == nID) ?? throw new ArgumentException("No master with ID " + nID); }

        internal Master New(string name, int id = 0)
        {
            Master m = new Master(doc, id > 0 ? id : nextId, name);
            nextId = Math.Max(nextId, m.id) + 1;
            list.Add(m);
            doc.saved = false;
            return m;
        }

        // The document's own copy of a master from another document (made on first use, as a drop does).
        internal Master Local(Master src)
        {
            if (src.doc == doc) return src;
            Master m = list.FirstOrDefault(x => x.UniqueID == src.UniqueID);
            if (m != null) return m;
            m = New(src.name);
            m.nameU = src.nameU; m.BaseID = src.BaseID; m.UniqueID = src.UniqueID; m.Prompt = src.Prompt; m.Keywords = src.Keywords; m.Copyright = src.Copyright; m.IconSize = src.IconSize;
            foreach (Shape s in src.page.shapes.list) m.page.shapes.list.Add(s.Clone(m.page, null));
            return m;
        }

        // A new blank master.
        internal Master Add()
        {
            int n = list.Count + 1;
            while (list.Any(m => m.name == "Master." + n)) n++;
            return New("Master." + n);
        }

        // A new master made from a copy of a shape.
        public Master Drop(object ObjectToDrop, double xPos, double yPos)
        {
            Master m = Add();
            m.page.shapes.list.Add(((Shape)ObjectToDrop).Clone(m.page, null));
            return m;
        }

        public IEnumerator GetEnumerator() { return list.ToList().GetEnumerator(); }
    }
}
