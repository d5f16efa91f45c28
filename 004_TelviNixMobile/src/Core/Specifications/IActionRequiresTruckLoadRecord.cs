/*
 * Decides whether an asset needs a truck load record for an action.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications;

public interface IActionRequiresTruckLoadRecord
{
    bool IsSatisfiedBy(Asset assetEntry, IAction action);
}
