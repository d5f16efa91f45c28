/*
 * Maps mobile action type ids to factories for prerequisite specifications and checks an action
 * against the one registered for its id. An action whose id is not in the map passes without
 * checks. Most ids share the network connectivity specification, while 10008 gets a composite of
 * network and working location checks.
 */
using System;
using System.Collections.Generic;

using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Validators;

public class ActionPrerequisitesValidator
{
    /// <summary>
    /// The values are factories, not instances. IoC.Resolve is passed as a method group, so
    /// resolution waits until ValidatePrerequisitesFor invokes the entry.
    /// </summary>
    private readonly IDictionary<int, Func<IActionPrerequisitesSpecification>>
        specificationsMap =
            new Dictionary<int, Func<IActionPrerequisitesSpecification>>();

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each id may be registered only once. Two ids can
    /// still point to the same specification type, as 10003 and 10004 do.
    /// </summary>
    public ActionPrerequisitesValidator()
    {
        specificationsMap.Add(10008, CloseProductLotPrerequisitesSpecification);
        specificationsMap.Add(6, IoC.Resolve<DeliveryActionPrerequisitesSpecification>);
        specificationsMap.Add(10011, IoC.Resolve<TruckLoadInventoryPrerequisitesSpecification>);
        specificationsMap.Add(24, IoC.Resolve<FillPrerequisitesSpecification>);
        specificationsMap.Add(101, IoC.Resolve<MakeBundleActionPrerequisitesSpecification>);
        specificationsMap.Add(63, IoC.Resolve<PackActionPrerequisitesSpecification>);
        specificationsMap.Add(10003, IoC.Resolve<PrintLotLabelsPrerequisitesSpecification>);
        specificationsMap.Add(10004, IoC.Resolve<PrintLotLabelsPrerequisitesSpecification>);
        specificationsMap.Add(102, IoC.Resolve<SendToMaintenancePrerequisitesSpecification>);
        specificationsMap.Add(1020, IoC.Resolve<UnmakePackActionPrerequisitesSpecification>);
        specificationsMap.Add(0, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(145, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(10007, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(122, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(121, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(110, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(10009, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(10010, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(55, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(88, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(83, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(86, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(87, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(84, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
        specificationsMap.Add(56, IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>);
    }

    /// <summary>
    /// Builds a new composite on each call from the network connectivity and working location
    /// specifications, both resolved at that moment.
    /// </summary>
    private static IActionPrerequisitesSpecification CloseProductLotPrerequisitesSpecification()
    {
        return new CompositeActionPrerequisiteSpecification(new List<IActionPrerequisitesSpecification>
        {
            IoC.Resolve<NetworkConnectivityPrerequisitesSpecification>(),
            IoC.Resolve<WorkingLocationRequiredPrerequisitesSpecification>()
        });
    }

    public ValidationResult ValidatePrerequisitesFor(MobileAction mobileAction,
        TransferActionRequest transferRequest)
    {
        if (!specificationsMap.ContainsKey(mobileAction.TId))
        {
            return ValidationResult.Valid();
        }

        // The factory runs on every validation. ActionId is set from the action's TId before
        // IsSatisfied is called.
        var prerequisiteSpecification = specificationsMap[mobileAction.TId].Invoke();
        prerequisiteSpecification.ActionId = mobileAction.TId;

        // A failed check returns the specification's localized error message as the invalid
        // result.
        return prerequisiteSpecification.IsSatisfied(mobileAction, transferRequest)
            ? ValidationResult.Valid()
            : ValidationResult.Invalid(prerequisiteSpecification.LocalizedErrorMessage);
    }
}
