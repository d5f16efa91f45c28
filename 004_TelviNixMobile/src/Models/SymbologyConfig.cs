/*
 * Maps a platform symbology id to an allowed range of symbol counts.
 */
namespace TelviNix.Mobile.Models
{
    public class SymbologyConfig<TEnum>
    {
        public TEnum PlatformId { get; set; }
        public short SymbolCountRangeStart { get; set; }
        public short SymbolCountRangeEnd { get; set; }

        /// <summary>
        /// The range is unusable if its start is 0 or below, or if its end is below its start, such
        /// as 5 to 3.
        /// </summary>
        public bool HasNoValidSymbolCountRange => SymbolCountRangeStart <= 0 || SymbolCountRangeEnd < SymbolCountRangeStart;
    }
}
