/*
 * Holds the raw field values one label is filled from, plus two mappings from API label models.
 * The lot-data mapping copies lot, product, location, volume and dates. It leaves custom data
 * empty and serial number and user name null, and callers set description, rack and counter
 * afterwards. The fill-record mapping combines asset, product and fill details and adds serial
 * number, fill user and custom fill data.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.LotLabels
{
    public class LotLabelValues
    {
        /// <summary>
        /// Starts as an empty dictionary, so when nothing sets it the populator enumerates no
        /// custom tags.
        /// </summary>
        public Dictionary<int, string> CustomFillData { get; set; } = new Dictionary<int, string>();
        public DateTime ExpirationDate { get; set; }
        public string LocationStr { get; set; }
        public string LotNumber { get; set; }
        public string ProductCodeName { get; set; }
        public string ProductDescription { get; set; }
        public DateTime ProductionDate { get; set; }
        public decimal Volume { get; set; }
        public string VolumeUnitOfMeasure { get; set; }
        public string AssetFamilyDescription { get; set; }
        public string RackName { get; set; }
        public int LabelNumber { get; set; }
        public int TotalLabelQuantity { get; set; }
        public string SerialNumber { get; set; }
        public string FillByUserName { get; set; }

        public static LotLabelValues MapFrom(LotLabelData labelData) => new LotLabelValues
        {
            ExpirationDate = labelData.ExpirationDate,
            LocationStr = labelData.LocationStr,
            LotNumber = labelData.LotNumber,
            ProductCodeName = labelData.ProductCodeName,
            ProductDescription = labelData.ProductDescription,
            ProductionDate = labelData.ProductionDate,
            Volume = labelData.Volume,
            VolumeUnitOfMeasure = labelData.VolumeUnitOfMeasure
        };

        /// <summary>
        /// Location, lot number and production date come from the fill, not the product.
        /// LabelNumber and TotalLabelQuantity stay 0, so the counter shows zero for both.
        /// </summary>
        public static LotLabelValues MapFrom(LotLabelAssetDetails asset, LotLabelProductDetails product, LotLabelFillRecordDetails fill)
        {
            return new LotLabelValues
            {
                SerialNumber = asset.SerialNumber,
                ExpirationDate = product.ExpirationDate,
                ProductCodeName = product.ProductCodeName,
                ProductDescription = product.ProductCodeDescription,
                Volume = product.Volume,
                VolumeUnitOfMeasure = product.VolumeUnitOfMeasure,
                CustomFillData = fill.CustomFillData,
                FillByUserName = fill.FillRecordUserName,
                LocationStr = fill.LocationStr,
                LotNumber = fill.LotNumber,
                ProductionDate = fill.ProductionDate,
            };
        }
    }
}
