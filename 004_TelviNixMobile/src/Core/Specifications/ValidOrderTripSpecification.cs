/*
 * Extends the base trip check with a repository lookup, so a trip scan passes only if the trip
 * exists.
 */
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class ValidOrderTripSpecification : ValidTripSpecification
    {
        private readonly OrderRepository repository;

        public ValidOrderTripSpecification(OrderRepository repository, PrefixValidationSpecification prefixSpecification) : base(prefixSpecification)
        {
            this.repository = repository;
        }

        public override bool IsSatisfiedBy(ScannedItem scanned)
        {
            if (!base.IsSatisfiedBy(scanned))
            {
                return false;
            }

            // Runs only after the base check passes, and overwrites Item even when the lookup
            // returns null.
            scanned.Item = repository.GetTripByTripNumber(scanned.TagValueOrDefault());

            // Return if the trip was found
            return scanned.Item != null;
        }
    }
}
