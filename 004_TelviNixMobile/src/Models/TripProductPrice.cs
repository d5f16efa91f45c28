/*
 * A price for a product, hard good or service code on a trip for a holder, with currency, branch
 * location, and an optional tax rate and unit of measure.
 */
using System;

namespace TelviNix.Mobile.Models
{
    public class TripProductPrice : IEquatable<TripProductPrice>
    {
        public int Id { get; set; }
        public virtual string TripNumber { get; set; }
        public virtual DateTime TripDate { get; set; }
        public virtual int HolderId { get; set; }
        public virtual string Currency { get; set; }
        public virtual int? ProductCodeId { get; set; }
        public virtual int? HardGoodProductCodeId { get; set; }
        public virtual int? ServiceProductCodeId { get; set; }
        public virtual decimal Price { get; set; }
        public virtual decimal? TaxRate { get; set; }
        public virtual int BranchLocationId { get; set; }
        public virtual int? UnitOfMeasureId { get; set; }

        /// <summary>
        /// Equality and hash use only Id, so rows with Id 7 and different prices compare equal. A
        /// null other gives false, since a null Id never equals an int.
        /// </summary>
        public bool Equals(TripProductPrice other) => other?.Id == Id;
        public override int GetHashCode() => Id;
    }
}
