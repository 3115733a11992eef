// Stand-in for Microsoft Visio's interop library: not part of ELRITRA. Files: an Open Packaging (zip) package
// holding the stand-in's own plain XML of the document, and one image part per imported image.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Visio
{
    internal static class VisioPackage
    {
        const string Rel = "urn:visio-stand-in:document";
        static readonly Uri DocUri = new Uri("/visio/document.xml", UriKind.Relative);

        static string ImageType(string name)
        {
            string e = System.IO.Path.GetExtension(name).ToLowerInvariant().TrimStart('.');
            return e == "jpg" ? "image/jpeg" : e == "tif" ? "image/tiff" : e == "svg" ? "image/svg+xml" : e == "emf" || e == "wmf" ? "image/x-" + e : "image/" + (e.Length > 0 ? e : "png");
        }

        internal static void Write(Document d, string file)
        {
            using (Package pkg = Package.Open(file, FileMode.Create))
            {
                int n = 0;
                Func<Shape, string> image = s =>
                {
                    Uri u = PackUriHelper.CreatePartUri(new Uri("/visio/media/" + (++n) + "/" + s.imageName, UriKind.Relative));
                    using (Stream st = pkg.CreatePart(u, ImageType(s.imageName)).GetStream()) st.Write(s.image, 0, s.image.Length);
                    return u.ToString();
                };
                var x = new XElement("Document", new XAttribute("title", d.Title), new XAttribute("creator", d.Creator),
                    new XAttribute("description", d.Description), new XAttribute("nextPageId", d.nextPageId), SheetX(d.sheet, "Sheet", image),
                    d.masters.list.Select(m => new XElement("Master", new XAttribute("id", m.id), new XAttribute("name", m.name), new XAttribute("nameU", m.nameU),
                        new XAttribute("baseID", m.BaseID), new XAttribute("uniqueID", m.UniqueID), new XAttribute("prompt", m.Prompt),
                        new XAttribute("keywords", m.Keywords), new XAttribute("copyright", m.Copyright), new XAttribute("iconSize", m.IconSize), PageX(m.page, image))),
                    d.pages.list.Select(p => PageX(p, image)));
                PackagePart part = pkg.CreatePart(DocUri, "application/xml");
                using (Stream st = part.GetStream()) x.Save(st);
                pkg.CreateRelationship(DocUri, TargetMode.Internal, Rel);
            }
        }

        static XElement PageX(Page p, Func<Shape, string> image)
        {
            return new XElement("Page", new XAttribute("id", p.id), new XAttribute("name", p.name), new XAttribute("nameU", p.nameU),
                new XAttribute("background", p.background), new XAttribute("nextId", p.nextId),
                SheetX(p.sheet, "Sheet", image), p.shapes.list.Select(s => SheetX(s, "Shape", image)),
                p.comments.list.Select(c => new XElement("Comment", new XAttribute("text", c.Text), new XAttribute("author", c.AuthorName),
                    new XAttribute("initials", c.AuthorInitials), new XAttribute("created", c.CreateDate.ToString("o")), new XAttribute("edited", c.EditDate.ToString("o")),
                    new XAttribute("shape", c.AssociatedObject is Shape ? ((Shape)c.AssociatedObject).id : -1))));
        }

        static XElement SheetX(Shape s, string tag, Func<Shape, string> image)
        {
            return new XElement(tag, new XAttribute("id", s.id), new XAttribute("type", s.type), new XAttribute("name", s.name), new XAttribute("nameU", s.nameU),
                new XAttribute("oneD", s.oneD), new XAttribute("text", s.text),
                s.master == null ? null : new XAttribute("master", s.master.id),
                s.image == null ? null : new XAttribute("image", image(s)),
                s.secs.Values.Select(x => new XElement("Section", new XAttribute("i", x.Index),
                    x.Rows.Select((r, i) => new XElement("Row", new XAttribute("i", i), new XAttribute("nameU", r.NameU), new XAttribute("name", r.Name), new XAttribute("tag", r.Tag),
                        new XAttribute("cells", r.Cells.Length),
                        r.Cells.Where(c => c != null).Select(c => new XElement("Cell", new XAttribute("c", c.C), new XAttribute("f", c.F)))))
                        .Where(r => x.Index != 1 || r.HasElements))),
                s.shapes.list.Select(c => SheetX(c, "Shape", image)),
                s.connects.Select(c => new XElement("Connect", new XAttribute("fsec", c.FromCell.Section), new XAttribute("frow", c.FromCell.Row), new XAttribute("from", c.FromCell.C), new XAttribute("to", c.ToSheet.id),
                    new XAttribute("sec", c.ToCell.Section), new XAttribute("row", c.ToCell.Row), new XAttribute("col", c.ToCell.C))));
        }

        static string A(XElement x, string n) { return (string)x.Attribute(n) ?? ""; }
        static short S(XElement x, string n) { return short.Parse(A(x, n)); }

        internal static Document Read(Application app, string file)
        {
            using (Stream fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (Package pkg = Package.Open(fs, FileMode.Open, FileAccess.Read))
            {
                XElement x;
                using (Stream st = pkg.GetPart(DocUri).GetStream()) x = XElement.Load(st);
                // The reopened document always has the drawing type and an empty template, because
                // Write stores neither; Visio keeps a document's type, so a saved stencil comes
                // back as a stencil there but as a drawing here.
                Document d = new Document(app, VisDocumentTypes.visTypeDrawing, "")
                {
                    Title = A(x, "title"), Creator = A(x, "creator"), Description = A(x, "description"), nextPageId = int.Parse(A(x, "nextPageId"))
                };
                Func<string, byte[]> image = u =>
                {
                    using (Stream st = pkg.GetPart(new Uri(u, UriKind.Relative)).GetStream()) using (var ms = new MemoryStream()) { st.CopyTo(ms); return ms.ToArray(); }
                };
                var links = new List<Action>();
                LoadSheet(d.sheet, x.Element("Sheet"), image, links);
                foreach (XElement m in x.Elements("Master"))
                {
                    Master ms = d.masters.New(A(m, "name"), int.Parse(A(m, "id")));
                    ms.nameU = A(m, "nameU"); ms.BaseID = A(m, "baseID"); ms.UniqueID = A(m, "uniqueID"); ms.Prompt = A(m, "prompt");
                    ms.Keywords = A(m, "keywords"); ms.Copyright = A(m, "copyright"); ms.IconSize = S(m, "iconSize");
                    LoadPage(ms.page, m.Element("Page"), image, links);
                }
                foreach (XElement p in x.Elements("Page"))
                {
                    Page pg = new Page(d, int.Parse(A(p, "id")), A(p, "name"));
                    d.pages.list.Add(pg);
                    LoadPage(pg, p, image, links);
                }
                foreach (Action a in links) a();
                return d;
            }
        }

        static void LoadPage(Page p, XElement x, Func<string, byte[]> image, List<Action> links)
        {
            p.nameU = A(x, "nameU"); p.background = S(x, "background"); p.nextId = int.Parse(A(x, "nextId"));
            LoadSheet(p.sheet, x.Element("Sheet"), image, links);
            foreach (XElement s in x.Elements("Shape")) p.shapes.list.Add(LoadShape(p, null, s, image, links));
            foreach (XElement c in x.Elements("Comment"))
            {
                int id = int.Parse(A(c, "shape"));
                p.comments.list.Add(new Comment
                {
                    Text = A(c, "text"), AuthorName = A(c, "author"), AuthorInitials = A(c, "initials"),
                    CreateDate = DateTime.Parse(A(c, "created"), null, System.Globalization.DateTimeStyles.RoundtripKind),
                    EditDate = DateTime.Parse(A(c, "edited"), null, System.Globalization.DateTimeStyles.RoundtripKind),
                    AssociatedObject = id < 0 ? (object)p : p.shapes.get_ItemFromID(id)
                });
            }
        }

        static Shape LoadShape(Page p, Shape parent, XElement x, Func<string, byte[]> image, List<Action> links)
        {
            Shape s = new Shape(p.doc, p, S(x, "type"), int.Parse(A(x, "id"))) { parent = parent };
            LoadSheet(s, x, image, links);
            foreach (XElement c in x.Elements("Shape")) s.shapes.list.Add(LoadShape(p, s, c, image, links));
            return s;
        }

        static void LoadSheet(Shape s, XElement x, Func<string, byte[]> image, List<Action> links)
        {
            s.name = A(x, "name"); s.nameU = A(x, "nameU"); s.oneD = S(x, "oneD"); s.text = A(x, "text");
            if (x.Attribute("image") != null) { s.image = image(A(x, "image")); s.imageName = System.IO.Path.GetFileName(Uri.UnescapeDataString(A(x, "image"))); }
            if (x.Attribute("master") != null) { int m = int.Parse(A(x, "master")); links.Add(() => s.master = s.doc.masters.ItemFromID(m)); }
            foreach (XElement se in x.Elements("Section"))
            {
                short i = S(se, "i");
                Section sec = i == 1 ? s.secs[1] : s.NewSection(i);
                foreach (XElement r in se.Elements("Row"))
                {
                    Row row = i == 1 ? sec.Rows[S(r, "i")] : new Row(sec, S(r, "cells")) { NameU = A(r, "nameU"), Name = A(r, "name"), Tag = S(r, "tag"), USet = A(r, "nameU") != A(r, "name"), NSet = A(r, "nameU") != A(r, "name") };
                    if (i != 1) sec.Rows.Add(row);
                    foreach (XElement c in r.Elements("Cell")) row.Get(S(c, "c")).F = A(c, "f");
                }
            }
            foreach (XElement c in x.Elements("Connect"))
            {
                short fsec = S(c, "fsec"), frow = S(c, "frow"), from = S(c, "from"), sec = S(c, "sec"), row = S(c, "row"), col = S(c, "col"); int to = int.Parse(A(c, "to"));
                links.Add(() => s.connects.Add(new Connect(s.Src(fsec, frow, from), s.page.shapes.get_ItemFromID(to).Src(sec, row, col))));
            }
        }
    }
}
