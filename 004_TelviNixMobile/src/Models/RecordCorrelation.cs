using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An id that ties records together (e.g. a maintenance group), with the custom info the
    /// server keeps for it.
    /// </summary>
    public class RecordCorrelation
    {
        public int Id { get; set; }
        public string CorrelationId { get; set; }
        public RecordCorrelationType RecordCorrelationType { get; set; }
        public List<CustomInfo> CustomInfo { get; set; }
    }
}
