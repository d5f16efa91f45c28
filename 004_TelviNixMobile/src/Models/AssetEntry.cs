/*
 * AssetEntry models one tracked asset as handled on the device: its identity (asset id, tag,
 * serial number), the product code, ownership and holder it refers to, its measurements and its
 * custom asset info values. Entries are built from a hardware scan, from a stored Asset, or from
 * an asset search result. The last two look up product code, ownership and holder through
 * repositories resolved from IoC, or through a supplied data cache. The Matches overloads and
 * Equals decide whether two entries stand for the same asset, each with its own order of checks.
 * Pack and bundle quantities are read from the custom asset info list, and
 * ReplaceEmptyPropertiesWithValuesFrom fills this entry's gaps from another entry.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.UI.Controllers;
using Geolocation = TelviNix.Mobile.Models.Geolocation;

namespace TelviNix.Mobile.Models;

[DebuggerDisplay("{AssetId}:{Tag}:{SerialNumber}")]
public class AssetEntry : AssetEntryBase, ISelectableItem, IActionAsset
{
    public int? AssetId { get; set; }
    public DateTime? ExpDate { get; set; }
    /// <summary>
    /// When set, DisplayName shows the serial number even if a tag value exists.
    /// </summary>
    public bool FoundBySerialNumber { get; set; }
    public bool HasServerVolumeSet { get; set; }
    public string LotNumber { get; set; }
    public string Note { get; set; }
    public int? OrderItemOwnerFlagId { get; set; }
    public Ownership Ownership { get; set; }
    public Holder OwnerHolder { get; set; }
    public bool? PickedAsEmpty { get; set; }
    public string ReservedForOrderNumber { get; set; }
    public List<string> ReservedForTripNumbers { get; set; }
    public string SerialNumber { get; set; }
    public AssetStatus? Status { get; set; }
    public Tag Tag { get; set; }
    public int? UseStateId { get; set; }
    public Measurement Volume { get; set; }
    public bool WasLookupAlertSkipped { get; set; }
    public bool WasAssetNoteAlertSkipped { get; set; }
    public bool WasVolumeRequiredDuringDelivery { get; set; }
    public bool WasVolumeCollected { get; set; }
    public bool WasLotNumberCollected { get; set; } = false;
    public Measurement Weight { get; set; }
    public TemporaryTagType TemporaryTagType { get; set; }
    public string ServerMessage { get; set; }
    public bool IsServerMessageDiscretionary { get; set; }
    public ProductCode BulkProductCode { get; set; }

    /// <summary>
    /// These Item-prefixed members hand out the entry's own asset id and display name under the
    /// names used for selectable items.
    /// </summary>
    [JsonIgnore]
    public int? ItemId => AssetId;

    [JsonIgnore]
    public string ItemDisplayName => DisplayName;

    /// <summary>
    /// Falls back to the product code name when Description is empty, and yields null when there is
    /// also no product code.
    /// </summary>
    [JsonIgnore]
    public string ItemDescription =>
        Description.HasValue()
            ? Description
            : ProductCode?.Name;

    /// <summary>
    /// Yields an empty string rather than null, so BuildErrorMessage can test it with HasValue and
    /// Contains without null checks.
    /// </summary>
    [JsonIgnore]
    public string TagForDisplay => Tag?.Value ?? string.Empty;

    [JsonIgnore]
    public bool HasLotNumber => LotNumber.HasValue();

    [JsonIgnore]
    public override string DisplayDirection => GetDirection();

    /// <summary>
    /// Order: serial when found by serial number, otherwise the tag value if it has content,
    /// otherwise the serial. Example: tag value "" and serial "S1" gives "S1"; a missing Tag also
    /// falls through to the serial.
    /// </summary>
    [JsonIgnore]
    public override string DisplayName => FoundBySerialNumber
        ? SerialNumber
        : Tag?.Value.HasValue() ?? false
            ? Tag?.Value
            : SerialNumber;

    /// <summary>
    /// The product code name goes on a second line only when a product code is present and reports
    /// IsValid.
    /// </summary>
    [JsonIgnore]
    public string DisplayNameWithProductCode
    {
        get
        {
            var displayName = DisplayName;
            if (ProductCode != null && ProductCode.IsValid)
                displayName += "\n" + ProductCode.Name;
            return displayName;
        }
    }


    /// <summary>
    /// Each entry counts as 1 here even for packs or bundles; QuantityIncludingPackedAssets gives
    /// the packed count.
    /// </summary>
    [JsonIgnore]
    public override int DisplayQuantity => 1;

    [JsonIgnore]
    public string VolumeFormatted => Volume?.FormattedString;

    [JsonIgnore]
    public string WeightFormatted => Weight?.FormattedString;

    /// <summary>
    /// Builds a new list on each call. The asset note alert comes first, and only when a note
    /// exists and the device config enables AssetNotes alerts; a missing AssetId is sent as 0. The
    /// entry's stored Alerts follow.
    /// </summary>
    public List<AssetAlert> AllAlerts(DeviceConfig deviceConfig)
    {
        var alerts = new List<AssetAlert>();

        if (Note.HasValue() && deviceConfig.EnabledAssetAlertTypes?.Contains(AssetAlertTypes.AssetNotes) == true)
            alerts.Add(new AssetAlert(AssetId.GetValueOrDefault(), Tag?.Value, SerialNumber, Note));

        alerts.AddRange(Alerts);

        return alerts;
    }

    public int? HolderId { get; set; }

    // Bundle is a specific AssetInfo type on certain assets that says, "don't count me as one thing, count me as _X things_"
    public List<CustomAssetInfo> CustomAssetInfoProperties { get; set; } = new();
    public List<AssetAlert> Alerts { get; set; } = [];
    public List<int> MissingPropertyFieldIds { get; set; } = [];

    /// <summary>
    /// A bundle needs a BundleQuantity entry with a non-empty value; an entry that is present but
    /// blank does not count.
    /// </summary>
    [JsonIgnore] public bool IsBundle => HasCustomAssetInfoWithValue(CustomAssetInfoTypeIds.BundleQuantity);
    /// <summary>
    /// Falls back to 1 when the entry is missing or blank, and GetDecimalCaiValue passes the same 1
    /// on to the decimal conversion.
    /// </summary>
    [JsonIgnore] public decimal BundleQuantity => GetDecimalCaiValue(CustomAssetInfoTypeIds.BundleQuantity, decimal.One);

    [JsonIgnore] public bool IsPackOrBundle => IsPack || IsBundle;
    [JsonIgnore] public bool IsPack => HasCustomAssetInfoWithValue(CustomAssetInfoTypeIds.PackQuantity);
    [JsonIgnore] public decimal PackQuantity => GetDecimalCaiValue(CustomAssetInfoTypeIds.PackQuantity, decimal.One);

    /// <summary>
    /// Pack wins over bundle. Example: a pack quantity of "6" and a bundle quantity of "3" give 6;
    /// neither gives 1.
    /// </summary>
    [JsonIgnore]
    public decimal QuantityIncludingPackedAssets
    {
        get
        {
            if (IsPack)
                return PackQuantity;
            if (IsBundle)
                return BundleQuantity;
            return decimal.One;
        }
    }

    /// <summary>
    /// Takes the first entry with the type id. A missing entry or empty value returns defaultValue
    /// before any conversion is tried.
    /// </summary>
    private decimal GetDecimalCaiValue(int typeId, decimal defaultValue)
    {
        var cai = GetCustomAssetInfo(typeId);
        if (cai == null || cai.Value.DoesNotHaveValue())
            return defaultValue;
        return cai.ValueAsDecimalOrDefault(defaultValue);
    }

    /// <summary>
    /// Checks for a PackNumber value, which marks membership in a pack; IsPack instead checks for a
    /// PackQuantity value.
    /// </summary>
    [JsonIgnore] public bool IsInPack => HasCustomAssetInfoWithValue(CustomAssetInfoTypeIds.PackNumber);

    /// <summary>
    /// False when there is no product code.
    /// </summary>
    [JsonIgnore] public bool IsLotNumberRequiredDuringDelivery => ProductCode?.IsLotNumberRequiredDuringDelivery ?? false;

    /// <summary>
    /// Volume is used only when its value is above zero; weight is used whenever a Weight object
    /// exists, even a zero one. Example: volume 0 with a weight set gives the weight label. With
    /// neither, the result is null.
    /// </summary>
    [JsonIgnore]
    public string FormattedVolumeOrWeight
    {
        get
        {
            if (Volume?.Value > decimal.Zero)
                return $"{LocalizableStrings.LabelVolume}: {VolumeFormatted}";
            if (Weight != null)
                return $"{LocalizableStrings.LabelWeight}: {WeightFormatted}";
            return null;
        }
    }

    public bool DoesNotHaveCustomAssetInfoWithValue(int typeId)
    {
        return !HasCustomAssetInfoWithValue(typeId);
    }

    /// <summary>
    /// A null list yields false. A match needs the same type id and a non-empty value.
    /// </summary>
    public bool HasCustomAssetInfoWithValue(int typeId)
    {
        if (CustomAssetInfoProperties == null)
            return false;
        return CustomAssetInfoProperties.Any(cai => cai.TypeId == typeId && cai.Value.HasValue());
    }

    /// <summary>
    /// True when any entry's type id is in the given array and ValueIsTrue holds; the array itself
    /// is dereferenced, so it must not be null.
    /// </summary>
    public bool HasTrueValueForAny(int[] customAssetInfoTypeIds)
    {
        if (CustomAssetInfoProperties == null)
            return false;
        return CustomAssetInfoProperties.Any(cai => customAssetInfoTypeIds.Contains(cai.TypeId) && cai.ValueIsTrue);
    }

    public bool HasTrueValueFor(int customAssetInfoTypeId)
    {
        if (CustomAssetInfoProperties == null)
            return false;
        return CustomAssetInfoProperties.Any(cai => cai.TypeId == customAssetInfoTypeId && cai.ValueIsTrue);
    }

    /// <summary>
    /// An existing entry has only its Value replaced, so optionId is ignored there. A new entry is
    /// appended to CustomAssetInfoProperties, which must then be non-null, while the read methods
    /// accept a null list.
    /// </summary>
    public void UpdateOrAddCustomAssetInfoValue(int typeId, string value, int? optionId = null)
    {
        var cai = GetCustomAssetInfo(typeId);
        if (cai != null)
        {
            cai.Value = value;
        }
        else
        {
            CustomAssetInfoProperties.Add(new CustomAssetInfo
            {
                TypeId = typeId,
                Value = value,
                OptionId = optionId
            });
        }
    }

    /// <summary>
    /// Returns the first entry of the type; later duplicates of the same type id are never reached
    /// here.
    /// </summary>
    public CustomAssetInfo GetCustomAssetInfo(int typeId)
    {
        if (CustomAssetInfoProperties == null)
            return null;
        return CustomAssetInfoProperties.FirstOrDefault(cai => cai.TypeId == typeId);
    }

    /// <summary>
    /// Builds the full alert list just to test whether it has items.
    /// </summary>
    public bool HasAlerts(DeviceConfig deviceConfig) => AllAlerts(deviceConfig).HasItems();

    /// <summary>
    /// False for a null argument; otherwise compares product code Ids.
    /// </summary>
    public bool Matches(ProductCode productCode) => productCode != null && ProductCode?.Id == productCode.Id;

    /// <summary>
    /// The other entry's tag is read through TagValueOrDefault, so a missing Tag reaches the next
    /// overload as its default value.
    /// </summary>
    public bool Matches(AssetEntry assetEntry)
    {
        return Matches(assetEntry.AssetId, assetEntry.TagValueOrDefault(), assetEntry.SerialNumber);
    }

    /// <summary>
    /// Tiered match. When both ids are positive only the ids decide, even if the tags differ.
    /// Otherwise, when both tag values are non-empty, they must be equal (ordinal, case-sensitive).
    /// Otherwise both serials must be non-empty and equal. Example: ids 0 and 5 skip the id tier
    /// and fall to the tags.
    /// </summary>
    public bool Matches(int? assetId, string tagValue, string serialNumber)
    {
        if (AssetId != null && AssetId > 0 && assetId != null && assetId > 0)
        {
            return AssetId == assetId;
        }
        else if (tagValue.HasValue() && Tag != null && Tag.Value.HasValue())
        {
            return tagValue == Tag.Value;
        }
        else
        {
            return serialNumber.HasValue() && SerialNumber.HasValue() && serialNumber == SerialNumber;
        }
    }

    /// <summary>
    /// Ids decide whenever both are present, 0 included. Without them: if both entries have tag
    /// values and both have serials, both must match; with only tags, the Tag objects are compared
    /// through object.Equals; with only serials, the serials. Two entries with no identifier at all
    /// are unequal.
    /// </summary>
    bool Equals(AssetEntry other)
    {
        if (AssetId.HasValue && other.AssetId.HasValue)
            return AssetId == other.AssetId;

        var hasTag = this.TagValueOrDefault().HasValue() && other.TagValueOrDefault().HasValue();
        var hasTagMatch = Equals(Tag, other.Tag);

        var hasSerial = SerialNumber.HasValue() && other.SerialNumber.HasValue();
        var hasSerialMatch = hasSerial && SerialNumber.Equals(other.SerialNumber);

        if (hasTag && hasSerial)
            return hasTagMatch && hasSerialMatch;
        if (hasTag)
            return hasTagMatch;
        if (hasSerial)
            return hasSerialMatch;
        return false;
    }

    /// <summary>
    /// Folds the tag, serial and EnteredAt hashes together, multiplying by 397 and XOR-ing in each
    /// next hash; a null tag or serial adds 0.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = Tag?.GetHashCode() ?? 0;
        hashCode = (hashCode * 397) ^ (SerialNumber?.GetHashCode() ?? 0);
        hashCode = (hashCode * 397) ^ EnteredAt.GetHashCode();
        return hashCode;
    }

    /// <summary>
    /// Null gives false and the same reference gives true. Any AssetEntry, including subclasses
    /// such as ContainerEntry, goes on to the typed comparison.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        return obj is AssetEntry assetEntry && Equals(assetEntry);
    }

    /// <summary>
    /// The scanned text passes through ScrubAsTagNumber and is stored as a Scanned tag stamped with
    /// the current UTC time; id, product code and serial stay empty.
    /// </summary>
    public static AssetEntry FromHardwareScan(string value)
    {
        return new AssetEntry
        {
            EnteredAt = DateTime.UtcNow,
            Tag = new Tag
            {
                EntryMethod = EntryMethod.Scanned,
                Value = value.ScrubAsTagNumber()
            }
        };
    }

    /// <summary>
    /// EnteredAt and a set geolocation's MeasurementDate both move by the offset; an unset
    /// geolocation keeps its date. Members left out here, such as Note, Weight, Alerts, Status and
    /// CustomAssetInfoProperties, start at their defaults in the clone.
    /// </summary>
    public AssetEntry Clone(int entryDateOffsetInSeconds = 0)
    {
        return new AssetEntry
        {
            AssetId = AssetId,
            Tag = Tag,
            SerialNumber = SerialNumber,
            Volume = Volume,
            OrderItemOwnerFlagId = OrderItemOwnerFlagId,
            IsShip = IsShip,
            ProductCode = ProductCode,
            Ownership = Ownership,
            OwnerHolder = OwnerHolder,
            EnteredAt = EnteredAt.AddSeconds(entryDateOffsetInSeconds),
            UseStateId = UseStateId,
            ExpDate = ExpDate,
            LotNumber = LotNumber,
            IsInContainer = IsInContainer,
            IsFullReturn = IsFullReturn,
            TemporaryTagType = TemporaryTagType,
            Geolocation = Geolocation.NullOr(g => new Geolocation
            {
                Accuracy = g.Accuracy,
                Altitude = g.Altitude,
                Latitude = g.Latitude,
                Longitude = g.Longitude,
                MeasurementDate = g.IsSet() ? g.MeasurementDate.AddSeconds(entryDateOffsetInSeconds) : g.MeasurementDate
            })
        };
    }

    /// <summary>
    /// Without a data cache, the repositories come from IoC. Ownership is looked up only for ids
    /// above zero, while product code and holder are looked up whenever their nullable ids are
    /// present. The TrackNum is always stored as a Scanned tag, and the entry time defaults to the
    /// current UTC time.
    /// </summary>
    public static AssetEntry FromAsset(Asset asset, bool isInContainer, DateTime? enteredAt = null, bool isShip = false, IDataCache dataCache = null)
    {
        ProductCode productCode;
        Ownership ownership;
        Holder holder;

        if (dataCache == null)
        {
            var productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            productCode = asset.ProductCodeId == null ? null : productCodeRepository.Get(asset.ProductCodeId.Value);

            var ownershipRepository = IoC.Resolve<OwnershipRepository>();
            ownership = asset.OwnershipId > 0 ? ownershipRepository.Get(asset.OwnershipId) : null;

            var holderRepository = IoC.Resolve<HolderRepository>();
            holder = asset.OwnerHolderId == null ? null : holderRepository.Get(asset.OwnerHolderId.Value);
        }
        else
        {
            productCode = asset.ProductCodeId == null ? null : dataCache.GetProductCode(asset.ProductCodeId.Value);
            ownership = asset.OwnershipId > 0 ? dataCache.GetOwnership(asset.OwnershipId) : null;
            holder = asset.OwnerHolderId == null ? null : dataCache.GetHolder(asset.OwnerHolderId.Value);
        }

        var assetEntry = new AssetEntry
        {
            AssetId = asset.Id,
            ProductCode = productCode,
            Tag = new Tag
            {
                EntryMethod = EntryMethod.Scanned,
                Value = asset.TrackNum
            },
            EnteredAt = enteredAt ?? DateTime.UtcNow,
            SerialNumber = asset.SerialNumber,
            LotNumber = asset.LotNumber,
            ExpDate = asset.ExpDate,
            OrderItemOwnerFlagId = asset.OrderItemOwnerFlagId,
            IsInContainer = isInContainer,
            UseStateId = asset.UseStateId,
            Ownership = ownership,
            OwnerHolder = holder,
            IsShip = isShip
        };

        return assetEntry;
    }

    /// <summary>
    /// A null result returns null. Product code is looked up only for ids above zero. Containers
    /// become a ContainerEntry whose Container uses ContainerId, or 0 when it is missing, and whose
    /// child assets are converted recursively with isInContainer set to true.
    /// </summary>
    public static AssetEntry FromAssetSearchResult(AssetSearchResult assetSearchResult, bool isInContainer, DateTime? enteredAt = null, bool isShip = false)
    {
        if (assetSearchResult == null)
            return null;

        var productCodeRepository = IoC.Resolve<ProductCodeRepository>();
        var productCode = assetSearchResult.ProductCodeId > 0 ? productCodeRepository.Get(assetSearchResult.ProductCodeId) : null;

        var ownershipRepository = IoC.Resolve<OwnershipRepository>();
        var ownership = assetSearchResult.OwnershipId == null ? null : ownershipRepository.Get(assetSearchResult.OwnershipId.Value);

        var holderRepository = IoC.Resolve<HolderRepository>();
        var ownerHolder = assetSearchResult.OwnerHolderId == null ? null : holderRepository.Get(assetSearchResult.OwnerHolderId.Value);

        AssetEntry assetEntry;
        if (assetSearchResult.IsContainer)
            assetEntry = new ContainerEntry
            {
                Container = new Container
                {
                    Id = assetSearchResult.ContainerId.GetValueOrDefault(),
                    AssetId = assetSearchResult.TId,
                    ContainerAssets = assetSearchResult.ChildItems?.Assets?.Select(a => new ContainerAsset { AssetId = a.TId, ContainerId = assetSearchResult.ContainerId.GetValueOrDefault() }).ToList(),
                    ContainerNotScannedAssets = assetSearchResult.ChildItems?.NotScannedAssets?.Select(ns => new ContainerNonHolderNSAsset
                    {
                        ContainerId = assetSearchResult.ContainerId.GetValueOrDefault(),
                        ProductCodeId = ns.ProductCode?.Id ?? 0,
                        OriginalQuantity = ns.Quantity
                    }).ToList()
                },
                AssetsInContainer = assetSearchResult.ChildItems?.Assets?.Select(a => FromAssetSearchResult(a, true)).ToList(),
                NotScannedAssetsInContainer = assetSearchResult.ChildItems?.NotScannedAssets,
                HardGoodsInContainer = assetSearchResult.ChildItems?.HardGoods
            };
        else
            assetEntry = new AssetEntry();

        // The shared fields are set after the concrete type is chosen, so container and plain
        // entries receive the same values.
        assetEntry.AssetId = assetSearchResult.TId;
        assetEntry.ProductCode = productCode;
        assetEntry.Tag = new Tag
        {
            EntryMethod = EntryMethod.Scanned,
            Value = assetSearchResult.Tag
        };
        assetEntry.EnteredAt = enteredAt ?? DateTime.UtcNow;
        assetEntry.SerialNumber = assetSearchResult.SerialNumber;
        assetEntry.LotNumber = assetSearchResult.LotNumber;
        assetEntry.IsInContainer = isInContainer;
        assetEntry.UseStateId = assetSearchResult.UseStateId;
        assetEntry.Ownership = ownership;
        assetEntry.OwnerHolder = ownerHolder;
        assetEntry.IsShip = isShip;
        assetEntry.ReservedForOrderNumber = assetSearchResult.ReservedForOrderNumber;
        assetEntry.ReservedForTripNumbers = assetSearchResult.ReservedForTripNumbers;
        assetEntry.UseStateId = assetSearchResult.UseStateId;
        // Only the measurement's Value is copied into a new Measurement.
        assetEntry.Volume = assetSearchResult.Volume.NullOr(v => new Measurement { Value = v.Value });
        // Leaves the list non-null, so UpdateOrAddCustomAssetInfoValue can append to it.
        assetEntry.CustomAssetInfoProperties = assetSearchResult.CustomAssetInfoProperties ?? new List<CustomAssetInfo>();
        assetEntry.NewProductCode = assetSearchResult.NewProductCode;

        return assetEntry;
    }

    /// <summary>
    /// An empty message gives the display name with the unknown-error text. A message that already
    /// contains the tag or serial is returned unchanged. Any other message gets the display name as
    /// a prefix, e.g. "T100: Not found".
    /// </summary>
    public string BuildErrorMessage(string errorMessage)
    {
        if (errorMessage.DoesNotHaveValue())
            return $"{DisplayName}: {LocalizableStrings.UnknownError}";
        if ((TagForDisplay.HasValue() && errorMessage.Contains(TagForDisplay))
            || (SerialNumber.HasValue() && errorMessage.Contains(SerialNumber)))
            return errorMessage;
        return $"{DisplayName}: {errorMessage}";
    }

    /// <summary>
    /// Fills gaps only and never overwrites a value already set. Tag, serial and lot number are
    /// taken only when the other entry has content; a UseStateId of 0 counts as empty and is
    /// replaced only by a positive value. The custom asset info list is taken as a whole when this
    /// entry has none.
    /// </summary>
    public void ReplaceEmptyPropertiesWithValuesFrom(AssetEntry otherAsset)
    {
        if (AssetId == null)
            AssetId = otherAsset.AssetId;

        if (this.TagValueOrDefault().DoesNotHaveValue() && otherAsset.TagValueOrDefault().HasValue())
            Tag = otherAsset.Tag;

        if (SerialNumber.DoesNotHaveValue() && otherAsset.SerialNumber.HasValue())
            SerialNumber = otherAsset.SerialNumber;

        if (Volume == null)
            Volume = otherAsset.Volume;

        if (OrderItemOwnerFlagId == null)
            OrderItemOwnerFlagId = otherAsset.OrderItemOwnerFlagId;

        if (ProductCode == null)
            ProductCode = otherAsset.ProductCode;

        if (Ownership == null)
            Ownership = otherAsset.Ownership;

        if (OwnerHolder == null)
            OwnerHolder = otherAsset.OwnerHolder;

        if (UseStateId.GetValueOrDefault() == 0)
            if (otherAsset.UseStateId.GetValueOrDefault() > 0)
                UseStateId = otherAsset.UseStateId;

        if (ExpDate == null)
            ExpDate = otherAsset.ExpDate;

        if (LotNumber.DoesNotHaveValue() && otherAsset.LotNumber.HasValue())
            LotNumber = otherAsset.LotNumber;

        if (CustomAssetInfoProperties.None() && otherAsset.CustomAssetInfoProperties.HasItems())
            CustomAssetInfoProperties = otherAsset.CustomAssetInfoProperties;
    }
}
