/*
 * Describes an asset family's tracking, liquid and template settings. It answers two questions by
 * resolving a custom-info repository at the time of each call: the family's fill-by method, and
 * whether full tracking still applies at a given location.
 */
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Models
{
    public class AssetFamily
    {
        public int Id { get; set; }

        public string Name { get; set; } = null!;

        public string? Description { get; set; }

        public bool IsFullyTracked { get; set; }

        public bool IsLiquid { get; set; }

        public string? EmptyProductCodeTemplateOverride { get; set; }

        public string? EmptyBundleProductCodeTemplateOverride { get; set; }

        public string? InitializationCode { get; set; }

        public int AssetFamilyCollectionId { get; set; }

        public string? GetFillByMethod()
        {
            // Ids of 0 or less skip the repository and give null. Otherwise the value of the first
            // matching custom info is returned, or null when there is none.
            return Id > 0
                ? IoC.Resolve<ICustomInfoRepository>().GetByItemIdAndTypeId(Id, CustomInfo.KnownTypes.FillByMethod).FirstOrDefault()?.Value
                : null;
        }

        public bool IsFullyTrackedForLocation(int? locationId)
        {
            // A fully tracked family stays tracked for a location unless its bypass custom info
            // lists that location; a null location skips the lookup.
            return IsFullyTracked
                   && (locationId == null
                       || !IoC
                           .Resolve<ICustomInfoRepository>()
                           .GetByItemIdAndTypeId(Id, CustomInfo.KnownTypes.IsFullyTrackedBypassedForLocations)
                           .Any(ci => ci.IntegerValue == locationId));
        }
    }
}
