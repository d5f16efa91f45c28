/*
 * Fills the review screen of a bulk tank being added with the customer name, the maximum capacity
 * text and the install date, formatted for the current culture.
 */
using System.Globalization;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class BulkTankDetailsReviewController : BaseReviewAssetDetailsController<IBulkTankDetailsReviewAdapter, AddBulkTankAction, BulkTankDetailsReviewController>
    {
        public BulkTankDetailsReviewController(IBulkTankDetailsReviewAdapter adapter) : base(adapter) { }

        protected override bool MapToFullProductCode => false;

        protected override void InitializeAdditionalProperties()
        {
            Adapter.Customer = Action.Holder.DisplayName;
            Adapter.MaxCapacity = GetMaxCapacityDisplayString();
            Adapter.InstallDate = Action.InstallDate?.ToShortDateStringZero(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns null when no capacity is set. Otherwise it returns the value from
        /// ToCultureString, followed by the unit name when a unit exists; a value that formats as
        /// 500 with a unit named L gives "500 L".
        /// </summary>
        private string GetMaxCapacityDisplayString()
        {
            if (Action.MaxCapacity == null) return null;

            var quantityString = Action.MaxCapacity.Value.ToCultureString();

            return Action.MaxCapacity?.UnitOfMeasure == null ? quantityString : $"{quantityString} {Action.MaxCapacity.UnitOfMeasure.Name}";
        }
    }
}
