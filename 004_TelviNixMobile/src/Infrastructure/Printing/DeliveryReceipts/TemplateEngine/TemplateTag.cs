/*
 * Holds one parsed template tag: where it prints, how wide it is, its text and justification, its
 * font, code page, printer type and image data, plus an ordered list of fallback tags. Clone
 * copies a tag together with its fallback tree, and TagsIncludingFallbacks lists the tag ahead of
 * its direct fallbacks.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    using System.Collections.Generic;
    using System.Linq;

    public class TemplateTag : TemplateTagBase
    {
        public TemplateTag()
        {
            // A new tag starts with an empty fallback list, so Clone and TagsIncludingFallbacks
            // can enumerate it.
            this.FallbackTags = new List<TemplateTag>();
        }

        public TemplateTag(TemplateTagTypes tagType, int startPosition, int size) : this(tagType, startPosition, size, "")
        {
        }

        public TemplateTag(TemplateTagTypes tagType, int startPosition, int size, string text) : this(tagType, startPosition, size, text, TemplateTagJustification.Left)
        {
        }

        public TemplateTag(TemplateTagTypes tagType, int startPosition, int size, string text, TemplateTagJustification justification)
        {
            this.TagType = tagType;
            this.StartPosition = startPosition;
            this.Size = size;
            this.TextToPrint = text;
            this.Justify = justification;
            this.FallbackTags = new List<TemplateTag>();
        }

        public int StartPosition { get; set; }

        public int Size { get; set; }

        public TemplateTagJustification Justify { get; set; }

        public List<TemplateTag> FallbackTags { get; set; } 

        public byte[] Logo { get; set; }

        public byte[] SignatureImage { get; set; }

        public bool WriteSignerNameToImage { get; set; }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the Logo and SignatureImage arrays stay
        /// shared with the original; only the fallback list is rebuilt, with each fallback cloned
        /// in turn down the whole tree.
        /// </summary>
        public TemplateTag Clone()
        {
            var clonedTag = (TemplateTag)MemberwiseClone();

            clonedTag.FallbackTags = this.FallbackTags.Select(t => t.Clone()).ToList();

            return clonedTag;
        }

        public string FontCode { get; set; }

        public string CodePage { get; set; }

        public PrinterLanguage? PrinterType {get; set; }

        /// <summary>
        /// Builds a new list on every access, this tag first and then its direct fallbacks; the
        /// fallbacks' own fallbacks are not included.
        /// </summary>
        public List<TemplateTag> TagsIncludingFallbacks => new List<TemplateTag>() { this }.Concat(this.FallbackTags).ToList();
    }
}
