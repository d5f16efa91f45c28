/*
 * Merges maintenance service-item entries into a list of order lines, changing the list in place.
 * The first pass updates each line flagged as a service-item line from the first entry with the
 * same product code Id and line number. It copies the asset count, resolution code, notes and
 * serial number. The second pass turns unmatched entries into new lines. Lines that are not
 * service-item lines are neither updated nor used for matching.
 */
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using System.Collections.Generic;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    public class MaintenanceOrderLineItemMatchingService : BaseOrderLineItemMatchingService
    {
        public MaintenanceOrderLineItemMatchingService(IOrderItemOwnerFlagRepository ownerFlagRepository) : base(ownerFlagRepository)
        {
        }

        public void RelateServiceItemsToLineItems(List<OrderLineItem> items, List<MaintenanceServiceItemEntry> serviceItems)
        {
            items.Each(i => {
                if (!i.IsServiceItemLineItem)
                {
                    return;
                }

                // Ids are compared after null checks, so a line and an entry that both lack a
                // product code match on line number alone.
                var matchingServiceProducts = serviceItems.Where(si => si.ServiceProductCode?.Id == i.ServiceProductCode?.Id && si.LineNumber == i.LineNumber).ToList();
                // With no matching entry, the quantity becomes 0 and the three fields below become
                // null, which overwrites earlier values. An entry with 3 assets gives a quantity
                // of 3.
                i.ActualServiceItemQuantity = matchingServiceProducts.FirstOrDefault()?.Assets.Count ?? 0;
                i.ResolutionCode = matchingServiceProducts.FirstOrDefault()?.ResolutionCode;
                i.Notes= matchingServiceProducts.FirstOrDefault()?.Notes;
                i.SerialNumber= matchingServiceProducts.FirstOrDefault()?.SerialNumber;
            });

            // Entries with no matching service-item line become new lines whose quantity counts
            // their assets, as above, appended after the existing lines.
            var newItems = serviceItems
                .Where(si => items.None(i =>
                   { 
                       if(i.IsServiceItemLineItem)
                       {
                           // This reads the line's code Id with a null check, like the first
                           // pass, so a service-item line with no product code is tolerated here.
                           if (i.ServiceProductCode?.Id == si.ServiceProductCode?.Id && i.LineNumber == si.LineNumber)
                               return true;
                       }
                       return false;
                   }))
                .Select(si => new OrderLineItem
                {
                    ServiceProductCode = si.ServiceProductCode,
                    ActualServiceItemQuantity = si.Assets.Count,
                    LineNumber = si.LineNumber,
                    ResolutionCode = si.ResolutionCode,
                    SerialNumber = si.SerialNumber,
                    Notes = si.Notes
                })
                .ToList();

            // Appending only after the first pass means the new lines are never processed by that
            // pass.
            items.AddRange(newItems);
        }
    }
}
