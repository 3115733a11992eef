// Stand-in for Microsoft Visio's interop library: not part of ELRITRA. Shapes (also page and document sheets),
// their ShapeSheet sections, sub-shapes, text, connections and hyperlinks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Visio
{
    public class Shape
    {
        internal Document doc; internal Page page; internal Shape parent; internal Master master;
        internal SortedDictionary<short, Section> secs = new SortedDictionary<short, Section>();
        internal short type; internal int id; internal string name = "", nameU = "", text = "";
        internal short oneD; internal byte[] image; internal string imageName;
        internal List<Connect> connects = new List<Connect>();
        internal Shapes shapes;

        internal Shape(Document d, Page p, short type, int id)
        {
            doc = d; page = p; this.type = type; this.id = id; shapes = new Shapes(p, this);
            Section o = NewSection(1);
            for (short r = 0; r < Names.ObjRows.Length; r++) o.Rows.Add(new Row(o, Names.ObjRows[r].Length));
            if (type != 1 && type != 6) { NewSection(3).Rows.Add(new Row(secs[3], Names.Columns(3, 0))); NewSection(4).Rows.Add(new Row(secs[4], Names.Columns(4, 0))); }
            name = nameU = type == 1 ? "ThePage" : type == 6 ? "TheDoc" : "Sheet." + id;
        }

        internal void Changed() { if (doc != null) doc.saved = false; }
        internal Section Sec(short s) { Section x; return secs.TryGetValue(s, out x) ? x : null; }
        internal Section NewSection(short s) { Section x = new Section(this, s); secs[s] = x; return x; }
        internal Section SecOrThrow(short s) { Section x = Sec(s); if (x == null) throw new ArgumentException("No section " + s); return x; }
        internal Cell Src(short s, short r, short c)
        {
            Section x = SecOrThrow(s);
            if (r < 0 || r >= x.Rows.Count) throw new ArgumentException("No row " + r + " in section " + s);
            return x.Rows[r].Get(c);
        }

        public Document Document { get { return doc; } }
        public Page ContainingPage { get { return page; } }
        public int ID { get { return id; } }
        public string Name { get { return name; } set { if (nameU == name) nameU = value; name = value; Changed(); } }
        public string NameU { get { return nameU; } set { nameU = value; Changed(); } }
        public string NameID { get { return "Sheet." + id; } }
        public short Index { get { return (short)(Container == null ? 0 : Container.list.IndexOf(this) + 1); } }
        public short Type { get { return type; } }
        public short OneD { get { return oneD; } }
        public string Text { get { return text; } set { text = value; Changed(); } }
        public Characters Characters { get { return new Characters(this); } }
        public Shapes Shapes { get { return shapes; } }
        public Master Master { get { return master; } }
        /// <summary>
        /// This stub always gives null, as if no shape were a container; Visio gives a
        /// ContainerProperties object for a shape that is a container and null only for one that is
        /// not.
        /// </summary>
        public object ContainerProperties { get { return null; } }
        public short GeometryCount { get { return (short)secs.Keys.Count(k => k >= 10 && k < 240); } }
        public Hyperlinks Hyperlinks { get { return new Hyperlinks(this); } }
        public Connects Connects { get { return new Connects(connects); } }

        internal Shapes Container { get { return parent != null ? parent.shapes : page != null && type != 1 ? page.shapes : null; } }

        // Layer membership: the LayerMember cell holds the 0-based layer indices, e.g. "0;2".
        internal List<int> LayerIndices
        {
            get { string s = Src(1, 6, 0).get_ResultStr(""); return s.Length == 0 ? new List<int>() : s.Split(';').Select(int.Parse).ToList(); }
            set { Src(1, 6, 0).Formula = Units.Quote(string.Join(";", value)); }
        }
        public short LayerCount { get { return (short)LayerIndices.Count; } }
        public Layer get_Layer(short Index) { return page.Layers[LayerIndices[Index - 1] + 1]; }

        // Only asked for with visGetGUID (0): no shape here is ever given a unique ID, so there is none to return.
        public string get_UniqueID(short fUniqueID) { return ""; }

        // Cells by name and by section/row/column.
        public Cell get_CellsU(string localeIndependentCellName) { return Names.Find(this, localeIndependentCellName); }
        public Indexed<string, Cell> CellsU { get { return new Indexed<string, Cell>(get_CellsU); } }
        public Cell get_CellsSRC(short Section, short Row, short Column) { return Src(Section, Row, Column); }
        public Indexed<short, short, short, Cell> CellsSRC { get { return new Indexed<short, short, short, Cell>(get_CellsSRC); } }
        /// <summary>
        /// fExistsLocally is ignored here, so a cell counts as existing wherever it is found; in
        /// Visio a nonzero value counts only cells held locally, not those inherited from a master
        /// or style.
        /// </summary>
        public short get_CellExistsU(string localeIndependentCellName, short fExistsLocally)
        {
            try { Names.Find(this, localeIndependentCellName); return -1; } catch (ArgumentException) { return 0; }
        }
        public Indexed<string, short, short> CellExists { get { return new Indexed<string, short, short>(get_CellExistsU); } }
        /// <summary>
        /// fExistsLocally is ignored here as well; Visio, given a nonzero value, reports only
        /// sections the shape holds locally.
        /// </summary>
        public short get_SectionExists(short Section, short fExistsLocally) { return (short)(Sec(Section) != null ? -1 : 0); }
        public Indexed<short, short, short> SectionExists { get { return new Indexed<short, short, short>(get_SectionExists); } }
        public short get_RowCount(short Section) { Section x = Sec(Section); return (short)(x == null ? 0 : x.Rows.Count); }
        public Indexed<short, short> RowCount { get { return new Indexed<short, short>(get_RowCount); } }
        public short get_RowsCellCount(short Section, short Row)
        {
            Section x = SecOrThrow(Section);
            if (Row < 0 || Row >= x.Rows.Count) throw new ArgumentException("No row " + Row);
            return (short)x.Rows[Row].Cells.Length;
        }

        public short get_RowType(short Section, short Row)
        {
            Section x = SecOrThrow(Section);
            if (Row < 0 || Row >= x.Rows.Count) throw new ArgumentException("No row " + Row);
            return x.Rows[Row].Tag;
        }

        public short AddSection(short Section)
        {
            if (Section == (short)VisSectionIndices.visSectionFirstComponent) Section = (short)(10 + GeometryCount);
            if (Sec(Section) == null) { NewSection(Section); Changed(); }
            return Section;
        }

        public short AddRow(short Section, short Row, short RowTag)
        {
            Section x = Sec(Section) ?? Sec(AddSection(Section));
            if (Row < 0 || Row > x.Rows.Count) Row = (short)x.Rows.Count;
            Row r = new Row(x, Names.Columns(x.Index, Row)) { Tag = RowTag };
            if (x.Index == 9 || x.Index == 240 || x.Index == 242 || x.Index == 243 || x.Index == 244 || x.Index == 247)
            {
                int n = x.Rows.Count + 1;
                while (x.Rows.Any(o => o.NameU == "Row_" + n)) n++;
                r.NameU = r.Name = "Row_" + n;
            }
            x.Rows.Insert(Row, r);
            Changed();
            return Row;
        }

        public short AddRows(short Section, short Row, short RowTag, short RowCount)
        {
            for (int i = 0; i < RowCount; i++) AddRow(Section, (short)(Row < 0 ? Row : Row + i), RowTag);
            return Row;
        }

        public void DeleteRow(short Section, short Row)
        {
            Section x = SecOrThrow(Section);
            if (Row < 0 || Row >= x.Rows.Count) throw new ArgumentException("No row " + Row);
            x.Rows.RemoveAt(Row);
            Changed();
        }

        public void DeleteSection(short Section) { if (secs.Remove(Section)) Changed(); }

        // Shape IDs of the outgoing nodes (the only flag asked for): the shapes glued at the end of a 1-D connector
        // whose begin is glued to this shape.
        public Array ConnectedShapes(VisConnectedShapesFlags Flags, string CategoryFilter)
        {
            // CategoryFilter is ignored here, so shapes of any category are returned; Visio keeps
            // only the shapes in the named categories when the filter is not empty.
            var ids = new List<int>();
            foreach (Connect c in page.AllShapes().SelectMany(s => s.connects))
                if (c.ToSheet == this && c.FromCell.C < 2)
                    foreach (Connect o in c.FromSheet.connects)
                        if (o.FromCell.C >= 2 && o.ToSheet != this && !ids.Contains(o.ToSheet.id)) ids.Add(o.ToSheet.id);
            return ids.ToArray();
        }

        public void Delete()
        {
            Shapes box = Container;
            if (box == null) throw new InvalidOperationException("This sheet cannot be deleted");
            box.list.Remove(this);
            foreach (Shape s in page.AllShapes()) s.connects.RemoveAll(c => c.ToSheet == this);
            foreach (Window w in doc.Application.Windows.list) w.Deselect(this);
            Changed();
        }

        // Moves the sub-shapes out to the group's container and removes the group.
        public void Ungroup()
        {
            if (type != (short)VisShapeTypes.visTypeGroup) throw new InvalidOperationException("Not a group");
            double dx = get_CellsU("PinX").ResultIU - get_CellsU("LocPinX").ResultIU, dy = get_CellsU("PinY").ResultIU - get_CellsU("LocPinY").ResultIU;
            Shapes box = Container;
            int at = box.list.IndexOf(this);
            foreach (Shape s in shapes.list)
            {
                s.parent = parent;
                s.get_CellsU("PinX").ResultIU += dx; s.get_CellsU("PinY").ResultIU += dy;
                box.list.Insert(at++, s);
            }
            shapes.list.Clear();
            Delete();
        }

        // A deep copy with new IDs on the target page (none when the page is null: a clipboard copy).
        internal Shape Clone(Page target, Shape newParent)
        {
            Shape s = new Shape(target == null ? doc : target.doc, target, type, target == null ? 0 : target.NextId());
            s.parent = newParent; s.master = master == null || target == null ? master : target.doc.masters.Local(master); s.text = text; s.oneD = oneD; s.image = image; s.imageName = imageName;
            s.secs.Clear();
            foreach (Section x in secs.Values)
            {
                Section y = s.NewSection(x.Index);
                foreach (Row r in x.Rows)
                {
                    Row q = new Row(y, r.Cells.Length) { NameU = r.NameU, Name = r.Name, Tag = r.Tag, USet = r.USet, NSet = r.NSet };
                    y.Rows.Add(q);
                    for (int i = 0; i < r.Cells.Length; i++) if (r.Cells[i] != null) q.Get(i).F = r.Cells[i].F;
                }
            }
            bool generic = name == "Sheet." + id;
            s.name = generic ? "Sheet." + s.id : name; s.nameU = nameU == "Sheet." + id ? "Sheet." + s.id : nameU;
            if (!generic && target != null && target.AllShapes().Any(o => o.name == name)) { s.name += "." + s.id; s.nameU += "." + s.id; }
            foreach (Shape c in shapes.list) s.shapes.list.Add(c.Clone(target, s));
            if (target != null) s.Changed();
            return s;
        }

        // Clones of the shapes, with the glue between shapes cloned together moved onto their clones.
        internal static List<Shape> CloneGlued(IEnumerable<Shape> src, Page target)
        {
            List<Shape> clones = src.Select(s => s.Clone(target, null)).ToList();
            List<Shape> from = Page.Nested(src).ToList(), to = Page.Nested(clones).ToList();
            for (int i = 0; i < from.Count; i++)
                foreach (Connect c in from[i].connects)
                {
                    int j = from.IndexOf(c.ToSheet);
                    if (j >= 0) to[i].connects.Add(new Connect(to[i].Src(c.FromCell.Section, c.FromCell.Row, c.FromCell.C), to[j].Src(c.ToCell.Section, c.ToCell.Row, c.ToCell.C)));
                }
            return clones;
        }
    }

    public class Characters
    {
        readonly Shape shape;
        internal Characters(Shape s) { shape = s; }
        public string Text { get { return shape.Text; } }
    }

    public class Shapes : IEnumerable
    {
        internal List<Shape> list = new List<Shape>(); internal Page page; internal Shape owner;
        internal Shapes(Page p, Shape o) { page = p; owner = o; }
        public short Count { get { return (short)list.Count; } }
        public Shape this[object Index]
        {
            get
            {
                if (Index is string) return list.FirstOrDefault(s => s.name == (string)Index) ?? list.FirstOrDefault(s => s.nameU == (string)Index) ?? throw new ArgumentException("No shape " + Index);
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > list.Count) throw new ArgumentException("Index out of range");
                return list[i - 1];
            }
        }
        public Shape get_ItemU(object Index) { return this[Index]; }
        public Indexed<object, Shape> ItemU { get { return new Indexed<object, Shape>(get_ItemU); } }
        public Shape get_ItemFromID(int nID)
        {
            IEnumerable<Shape> all = owner.type != 1 ? Page.Nested(list) : page.AllShapes();
            return all.FirstOrDefault(s => s.id == nID) ?? throw new ArgumentException("No shape with ID " + nID);
        }
        public Indexed<int, Shape> ItemFromID { get { return new Indexed<int, Shape>(get_ItemFromID); } }
        public IEnumerator GetEnumerator() { return list.ToList().GetEnumerator(); }
    }

    public class Connect
    {
        internal Connect(Cell from, Cell to) { FromCell = from; ToCell = to; }
        internal Cell FromCell, ToCell;
        internal Shape FromSheet { get { return FromCell.Shape; } }
        public Shape ToSheet { get { return ToCell.Shape; } }
    }

    public class Connects : IEnumerable
    {
        readonly List<Connect> list;
        internal Connects(List<Connect> l) { list = l; }
        public short Count { get { return (short)list.Count; } }
        public Connect this[short Index] { get { return list[Index - 1]; } }
        public IEnumerator GetEnumerator() { return list.ToList().GetEnumerator(); }
    }

    // Hyperlinks are the rows of the shape's Hyperlink section; the collection is 0-based, as in Visio.
    public class Hyperlinks
    {
        readonly Shape shape;
        internal Hyperlinks(Shape s) { shape = s; }
        public short Count { get { return shape.get_RowCount(244); } }
        public Hyperlink this[object Index] { get { return new Hyperlink(shape.SecOrThrow(244).Rows[Convert.ToInt32(Index)]); } }
    }

    public class Hyperlink
    {
        readonly Row row;
        internal Hyperlink(Row r) { row = r; }
        string Get(int c) { return row.Get(c).get_ResultStr(""); }
        public string Address { get { return Get(1); } }
        public string SubAddress { get { return Get(2); } }
        /// <summary>
        /// CanonicalForm is ignored, and the URL is only the address joined to the sub-address by
        /// "#", so a relative address stays relative; Visio can resolve it against the document's
        /// base.
        /// </summary>
        public string CreateURL(short CanonicalForm) { return Address + (SubAddress.Length > 0 ? "#" + SubAddress : ""); }
    }
}
