/*
 * Reads action pages, locales, validation messages and form field options from the reference
 * database and maps table rows into app models. Page loading fetches every action row once. For
 * each page it then queries that page's items and resolves each item's action from the in-memory
 * list, so the list must hold every action an item points at. Validation messages fall back to the
 * lowest-id locale, and field options can be narrowed per action.
 */
using System.Linq.Expressions;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class LookupRepository : BaseRepository
{
    public LookupRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    /// <summary>
    /// Loading all actions up front lets each page item be matched in memory instead of running one
    /// action query per item.
    /// </summary>
    public List<MobileActionPage> GetMobileActionPages()
    {
        List<ActionTable> actionLookup = GetActionTableRows();

        return GetList<ActionPageTable>()
            .Select(row => MapMobileActionPage(row, actionLookup))
            .ToList();
    }

    public List<Locale> GetLocales()
    {
        return GetList<LocaleTable>()
            .Select(l => new Locale { Id = l.Id, Description = l.Description, Name = l.Name })
            .ToList();
    }

    /// <summary>
    /// Example: locale 3 has no message of the given type and locale 1 has the lowest id, so the
    /// method calls itself with 1. If locale 1 also has no message, first equals localeId and null
    /// is returned, which ends the recursion. SingleOrDefault throws when more than one row matches
    /// the same type and locale.
    /// </summary>
    public ValidationMessage GetValidationMessageForLocaleOrDefault(MessageTypes type, int localeId)
    {
        ValidationMessage validationMessage = GetList<ValidationMessageTable>(vm => vm.MessageType == (int)type && vm.LocaleId == localeId)
            .Select(vm => new ValidationMessage { Id = vm.Id, LocaleId = vm.LocaleId, Message = vm.Message, MessageType = type })
            .SingleOrDefault();

        if (validationMessage != null && validationMessage.Message.HasValue())
        {
            return validationMessage;
        }

        // First throws when the locale table is empty.
        var first = GetLocales().OrderBy(l => l.Id).First().Id;

        return first != localeId
            ? GetValidationMessageForLocaleOrDefault(type, first)
            : null;
    }

    public List<CustomAssetInfoOption> GetFormFieldOptionsFor(int actionId, int typeId)
    {
        // Example: the type has options 1, 2 and 3 and the action maps only option 2, so only
        // option 2 is returned. With no mapping rows for the action, all three are returned.
        List<CustomAssetInfoOptionTable> lookup = GetList<CustomAssetInfoOptionTable>(caio => caio.TypeId == typeId);
        List<ActionToCustomAssetInfoOptionsTable> actionToOptions = GetList<ActionToCustomAssetInfoOptionsTable>(atcaio => atcaio.CustomAssetInfoTypeId == typeId && atcaio.ActionId == actionId);

        List<int> allowedOptionIds = actionToOptions.Select(opt => opt.CustomAssetInfoOptionId).ToList();
        if (allowedOptionIds.Any())
        {
            lookup = lookup.Where(o => allowedOptionIds.Contains(o.Id)).ToList();
        }

        return lookup.OrderBy(o => o.SortOrder).ThenBy(o => o.DisplayName).Select(CustomAssetInfoOptionsRepository.ConvertFromTable).ToList();
    }

    #region Private Implementation

    private List<ActionTable> GetActionTableRows()
    {
        return GetList<ActionTable>();
    }

    private MobileActionPage MapMobileActionPage(ActionPageTable row, List<ActionTable> actionLookup)
    {
        return new MobileActionPage
        {
            TId = row.Id,
            Name = row.LocalizedName,
            PageNumber = row.PageNumber,
            Actions = GetMobileActionsForPage(row.Id, actionLookup)
        };
    }

    private List<MobileAction> GetMobileActionsForPage(int pageId, List<ActionTable> actionLookup)
    {
        return GetList<ActionPageItemTable>(row => row.PageId == pageId)
            .Select(row => MapMobileAction(row, actionLookup))
            .ToList();
    }

    private MobileAction MapMobileAction(ActionPageItemTable row, List<ActionTable> actionLookup)
    {
        // Single throws if the item's action id is absent from the preloaded list or appears in it
        // more than once.
        ActionTable action = actionLookup.Single(a => a.Id == row.ActionId);
        return MapActionToMobileAction(action, row.PagePosition);
    }

    private MobileAction MapActionToMobileAction(ActionTable action, int pagePosition)
    {
        // A stored AllowedStatusesForLookup of "1,4" becomes statuses 1 and 4 cast to AssetStatus,
        // an empty value becomes null, and a non-numeric entry makes int.Parse throw.
        // PrintTemplateType gets Thermal as the alternative passed to NullOr.
        return new MobileAction
        {
            TId = action.Id,
            Name = action.Name,
            PagePosition = pagePosition,
            CanSaveWithNoAssets = action.CanSaveWithNoAssets,
            IsSavedWithNoAssets = action.IsSavedWithNoAssets,
            SupportsContainers = action.SupportsContainers,
            AdditionalScreens = action.AdditionalScreens,
            TransferActionId = action.TransferActionId,
            GenericConfigJson = action.GenericConfigJson,
            AllowedStatusesForLookup = action.AllowedStatusesForLookup.HasValue() ? action.AllowedStatusesForLookup.Split(',').Select(s => (AssetStatus)int.Parse(s)).ToList() : null,
            PrintTemplate = action.PrintTemplate,
            PrintTemplateType = action.PrintTemplateType.NullOr(ptt => (PrintTemplateTypes)ptt, PrintTemplateTypes.Thermal),
        };
    }

    public MobileAction GetMobileActionById(int actionId)
    {
        ActionTable action = GetSingleItem<ActionTable>(a => a.Id == actionId);
        // Page position 0 is used because the action is read on its own rather than through a page
        // item. A missing action gives null.
        return action == null ? null : MapActionToMobileAction(action, 0);
    }

    public bool ActionExists(int actionId)
    {
        return GetSingleItem<ActionTable>(a => a.Id == actionId) != null;
    }

    #endregion
}
