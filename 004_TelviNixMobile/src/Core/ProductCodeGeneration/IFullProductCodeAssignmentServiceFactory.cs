/*
 * Creates a full product code assignment service for an action that assigns codes.
 */
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.ProductCodeGeneration;

public interface IFullProductCodeAssignmentServiceFactory
{
    IFullProductCodeAssignmentService Create(IAssignsFullProductCodes action);
}
