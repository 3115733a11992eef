// Stand-in for Microsoft Visio's interop library: not part of ELRITRA. Cells, rows and sections of a ShapeSheet:
// a formula is kept as text; a result is that text read as a number (units converted) or as a string.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Visio
{
    // Bracket forms such as CellsSRC[s, r, c] are properties returning one of these.
    public class Indexed<K, V>
    {
        readonly Func<K, V> get; readonly Action<K, V> set;
        internal Indexed(Func<K, V> get, Action<K, V> set = null) { this.get = get; this.set = set; }
        public V this[K k] { get { return get(k); } set { set(k, value); } }
    }

    public class Indexed<K1, K2, V>
    {
        readonly Func<K1, K2, V> get;
        internal Indexed(Func<K1, K2, V> get) { this.get = get; }
        public V this[K1 a, K2 b] { get { return get(a, b); } }
    }

    public class Indexed<K1, K2, K3, V>
    {
        readonly Func<K1, K2, K3, V> get;
        internal Indexed(Func<K1, K2, K3, V> get) { this.get = get; }
        public V this[K1 a, K2 b, K3 c] { get { return get(a, b, c); } }
    }

    internal class Section
    {
        internal Shape Shape; internal short Index; internal List<Row> Rows = new List<Row>();
        internal Section(Shape s, short i) { Shape = s; Index = i; }
    }

    public class Row
    {
        internal Section Sec; internal string NameU = "", Name = ""; internal Cell[] Cells; internal short Tag; internal bool USet, NSet;
        internal Row(Section s, int columns) { Sec = s; Cells = new Cell[columns]; }
        internal short Index { get { return (short)Sec.Rows.IndexOf(this); } }
        internal Cell Get(int c)
        {
            if (c < 0 || c >= Cells.Length) throw new ArgumentException("No such cell");
            return Cells[c] ?? (Cells[c] = new Cell(this, (short)c));
        }
    }

    public class Cell
    {
        internal Row R; internal short C; internal string F;
        internal Cell(Row r, short c) { R = r; C = c; F = Names.Default(r.Sec.Index, (short)r.Index, c); }

        internal Shape Shape { get { return R.Sec.Shape; } }
        internal short Section { get { return R.Sec.Index; } }
        public short Row { get { return R.Index; } }
        public string Name { get { return Names.CellName(this); } }
        public string LocalName { get { return Names.CellName(this, true); } }
        // A row's local and universal names follow each other until each has been set on its own.
        public string RowNameU
        {
            get { return R.NameU; }
            set { if (!R.NSet) R.Name = value; R.NameU = value; R.USet = true; Shape.Changed(); }
        }
        public string RowName
        {
            get { return R.Name; }
            set { if (!R.USet) R.NameU = value; R.Name = value; R.NSet = true; Shape.Changed(); }
        }

        public string Formula
        {
            get { return F; }
            set
            {
                string f = value.StartsWith("=") ? value.Substring(1) : value;
                if (value.StartsWith("=") && f.Trim().Length == 0) throw new ArgumentException("#NAME? Invalid formula");
                F = f.Trim(); Shape.Changed();
            }
        }
        public string FormulaU { get { return Formula; } set { Formula = value; } }
        public string FormulaForce { set { Formula = value; } }
        public string FormulaForceU { set { Formula = value; } }

        /// <summary>
        /// A formula this stub cannot evaluate, such as any function call, reads as 0 here, whereas
        /// Visio evaluates its ShapeSheet functions.
        /// </summary>
        public double ResultIU { get { return Units.Eval(F, Shape, 0) ?? 0; } set { Formula = Units.Num(value); } }
        internal double get_Result(object units) { return ResultIU / Units.Factor(Units.Name(units)); }
        public void set_Result(object units, double v)
        {
            string u = Units.Name(units);
            Formula = Units.Num(v) + (u.Length > 0 ? " " + u : "");
        }
        public Indexed<object, double> Result { get { return new Indexed<object, double>(get_Result, set_Result); } }
        public double this[object units] { get { return get_Result(units); } set { set_Result(units, value); } }
        public string get_ResultStr(object units)
        {
            string u = Units.Name(units);
            if (u.Length == 0 || Units.Eval(F, Shape, 0) == null) return Units.Text(F, Shape);
            return Units.Num(get_Result(units)) + " " + u;
        }
        public Indexed<object, string> ResultStr { get { return new Indexed<object, string>(get_ResultStr); } }
        public int get_ResultInt(object units, short fRound) { double d = get_Result(units); return (int)(fRound != 0 ? Math.Round(d) : Math.Truncate(d)); }

        // Glues this cell (BeginX/EndX of a 1-D shape) to another shape.
        public void GlueTo(Cell CellObject)
        {
            // In this stub gluing only records the connection and leaves the cell's formula as it
            // was, unlike Visio, which moves the glued end onto the target.
            Shape from = Shape;
            from.connects.RemoveAll(c => c.FromCell == this);
            from.connects.Add(new Connect(this, CellObject));
            Shape.Changed();
        }
    }

    // Reads a formula as a number with units (internal units: inches, radians) or as a string; units are named
    // by a string (or visNoCast: none).
    internal static class Units
    {
        static readonly Dictionary<string, double> factors = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
        {
            { "", 1 }, { "in", 1 }, { "in.", 1 }, { "inch", 1 }, { "\"", 1 }, { "ft", 12 }, { "'", 12 }, { "yd", 36 }, { "mi", 63360 },
            { "mm", 1 / 25.4 }, { "cm", 1 / 2.54 }, { "m", 100 / 2.54 }, { "km", 100000 / 2.54 }, { "pt", 1 / 72.0 }, { "p", 1 / 6.0 },
            { "deg", Math.PI / 180 }, { "rad", 1 }, { "%", 0.01 }
        };
        static readonly Regex num = new Regex(@"^\s*([+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?)\s*([a-zA-Z%""'.]*)\s*$");

        internal static string Name(object units)
        {
            // Any units given as a number, not only visNoCast, mean no conversion in this stub,
            // unlike Visio, which converts to the unit that a numeric unit code names.
            return units as string ?? "";
        }

        internal static double Factor(string unit)
        {
            double f;
            if (!factors.TryGetValue(unit.Trim(), out f)) throw new ArgumentException("Unknown units: " + unit);
            return f;
        }

        // Evaluates a formula: numbers with units, cell references (Width, ThePage!PageWidth), + - * / and
        // parentheses; null when it is anything else (a string, a function).
        internal static double? Eval(string f, Shape s, int depth)
        {
            if (f == "TRUE" || f == "FALSE") return f == "TRUE" ? 1 : 0;
            int i = 0;
            try { double v = Expr(f, ref i, s, depth); return Skip(f, ref i) == f.Length ? v : (double?)null; }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is NullReferenceException) { return null; }
        }

        static readonly Regex number = new Regex(@"\G\s*((\d+\.?\d*|\.\d+)([eE][+-]?\d+)?)"), unit = new Regex(@"\G\s*([a-zA-Z%]+\.?)"),
            reference = new Regex(@"\G\s*(ThePage!)?([A-Za-z_][\w.]*)");

        static int Skip(string f, ref int i) { while (i < f.Length && f[i] == ' ') i++; return i; }
        static bool Next(string f, ref int i, char c) { if (Skip(f, ref i) < f.Length && f[i] == c) { i++; return true; } return false; }

        static double Expr(string f, ref int i, Shape s, int d)
        {
            double v = Term(f, ref i, s, d);
            while (true)
                if (Next(f, ref i, '+')) v += Term(f, ref i, s, d);
                else if (Next(f, ref i, '-')) v -= Term(f, ref i, s, d);
                else return v;
        }

        static double Term(string f, ref int i, Shape s, int d)
        {
            double v = Factor(f, ref i, s, d);
            while (true)
                if (Next(f, ref i, '*')) v *= Factor(f, ref i, s, d);
                else if (Next(f, ref i, '/')) v /= Factor(f, ref i, s, d);
                else return v;
        }

        static double Factor(string f, ref int i, Shape s, int d)
        {
            if (Next(f, ref i, '-')) return -Factor(f, ref i, s, d);
            if (Next(f, ref i, '(')) { double v = Expr(f, ref i, s, d); if (!Next(f, ref i, ')')) throw new FormatException(); return v; }
            Match m = number.Match(f, i);
            if (m.Success)
            {
                i += m.Length;
                double v = double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                Match u = unit.Match(f, i);
                if (u.Success && factors.ContainsKey(u.Groups[1].Value)) { i += u.Length; v *= factors[u.Groups[1].Value]; }
                return v;
            }
            m = reference.Match(f, i);
            if (!m.Success || d > 20 || (i + m.Length < f.Length && f[i + m.Length] == '(')) throw new FormatException();
            i += m.Length;
            Shape t = m.Groups[1].Value.Length > 0 ? s.page.sheet : s;
            double? r = Eval(Names.Find(t, m.Groups[2].Value).F, t, d + 1);
            if (r == null) throw new FormatException();
            return r.Value;
        }

        internal static string Text(string f, Shape s)
        {
            if (f.Length >= 2 && f.StartsWith("\"") && f.EndsWith("\"")) return f.Substring(1, f.Length - 2).Replace("\"\"", "\"");
            Match m = num.Match(f);
            if (m.Success) return m.Groups[4].Value.Length > 0 ? m.Groups[1].Value + " " + m.Groups[4].Value : m.Groups[1].Value;
            double? v = Eval(f, s, 0);
            return v == null || f == "TRUE" || f == "FALSE" ? f : Num(v.Value);
        }

        internal static string Num(double v) { return v.ToString("0.############", CultureInfo.InvariantCulture); }

        internal static string Quote(string s) { return "\"" + s.Replace("\"", "\"\"") + "\""; }
    }
}
