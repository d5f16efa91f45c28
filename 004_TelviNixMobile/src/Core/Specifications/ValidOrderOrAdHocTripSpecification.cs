using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A trip of the device's orders or, when none matches, an ad hoc trip with the scanned number.
/// </summary>
public class ValidOrderOrAdHocTripSpecification : ValidOrderTripSpecification
{
    public ValidOrderOrAdHocTripSpecification(OrderRepository repository, PrefixValidationSpecification prefixSpecification)
        : base(repository, prefixSpecification)
    {
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        if (base.IsSatisfiedBy(scanned))
        {
            return true;
        }

        var tripNumber = scanned.TagValueOrDefault();
        if (tripNumber.DoesNotHaveValue())
        {
            return false;
        }

        scanned.Item = new OrderTrip { TripNumber = tripNumber, IsAdHocTrip = true };
        return true;
    }
}
