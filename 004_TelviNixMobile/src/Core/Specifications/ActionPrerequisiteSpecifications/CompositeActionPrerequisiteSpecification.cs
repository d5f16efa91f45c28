/*
 * Runs the given checks in their original order and stops at the first one that fails, copying
 * that check's message so callers see why it failed. An empty list is always satisfied. ActionId
 * is stored here but not passed on to the children, so each child needs its own ActionId set.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications
{
    public class CompositeActionPrerequisiteSpecification : IActionPrerequisitesSpecification
    {
        private readonly List<IActionPrerequisitesSpecification> specifications = new List<IActionPrerequisitesSpecification>();

        public CompositeActionPrerequisiteSpecification(IEnumerable<IActionPrerequisitesSpecification> specifications)
        {
            this.specifications.AddRange(specifications);
        }

        public int ActionId { private get; set; }

        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            foreach (var specification in this.specifications)
            {
                if (!specification.IsSatisfied(mobileAction,transferRequest))
                {
                    // The message is copied at the moment of failure. After a later success, the
                    // last failure's text remains.
                    LocalizedErrorMessage = specification.LocalizedErrorMessage;
                    return false;
                }
            }
            
            return true;
        }

        public string LocalizedErrorMessage { get; private set; }
    }
}
