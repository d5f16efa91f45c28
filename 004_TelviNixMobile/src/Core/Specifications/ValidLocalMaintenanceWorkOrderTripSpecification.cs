using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A trip number that has maintenance work orders on the device; the trip is stored on the
/// scanned item.
/// </summary>
public class ValidLocalMaintenanceWorkOrderTripSpecification : ValidTripSpecification
{
    private readonly IMaintenanceOrderRepository repository;

    public ValidLocalMaintenanceWorkOrderTripSpecification(IMaintenanceOrderRepository repository, PrefixValidationSpecification prefixSpecification)
        : base(prefixSpecification)
    {
        this.repository = repository;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        if (!base.IsSatisfiedBy(scanned))
        {
            return false;
        }

        scanned.Item = repository.GetTripByTripNumber(scanned.TagValueOrDefault());
        return scanned.Item != null;
    }
}
