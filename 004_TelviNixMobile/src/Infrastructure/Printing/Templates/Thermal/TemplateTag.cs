/*
 * Represents one parsed print-template tag: its position, width, justification, font, code page,
 * printer, margins and logo data. A tag can carry fallback tags that stand in for it. Clone copies
 * a tag together with its whole fallback tree, so a copy can be changed without affecting its
 * source.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public class TemplateTag : TemplateTagBase
{
    public TemplateTag() : base()
    {
        FallbackTags = new List<TemplateTag>();
    }

    public TemplateTag(TemplateTagTypes tagType, int startPosition, int size) : 
        this(tagType, startPosition, size, "", TemplateTagJustification.Left) { }

    public TemplateTag(TemplateTagTypes tagType, int startPosition, int size, string text) : 
        this(tagType, startPosition, size, text, TemplateTagJustification.Left) { }

    public TemplateTag(TemplateTagTypes tagType, int startPosition, int size, string text, TemplateTagJustification justification) : base()
    {
        TagType = tagType;
        StartPosition = startPosition;
        Size = size;
        TextToPrint = text;
        Justify = justification;
        FallbackTags = new List<TemplateTag>();
    }

    public int StartPosition { get; set; }

    public int Size { get; set; }

    public TemplateTagJustification Justify { get; set; }

    public List<TemplateTag> FallbackTags { get; set; }

    public byte[] Logo { get; set; }

    public TemplateTag Clone()
    {
        // MemberwiseClone keeps the runtime type, so subclasses clone as themselves; reference
        // members such as Logo stay shared with the source.
        var clone = (TemplateTag)this.MemberwiseClone();
        // The fallback list is rebuilt from recursive clones, so adding to or editing the clone's
        // fallbacks leaves the source untouched.
        clone.FallbackTags = FallbackTags.Select(t => t.Clone()).ToList();
        return clone;
    }

    public string FontCode { get; set; }

    public string CodePage { get; set; }

    public PrinterLanguage? PrinterType { get; set; }

    public int TopMargin { get; set; }

    public int BottomMargin { get; set; }

    /// <summary>
    /// Builds a new list on each read: this tag first, then its direct fallbacks in order;
    /// fallbacks of fallbacks are not included.
    /// </summary>
    public List<TemplateTag> TagsIncludingFallbacks => new List<TemplateTag> { this }.Concat(FallbackTags).ToList();
}

public static class ListOfTemplateTagExtensions
{
    public static List<TemplateTag> Clone(this List<TemplateTag> sourceTags)
    {
        return sourceTags.Select(tt => tt.Clone()).ToList();
    }
}
