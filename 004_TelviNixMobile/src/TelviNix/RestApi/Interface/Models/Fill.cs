/*
 * Posts a fill with user entry start and end times, location, assets, form entries, positions,
 * pressure, rack, asset family, product code readings, containers and work orders, and returns a
 * RecordResponse. Both /fills and /xml/fills accept it, and its members follow a fixed data
 * contract order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// DataContract with an empty namespace gives the XML elements no namespace; because the type
    /// opts in, only DataMember properties are serialized, and Orders 0 to 11 fix their element
    /// sequence.
    /// </summary>
    [Route("/fills", "POST")]
    [Route("/xml/fills", "POST")]
	[DataContract(Namespace = "")]
	public class Fill : IReturn<RecordResponse>, IRecordCreationRequest
	{
		/// <summary>
		/// Arrays start at length zero and lists empty, so a new fill has no null collections;
		/// Location, Assets and the other single-value members stay null until set.
		/// </summary>
		public Fill()
		{
			DynamicFormEntries = new DynamicFormEntry[0];
			Geolocations = new Geolocation[0];
            ProductCodeReadings = new List<FillProductCodeReading>();
            Containers = new List<FillContainer>();
            WorkOrders = new List<FillWorkOrder>();
		}

		[DataMember(Order = 0)]
		public DateTime UserEntryStartDate { get; set; }

		[DataMember(Order = 1)]
		public DateTime UserEntryEndDate { get; set; }

		[DataMember(Order = 2)]
		public FillLocation Location { get; set; }

		[DataMember(Order = 3)]
		public FillAssetCollection Assets { get; set; }

		[DataMember(Order = 4)]
		public DynamicFormEntry[] DynamicFormEntries { get; set; }

		[DataMember(Order = 5)]
		public Geolocation[] Geolocations { get; set; }

		[DataMember(Order = 6)]
		public FillMeasurement Pressure { get; set; }

		[DataMember(Order = 7)]
		public FillRack Rack { get; set; }

		[DataMember(Order = 8)]
		public FillAssetFamily AssetFamily { get; set; }

		[DataMember(Order = 9)]
		public List<FillProductCodeReading> ProductCodeReadings { get; set; }

		[DataMember(Order = 10)]
		public List<FillContainer> Containers { get; set; }

		[DataMember(Order = 11)]
		public List<FillWorkOrder> WorkOrders { get; set; }
	}
}
