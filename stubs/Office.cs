// Stand-in for PowerPoint and its interop assembly, which can't be had here, with only the members
// that src/ calls. A deck is its slides' XML parts (ppt/slides/slideN.xml of a .pptx).
using System.Collections;
using System.IO.Compression;
using System.Xml.Linq;
using Microsoft.Office.Core;
using static Microsoft.Office.Core.MsoTriState;

namespace Microsoft.Office.Interop.PowerPoint;

public enum PpSlideLayout { ppLayoutBlank = 12 }
public enum PpSaveAsFileType { ppSaveAsDefault = 11, ppSaveAsPNG = 18 }

public class ApplicationClass
{
    public Presentations Presentations = new();
    /// <summary>
    /// Both do nothing in this stub, unlike PowerPoint, which activates the application and quits
    /// it.
    /// </summary>
    public void Activate() { }
    public void Quit() { }
}

public class Presentations
{
    public Presentation Add(MsoTriState WithWindow) => new();

    public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
    {
        var deck = new Presentation { path = ReadOnly == msoFalse && Untitled == msoFalse ? FileName : null };
        using var zip = ZipFile.OpenRead(FileName);
        foreach (var part in zip.Entries.Where(e => e.FullName.StartsWith("ppt/slides/slide") && e.FullName.EndsWith(".xml"))
            .OrderBy(e => int.Parse(e.FullName[16..^4])))
            deck.Slides.list.Add(new Slide(XElement.Load(part.Open())));
        return deck;
    }
}

public class Presentation
{
    internal string path;
    public Slides Slides = new();
    public void Close() { }
    public void Save() => SaveAs(path, PpSaveAsFileType.ppSaveAsDefault, msoFalse);

    public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
    {
        // PowerPoint renders each slide's full content into the folder, while this stub draws no
        // shapes or text.
        if (FileFormat == PpSaveAsFileType.ppSaveAsPNG)
        {
            // Rendering: a slide's own background picture, else a blank PNG.
            Directory.CreateDirectory(FileName);
            for (int i = 1; i <= Slides.Count; i++)
                File.WriteAllBytes(Path.Combine(FileName, $"Slide{i}.PNG"), (Slides[i].FollowMasterBackground == msoFalse
                    ? Slides[i].Background.Fill.picture : null)
                    ?? Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg=="));
            return;
        }
        File.Delete(FileName);
        // Only slide XML parts are written and EmbedTrueTypeFonts is ignored, so this is not the
        // complete .pptx package PowerPoint would save.
        using (var zip = ZipFile.Open(FileName, ZipArchiveMode.Create))
            for (int i = 1; i <= Slides.Count; i++)
                using (var s = zip.CreateEntry($"ppt/slides/slide{i}.xml").Open())
                    Slides[i].xml.Save(s);
        path = FileName;
    }
}

public class Slides : IEnumerable
{
    internal List<Slide> list = new();
    public int Count => list.Count;
    public Slide this[int index] => list[index - 1];
    public IEnumerator GetEnumerator() => list.GetEnumerator();

    /// <summary>
    /// Layout is ignored, so every added slide is empty whatever layout PowerPoint would apply.
    /// </summary>
    public Slide Add(int Index, PpSlideLayout Layout)
    {
        var slide = new Slide(new XElement(Slide.P + "sld", new XElement(Slide.P + "cSld", new XElement(Slide.P + "spTree"))));
        list.Insert(Index - 1, slide);
        return slide;
    }
}

public class Slide
{
    internal static XNamespace P = "http://schemas.openxmlformats.org/presentationml/2006/main";
    internal XElement xml;
    public MsoTriState FollowMasterBackground = msoTrue;
    public ShapeRange Background = new();
    internal Slide(XElement xml) => this.xml = xml;

    public IEnumerable<Shape> Shapes => xml.Descendants(P + "spTree").Elements()
        .Where(e => e.Name.LocalName is not ("nvGrpSpPr" or "grpSpPr" or "extLst"))
        .Select(e => new Shape { TextFrame = e.Element(P + "txBody") is XElement body ? new TextFrame(body) : null });
}

public class ShapeRange { public FillFormat Fill = new(); }

public class FillFormat
{
    internal byte[] picture;
    public void UserPicture(string PictureFile) => picture = File.ReadAllBytes(PictureFile);
}

public class Shape
{
    public TextFrame TextFrame;
    public MsoTriState HasTextFrame => TextFrame != null ? msoTrue : msoFalse;
}

public class TextFrame
{
    static XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
    public TextRange TextRange = new();
    public MsoTriState HasText => TextRange.Text != "" ? msoTrue : msoFalse;

    internal TextFrame(XElement body) =>
        TextRange.Text = string.Join("\r", body.Elements(A + "p").Select(p => string.Concat(p.Descendants(A + "t").Select(t => t.Value))));
}

public class TextRange { public string Text; }
