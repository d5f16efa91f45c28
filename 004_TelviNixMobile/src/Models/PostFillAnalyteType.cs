namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An analyte tested after a fill. ValueList holds the pipe-separated values offered when the
    /// analyte is picked from a list.
    /// </summary>
    public class PostFillAnalyteType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int EntryMethod { get; set; }
        public string ValueList { get; set; }
        public int Status { get; set; }

        public AnalyteEntryMethodTypes AnalyteEntryMethodType => (AnalyteEntryMethodTypes)EntryMethod;
    }
}
