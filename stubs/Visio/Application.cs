// Stand-in for Microsoft Visio's interop library: not part of ELRITRA. The application, its events, undo
// scopes, commands and add-ons.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Visio
{
    public delegate void EApplication_SelectionChangedEventHandler(Window Window);
    public delegate void EApplication_DocumentOpenedEventHandler(Document Doc);

    public class Application
    {
        internal Window active; internal List<Shape> clipboard = new List<Shape>();
        int undoId;
        internal Dictionary<int, string> openScopes = new Dictionary<int, string>();

        public Application()
        {
            Documents = new Documents(this); Windows = new Windows(); Addons = new Addons(this);
        }

        public Documents Documents { get; private set; }
        public Windows Windows { get; private set; }
        public Addons Addons { get; private set; }
        public Window ActiveWindow { get { return active; } }
        public Window Window { get { return active; } }
        public Document ActiveDocument { get { return active == null ? null : active.doc; } }
        public Page ActivePage { get { return active == null ? null : active.page; } }
        public string Version { get { return "16.0"; } }
        public int WindowHandle32 { get { return 0; } }

        public event EApplication_SelectionChangedEventHandler SelectionChanged;
        public event EApplication_DocumentOpenedEventHandler DocumentOpened;
        internal void OnSelectionChanged(Window w) { SelectionChanged?.Invoke(w); }
        internal void OnDocumentOpened(Document d) { DocumentOpened?.Invoke(d); }

        // DoCmd only records the command number; LastDoCmd is shown by the host.
        public short LastDoCmd { get; private set; }
        public void DoCmd(short CommandID) { LastDoCmd = CommandID; }

        // Undo scopes are recorded only (the stand-in has no undo): UndoScopes holds the names of the committed
        // ones until PurgeUndo.
        public List<string> UndoScopes { get; } = new List<string>();
        public int BeginUndoScope(string bstrUndoScopeName) { openScopes[++undoId] = bstrUndoScopeName; return undoId; }
        public void EndUndoScope(int nScopeID, bool bCommit)
        {
            string name;
            if (!openScopes.TryGetValue(nScopeID, out name)) throw new ArgumentException("No open undo scope " + nScopeID);
            openScopes.Remove(nScopeID);
            if (bCommit) UndoScopes.Add(name);
        }
        public void PurgeUndo() { UndoScopes.Clear(); }

        // The ribbons registered per document, for the host to show.
        public List<KeyValuePair<Document, IRibbonExtensibility>> RibbonXs { get; } = new List<KeyValuePair<Document, IRibbonExtensibility>>();
        public void RegisterRibbonX(IRibbonExtensibility pRibbon, Document pTargetDocument, VisRibbonXModes TargetModes, string FriendlyName)
        {
            RibbonXs.Add(new KeyValuePair<Document, IRibbonExtensibility>(pTargetDocument, pRibbon));
        }
        public void UnregisterRibbonX(IRibbonExtensibility pRibbon, Document pTargetDocument)
        {
            if (!RibbonXs.Remove(new KeyValuePair<Document, IRibbonExtensibility>(pTargetDocument, pRibbon))) throw new ArgumentException("The ribbon is not registered for this document");
        }
    }

    // The add-ons installed: only the Org Chart add-on.
    public class Addons
    {
        readonly List<Addon> list;
        internal Addons(Application a) { list = new List<Addon> { new Addon(a) }; }
        public short Count { get { return (short)list.Count; } }
        public Addon this[object IndexOrName]
        {
            get
            {
                if (IndexOrName is string) return list.FirstOrDefault(x => x.Name == (string)IndexOrName) ?? throw new ArgumentException("No add-on " + IndexOrName);
                int i = Convert.ToInt32(IndexOrName);
                if (i < 1 || i > list.Count) throw new ArgumentException("Index out of range");
                return list[i - 1];
            }
        }
    }

    // The Org Chart add-on: "/cmd=shiftright" swaps each selected shape in turn with the nearest 2-D shape to its
    // right on the same row (same PinY); "/cmd=relayout" does nothing here.
    public class Addon
    {
        readonly Application app;
        internal Addon(Application a) { app = a; }
        public string Name { get { return "Orgc11"; } }
        public short Enabled { get { return -1; } }
        public void Run(string ArgString)
        {
            if (ArgString != "/cmd=shiftright") return;
            Window w = app.ActiveWindow;
            if (w == null) return;
            foreach (Shape s in w.sel.ToList())
            {
                Cell x = s.get_CellsU("PinX"), y = s.get_CellsU("PinY");
                Shape right = w.page.shapes.list.Where(o => o != s && o.oneD == 0 && o.get_CellsU("PinY").ResultIU == y.ResultIU && o.get_CellsU("PinX").ResultIU > x.ResultIU)
                    .OrderBy(o => o.get_CellsU("PinX").ResultIU).FirstOrDefault();
                if (right == null) continue;
                string f = x.Formula;
                x.Formula = right.get_CellsU("PinX").Formula;
                right.get_CellsU("PinX").Formula = f;
            }
        }
    }
}
