// Stand-in for Microsoft Visio's interop library: not part of ELRITRA. Cell names and where each lives
// (section, row, column); the same storage serves CellsU["Prop.Cost.Label"] and CellsSRC[243, row, 2].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Visio
{
    internal static class Names
    {
        static string[] A(string s) { return s.Split(',').Select(x => x == "-" ? null : x).ToArray(); }

        // Object section (1) rows: index = row number, entry = column names.
        internal static readonly string[][] ObjRows = {
            A(""),
            A("PinX,PinY,Width,Height,LocPinX,LocPinY,Angle,FlipX,FlipY,ResizeMode"),
            A("LineWeight,LineColor,LinePattern,Rounding,EndArrowSize,BeginArrow,EndArrow,LineCap,BeginArrowSize,LineColorTrans"),
            A("FillForegnd,FillBkgnd,FillPattern,ShdwForegnd,ShdwBkgnd,ShdwPattern,FillForegndTrans,FillBkgndTrans,ShdwForegndTrans,ShdwBkgndTrans,ShapeShdwType,ShapeShdwOffsetX,ShapeShdwOffsetY,ShapeShdwObliqueAngle,ShapeShdwScaleFactor,ShapeShdwBlur,ShapeShdwShow"),
            A("BeginX,BeginY,EndX,EndY"),
            A("TheData,TheText,EventDblClick,EventXFMod,EventDrop"),
            A("LayerMember"),
            A("PageWidth,PageHeight,ShdwOffsetX,ShdwOffsetY,PageScale,DrawingScale,DrawingSizeType,DrawingScaleType,InhibitSnap,PageLockReplace,PageLockDuplicate,UIVisibility,ShdwType,ShdwObliqueAngle,ShdwScaleFactor,DrawingResizeType,PageShapeSplit"),
            A("PageLeftMargin,PageRightMargin,PageTopMargin,PageBottomMargin,ScaleX,ScaleY,PagesX,PagesY,CenterX,CenterY,OnPage,PrintGrid,PrintPageOrientation,PaperKind,PaperSource"),
            A("ImgOffsetX,ImgOffsetY,ImgWidth,ImgHeight,ClippingPath"),
            A("PlaceStyle,PlaceDepth,PlowCode,ResizePage,DynamicsOff,EnableGrid,CtrlAsInput,LineAdjustFrom,PlaceFlip,AvoidPageBreaks,BlockSizeX,BlockSizeY,AvenueSizeX,AvenueSizeY,RouteStyle,PageLineJumpDirX,PageLineJumpDirY,LineAdjustTo,LineRouteExt,LineToNodeX,LineToNodeY,LineToLineX,LineToLineY,LineJumpFactorX,LineJumpFactorY,LineJumpCode,LineJumpStyle"),
            A("LeftMargin,RightMargin,TopMargin,BottomMargin,VerticalAlign,TextBkgnd,DefaultTabStop,-,-,-,TextDirection,TextBkgndTrans"),
            A("TxtPinX,TxtPinY,TxtWidth,TxtHeight,TxtLocPinX,TxtLocPinY,TxtAngle,-,-,-"),
            A("XRulerDensity,YRulerDensity,XRulerOrigin,YRulerOrigin,XGridDensity,YGridDensity,XGridSpacing,YGridSpacing,XGridOrigin,YGridOrigin"),
            A("AlignLeft,AlignCenter,AlignRight,AlignTop,AlignMiddle,AlignBottom"),
            A("LockWidth,LockHeight,LockMoveX,LockMoveY,LockAspect,LockDelete,LockBegin,LockEnd,LockRotate,LockCrop,LockVtxEdit,LockTextEdit,LockFormat,LockGroup,LockCalcWH,LockSelect,LockCustProp,LockFromGroupFormat,LockThemeColors,LockThemeEffects,LockThemeConnectors,LockThemeFonts,LockThemeIndex,LockReplace,LockVariation"),
            A("PreviewQuality,PreviewScope,AddMarkup,DocLangID,OutputFormat,LockPreview,ViewMarkup,DocLockReplace,NoCoauth,DocLockDuplicatePage"),
            A("NoObjHandles,NonPrinting,NoCtlHandles,NoAlignBox,UpdateAlignBox,HideText,-,-,DynFeedback,GlueType,WalkPreference,BegTrigger,EndTrigger,ObjType,-,-,Comment,IsDropSource,NoLiveDynamics,LocalizeMerge,NoProofing,-,-,-,-,Calendar,LangID,ShapeKeywords,DropOnPageScale"),
            A("GlowColor,GlowColorTrans,GlowSize,SoftEdgesSize"),
            A(""), A(""),
            A("Gamma,Contrast,Brightness,Sharpen,Blur,Denoise,Transparency"),
            A(""),
            A("ShapePermeableX,ShapePermeableY,ShapePermeablePlace,Relationships,-,-,-,-,ShapeFixedCode,ShapePlowCode,ShapeRouteStyle,ShapePlaceStyle,ConFixedCode,ConLineJumpCode,ConLineJumpStyle,-,ConLineJumpDirX,ConLineJumpDirY,ShapePlaceFlip,ConLineRouteExt,ShapeSplit,ShapeSplittable,-,DisplayLevel")
        };

        static readonly string[] chars = Enumerable.Range(0, 58).Select(i => i <= 17
            ? A("Font,Color,Style,Case,Pos,FontScale,-,Size,DblUnderline,Overline,Strikethru,-,-,DoubleStrikethrough,-,-,Letterspace,ColorTrans")[i]
            : i >= 51 ? A("AsianFont,ComplexScriptFont,-,ComplexScriptSize,-,-,LangID")[i - 51] : null).ToArray();

        // Other sections: column names per row.
        internal static readonly Dictionary<short, string[]> Cols = new Dictionary<short, string[]>
        {
            { 3, chars },
            { 4, A("IndFirst,IndLeft,IndRight,SpLine,SpBefore,SpAfter,HorzAlign,Bullet,BulletStr,BulletFont,-,BulletFontSize,TextPosAfterBullet,Flags") },
            { 6, A("X,Y,A,B,C,D") },
            { 7, A("X,Y,DirX,DirY,Type,AutoGen") },
            { 8, A("Value,-,Format,Type,UICat,UICod,UIFmt,Calendar,-,-,ObjectKind") },
            { 9, A("X,Y,XDyn,YDyn,XCon,YCon,CanGlue,-,Prompt") },
            { 240, A("Menu,-,-,Action,Checked,Disabled,ReadOnly,Invisible,BeginGroup,FlyoutChild,-,-,-,-,TagName,ButtonFace,SortKey") },
            { 241, A("Name,-,Color,Status,Visible,Print,Active,Lock,Snap,Glue,NameUniv,ColorTrans") },
            { 242, A("Value,Prompt") },
            { 243, A("Value,Prompt,Label,Format,SortKey,Type,Invisible,Verify,DataLinked,LangID,-,-,-,-,-,Calendar") },
            { 244, A("Description,Address,SubAddress,ExtraInfo,Frame,NewWindow,-,Default,Invisible,-,-,-,-,-,-,SortKey") },
            { 245, A("Name,Initials,Color,ReviewerID,CurrentIndex") },
            { 246, A("X,Y,ReviewerID,MarkerIndex,Date,Comment,LangID") },
            { 247, A("X,Y,TagName,XJustify,YJustify,DisplayMode,ButtonFace,Disabled,-,-,-,-,-,-,-,Description") }
        };
        static readonly string[] geo0 = A("NoFill,NoLine,NoShow,NoSnap,NoRelayout,NoQuickDrag"), geoV = A("X,Y,A,B,C,D");

        // Name prefixes of sections with rows named by the user, and of sections with numbered rows.
        static readonly Dictionary<string, short> named = new Dictionary<string, short>
            { { "Prop", 243 }, { "User", 242 }, { "Actions", 240 }, { "Hyperlink", 244 }, { "Controls", 9 }, { "SmartTags", 247 }, { "Connections", 7 } };
        static readonly Dictionary<string, short> numbered = new Dictionary<string, short>
            { { "Scratch", 6 }, { "Connections", 7 }, { "Char", 3 }, { "Para", 4 }, { "Fields", 8 } };

        static readonly Dictionary<string, string> defaults = new Dictionary<string, string>
        {
            { "Width", "1 in" }, { "Height", "1 in" }, { "PageWidth", "8.5 in" }, { "PageHeight", "11 in" }, { "PageScale", "1 in" },
            { "DrawingScale", "1 in" }, { "LangID", "1033" }, { "DocLangID", "1033" }, { "LineWeight", "0.01 in" }, { "LayerMember", "\"\"" }
        };

        internal static int Columns(short sec, short row)
        {
            if (sec == 1) return row >= 0 && row < ObjRows.Length ? ObjRows[row].Length : 0;
            if (sec >= 10 && sec < 240) return row == 0 ? geo0.Length : geoV.Length;
            string[] c;
            return Cols.TryGetValue(sec, out c) ? c.Length : 0;
        }

        static string ColName(short sec, short row, short col)
        {
            string[] c = sec == 1 ? ObjRows[row] : sec >= 10 && sec < 240 ? (row == 0 ? geo0 : geoV) : Cols[sec];
            return col < c.Length ? c[col] : null;
        }

        internal static string Default(short sec, short row, short col)
        {
            string n = ColName(sec, row, col), d;
            if (sec == 1) return n != null && defaults.TryGetValue(n, out d) ? d : "0";
            if (sec == 3 && n == "Size") return "12 pt";
            // LangID defaults to 1033 whatever the system language is, unlike Visio, which takes
            // it from the language settings.
            if ((sec == 243 || sec == 3) && n == "LangID") return "1033";
            return sec == 3 || sec == 4 || sec >= 10 && sec < 240 ? "0" : "";
        }

        // The cell's universal name, or with local set its local name (named rows use RowName then).
        internal static string CellName(Cell c, bool local = false)
        {
            string rowName = local ? c.R.Name : c.R.NameU;
            short sec = c.Section, row = c.Row;
            string n = ColName(sec, row, c.C);
            if (n == null) return "";
            if (sec == 1) return n;
            if (sec >= 10 && sec < 240) return "Geometry" + (sec - 9) + "." + n + (row > 0 ? row.ToString() : "");
            foreach (var p in named)
                if (p.Value == sec && rowName.Length > 0) return p.Key + "." + rowName + (c.C == 0 ? "" : "." + n);
            foreach (var p in numbered)
                if (p.Value == sec) return p.Key + "." + n + (sec == 3 || sec == 4 || sec == 8 ? (row > 0 ? "[" + (row + 1) + "]" : "") : (row + 1).ToString());
            return "";
        }

        static readonly Regex indexedName = new Regex(@"^([A-Za-z]+?)(\d+)$"), bracketName = new Regex(@"^([A-Za-z]+)\[(\d+)\]$");

        // Finds the cell a name refers to; throws when the section, row or column does not exist.
        internal static Cell Find(Shape s, string name)
        {
            // Names are matched case-sensitively here, by Array.IndexOf, dictionary keys and plain
            // string equality, unlike Visio, where cell names are not case-sensitive.
            for (short r = 0; r < ObjRows.Length; r++)
            {
                int c = Array.IndexOf(ObjRows[r], name);
                if (c >= 0) return s.Src(1, r, (short)c);
            }
            string[] p = name.Split('.');
            short sec;
            Match m;
            if (p.Length >= 2 && p[0].StartsWith("Geometry") && short.TryParse(p[0].Substring(8), out sec) && p.Length == 2)
            {
                sec += 9;
                int c = Array.IndexOf(geo0, p[1]);
                if (c >= 0) return s.Src(sec, 0, (short)c);
                m = indexedName.Match(p[1]);
                if (m.Success && (c = Array.IndexOf(geoV, m.Groups[1].Value)) >= 0) return s.Src(sec, short.Parse(m.Groups[2].Value), (short)c);
            }
            if (p.Length == 2 && numbered.TryGetValue(p[0], out sec))
            {
                m = bracketName.Match(p[1]);
                string n = m.Success ? m.Groups[1].Value : p[1];
                short row = m.Success ? (short)(short.Parse(m.Groups[2].Value) - 1) : (short)0;
                if (sec != 3 && sec != 4 && sec != 8 && (m = indexedName.Match(p[1])).Success) { n = m.Groups[1].Value; row = (short)(short.Parse(m.Groups[2].Value) - 1); }
                int c = Array.IndexOf(Cols[sec], n);
                if (c >= 0) return s.Src(sec, row, (short)c);
            }
            if ((p.Length == 2 || p.Length == 3) && named.TryGetValue(p[0], out sec))
            {
                Section se = s.Sec(sec);
                // Both the universal and the local row name are tried, in that order, for any
                // caller; in Visio, CellsU resolves only universal names and Cells only local
                // ones.
                Row row = se == null ? null : se.Rows.FirstOrDefault(x => x.NameU == p[1]) ?? se.Rows.FirstOrDefault(x => x.Name == p[1]);
                int c = p.Length == 2 ? 0 : Array.IndexOf(Cols[sec], p[2]);
                if (row != null && c >= 0) return row.Get(c);
            }
            // An unknown name raises ArgumentException in this stub, whereas Visio raises a
            // COMException.
            throw new ArgumentException("No cell named " + name);
        }
    }
}
