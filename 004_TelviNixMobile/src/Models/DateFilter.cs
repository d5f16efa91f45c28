using System;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A labelled period back from now; for example a time span of minus three days keeps what was
    /// created in the last three days.
    /// </summary>
    public class DateFilter
    {
        public string Label { get; set; }
        public TimeSpan TimeSpan { get; set; }
        public DateTime FilterDate => DateTime.Now.Add(TimeSpan);
    }
}
