/*
 * Checks action prerequisites against a mobile action and a transfer request. ActionId is
 * write-only, and LocalizedErrorMessage describes a failure.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

public interface IActionPrerequisitesSpecification
{
    int ActionId { set; }

    string LocalizedErrorMessage { get; }

    public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest);
}
