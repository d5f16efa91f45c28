using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Uses generics to limit the types allowed. This ensures you can't put an entered asset into an entered asset not scanned or hard good.
    /// Any class that inherits from this should just provide naming convention for the classed thought the entire mobile application.
    /// </summary>
    public class GenericContainerEntry<TAsset, TNotScannedAsset, THardGood>: AssetEntry, IContainer
        where TAsset : IEnteredItem
        where TNotScannedAsset : IEnteredItem
        where THardGood : IEnteredItem
    {
        /// <summary>
        /// Null until a container is assigned, which is why ContainerId reads it with a
        /// null-conditional.
        /// </summary>
        public Container Container { get; set; }
        /// <summary>
        /// The three child lists start empty rather than null so HasChildren can count them without
        /// null checks.
        /// </summary>
        public List<TAsset> AssetsInContainer { get; set; } = new();
        public List<TNotScannedAsset> NotScannedAssetsInContainer { get; set; } = new();
        public List<THardGood> HardGoodsInContainer { get; set; } = new();

        public bool SkipAddingContainerToRecord { get; set; }
        public bool HasChildrenOnServer { get; set; }

        public bool IsContainerUseChanging { get; set; } = false;

        [JsonIgnore]
        public override string DisplayDirection
        {
            get
            {
                // When the container is not being added to the record, the direction text is
                // replaced by the "not left with customer" label instead of the inherited one.
                if (SkipAddingContainerToRecord)
                {
                    return Localization.LocalizableStrings.ModeContainerNotLeftWithCustomer;
                }
                else
                {
                    return base.DisplayDirection;
                }
            }
        }

        [JsonIgnore]
        public bool HasChildren
        {
            // True if any one of the three lists has an entry; all three empty gives false.
            get { return AssetsInContainer.Count > 0 || NotScannedAssetsInContainer.Count > 0 || HardGoodsInContainer.Count > 0; }
        }

        [JsonIgnore]
        public bool ShowChildren { get; set; }

        [JsonIgnore]
        public int? ContainerId
        {
            // Null when Container is null, so callers must handle a missing id.
            get { return Container?.Id; }
        }

        // Used to satisfy the interface, just returns things cast as the IEnteredItem interface.
        [JsonIgnore]
        IList<IEnteredItem> IContainer.AssetsInContainer => AssetsInContainer.Cast<IEnteredItem>().ToList();
        /// <summary>
        /// Each explicit interface getter builds a new list on every read, so items added to the
        /// returned list never reach the typed list behind it.
        /// </summary>
        [JsonIgnore]
        IList<IEnteredItem> IContainer.NotScannedAssetsInContainer => NotScannedAssetsInContainer.Cast<IEnteredItem>().ToList();
        [JsonIgnore]
        IList<IEnteredItem> IContainer.HardGoodsInContainer => HardGoodsInContainer.Cast<IEnteredItem>().ToList();
    }

    /// <summary>
    /// This is for basic container entries with plain assets inside of it.
    /// </summary>
    public class BaseContainerEntry : GenericContainerEntry<IEnteredItem, IEnteredItem, IEnteredItem>
    {
        // Keep empty!
    }

    /// <summary>
    /// This container entry will be added/bound to trips.
    /// </summary>
    public class ContainerEntry : GenericContainerEntry<AssetEntry, NotScannedAssetEntry, HardGoodEntry>
    {
        // Keep empty!
    }

    /// <summary>
    /// This is an entered container that is used for entered trips. It is a copy of ContainerEntry
    /// </summary>
    public class EnteredContainerEntry : GenericContainerEntry<EnteredTripAsset, EnteredTripNotScannedAsset, EnteredTripHardGood>
    {
        // Keep empty!
    }

    /// <summary>
    /// Used on an entered container not scanned to hold the relationship with a zero-line NS to that TCNS.
    /// </summary>
    public class ContainerNonHolderNSAsset
    {
        public int Id { get; set; }
        public int ContainerId { get; set; }
        public int ProductCodeId { get; set; }
        public int OriginalQuantity { get; set; }
        public int DeliveredQuantity { get; set; }
        public decimal LineNumber { get; set; }
    }
}
