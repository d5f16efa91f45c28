/*
 * Records the holders chosen for a customer audit: a primary holder and optional secondary
 * holders. The audit's holder list is the secondaries when there are any, otherwise the primary
 * alone. Match compares a new choice against the stored one.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class CustomerAuditHolderSelections
    {
        public CustomerAuditHolderSelections(Holder primaryHolder, List<Holder> secondaryHolders)
        {
            // Without a primary holder both properties stay null and the secondaries passed in are
            // dropped.
            if (primaryHolder != null)
            {
                PrimaryHolder = primaryHolder;
                SecondaryHolders = secondaryHolders;
            }
        }

        public Holder PrimaryHolder { get; set; }

        [JsonIgnore]
        public Holder ParentHolder => PrimaryHolder?.ParentHolder ?? PrimaryHolder;

        public List<Holder> SecondaryHolders { get; set; }

        [JsonIgnore]
        public List<Holder> AuditHolders => SecondaryHolders.HasItems() ? SecondaryHolders : PrimaryHolder != null ? new List<Holder> { PrimaryHolder } : null;

        [JsonIgnore]
        public bool IncludeAllDepartments => AuditHolders != null && AuditHolders.Any(h => h.Equals(Holder.AllDepartmentsHolder));

        [JsonIgnore]
        public List<int> AuditHolderIds => !IncludeAllDepartments && AuditHolders != null ? AuditHolders.Select(h => h.TId).ToList() : new List<int>();

        [JsonIgnore]
        public int? ParentHolderId => ParentHolder?.TId;

        [JsonIgnore]
        public int? PrimaryHolderId => PrimaryHolder?.TId;

        /// <summary>
        /// The primary holder must not be null. A leaf primary matches on its TId alone, ignoring
        /// secondaries.
        /// </summary>
        public bool Match(Holder primaryHolder, List<Holder> secondaryHolders)
        {
            if (primaryHolder.TId != PrimaryHolderId)
            {
                return false;
            }

            if (primaryHolder.IsLeaf)
            {
                return true;
            }
            else
            {
                // Null secondaries on either side count as empty.
                secondaryHolders = secondaryHolders ?? new List<Holder>();

                var newSecondaryHolderIds = secondaryHolders.OrderBy(h => h.TId);
                var existingSecondaryHolderIds = (SecondaryHolders ?? new List<Holder>()).OrderBy(h => h.TId);

                // Both sides are sorted by TId and then compared item by item with Holder
                // equality. For example, [5,3] matches [3,5], but [3] does not match [3,5].
                return existingSecondaryHolderIds.SequenceEqual(newSecondaryHolderIds);
            }
        }
    }
}
