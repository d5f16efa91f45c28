namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A tracking number (barcode or RFID) with the way it was entered. Two tags are equal when
    /// their values are.
    /// </summary>
    public class Tag
    {
        public string Value { get; set; }
        public EntryMethod EntryMethod { get; set; }
        public TagType TagType { get; set; }

        /// <summary>
        /// Null gives null.
        /// </summary>
        public static Tag Clone(Tag tag)
        {
            return tag == null ? null : new Tag { Value = tag.Value, EntryMethod = tag.EntryMethod, TagType = tag.TagType };
        }

        public override bool Equals(object obj)
        {
            return obj is Tag other && string.Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return Value?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
