/*
 * Records an entered container with optional container and asset TIds, the tag read, the entry
 * time and the position.
 */
using System;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    public class EnteredContainer
    {
        public int? ContainerTId { get; set; }
        public int? AssetTId { get; set; }
        public ScannableValue Tag { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }
}
