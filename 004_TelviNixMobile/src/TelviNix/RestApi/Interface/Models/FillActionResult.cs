/*
 * Returns one fill action with its TId, effective date, location, filling user, fill type, vendor
 * type, product lines and positions.
 */
using System;
using System.Collections.Generic;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    public class FillActionResult
    {
        /// <summary>
        /// Both lists start empty, so a result with no lines or positions holds empty lists rather
        /// than null.
        /// </summary>
        public FillActionResult()
        {
            LineItems = new List<FillActionLine>();
            Geolocations = new List<GeolocationResponse>();
        }
        public int TId { get; set; }
        public DateTime EffectiveDate { get; set; }
        public LocationReference Location { get; set; }
        public FillActionUserDetails FilledByUser { get; set; }
        public FillActionFillTypes FillType { get; set; }
        public string VendorType { get; set; }
        public List<FillActionLine> LineItems { get; set; }
        public List<GeolocationResponse> Geolocations { get; set; }
    }
}
