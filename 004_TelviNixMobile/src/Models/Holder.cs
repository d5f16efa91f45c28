using System.Collections.Generic;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A customer. TId is the stored id and MId the holder string; a holder with a parent is a
    /// department of that parent. Two holders are equal when both ids are.
    /// </summary>
    public class Holder
    {
        /// <summary>
        /// Stands for "every department of the parent" in department selections.
        /// </summary>
        public static Holder AllDepartmentsHolder => new Holder { TId = -1, Name = LocalizableStrings.AllDepartments, IsLeaf = true };

        public int TId { get; set; }
        public string MId { get; set; }
        public string Name { get; set; }
        public Holder ParentHolder { get; set; }

        /// <summary>
        /// True when the holder has no departments of its own.
        /// </summary>
        public bool IsLeaf { get; set; }
        public int? ShipToAddressId { get; set; }
        public int? PrimaryServicingLocationId { get; set; }
        public string DeliveryReceiptEmailAddress { get; set; }
        public string CustomerAuditReceiptEmailAddress { get; set; }
        public string MandatoryReceiptEmailAddress { get; set; }
        public List<CustomInfo> CustomInfo { get; set; } = new List<CustomInfo>();

        public bool HasDepartments => !IsLeaf;

        public string DisplayName => Name.ValueOr(MId);

        public string ShortName => MId.ValueOr(Name);

        /// <summary>
        /// "MId - Name"; null while the holder has no name (e.g. one made from a scanned string).
        /// </summary>
        public string FullName => Name.DoesNotHaveValue() ? null : MId.HasValue() ? $"{MId} - {Name}" : Name;

        /// <summary>
        /// The display value of the holder's first custom info of the type; null when it has none.
        /// </summary>
        public string GetCustomInfoDisplayValue(int typeId) => CustomInfo?.FirstOrDefault(ci => ci.TypeId == typeId)?.DisplayValue;

        /// <summary>
        /// Related holders share a parent, or one is the parent of the other.
        /// </summary>
        public bool IsRelatedTo(Holder other)
        {
            if (other == null)
            {
                return false;
            }

            return ParentHolder?.TId == other.TId
                   || other.ParentHolder?.TId == TId
                   || (ParentHolder != null && other.ParentHolder != null && ParentHolder.TId == other.ParentHolder.TId);
        }

        public bool IsSameAsOrRelatedTo(Holder other)
        {
            return Equals(other) || IsRelatedTo(other);
        }

        public override bool Equals(object obj)
        {
            return obj is Holder other && TId == other.TId && string.Equals(MId, other.MId);
        }

        public override int GetHashCode()
        {
            return TId.GetHashCode() ^ (MId?.GetHashCode() ?? 0);
        }
    }
}
