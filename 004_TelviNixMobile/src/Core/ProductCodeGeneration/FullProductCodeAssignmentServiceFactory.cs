/*
 * Creates a FullProductCodeAssignmentService bound to the given action.
 */
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.ProductCodeGeneration
{
    public class FullProductCodeAssignmentServiceFactory : IFullProductCodeAssignmentServiceFactory
    {
        public IFullProductCodeAssignmentService Create(IAssignsFullProductCodes action)
        {
            return new FullProductCodeAssignmentService(action);
        }
    }
}
