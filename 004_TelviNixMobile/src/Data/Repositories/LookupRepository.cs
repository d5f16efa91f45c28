/*
 * Reads lookup data from the local SQLite database: action pages with their actions, locales,
 * localized validation messages, form field options and single actions. Action pages are built by
 * loading every action row once, then, for each page, reading its page items and matching each
 * item to an action from that in-memory list. Each public method opens its own connection through
 * the database manager and disposes it before returning. Validation messages fall back to the
 * locale with the lowest id when the requested locale has no usable text.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using SQLite;

namespace TelviNix.Mobile.Data.Repositories
{
    public class LookupRepository
    {
        private readonly IDatabaseManager databaseManager;

        public LookupRepository(IDatabaseManager databaseProvider)
        {
            databaseManager = databaseProvider;
        }
        
        /// <summary>
        /// The action table is read once, up front, and reused for every page, so matching page
        /// items to actions costs no further queries. Each page still opens its own connection to
        /// read its items.
        /// </summary>
        public List<MobileActionPage> GetMobileActionPages()
        {
            var actionLookup = GetActionTableRows();

            using (var connection = databaseManager.ConnectionFor<ActionPageTable>())
            {
                // The rows are fetched first so that the mapping, which makes further queries,
                // runs in memory over the loaded list.
                return connection.Table<ActionPageTable>()
                    .ToList()
                    .Select(row => MapMobileActionPage(row, actionLookup))
                    .ToList();
            }
        }

        public List<Locale> GetLocales()
        {
            List<Locale> locales;
            using (var connection = databaseManager.ConnectionFor<LocaleTable>())
            {
                locales = connection.Table<LocaleTable>()
                    .ToList()
                    .Select(l => new Locale
                    {
                        Id = l.Id,
                        Description = l.Description,
                        Name = l.Name
                    })
                    .ToList();
            }

            return locales;
        }

        /// <summary>
        /// Example: for locale 3 with no text, where locale 1 has the lowest id, the method calls
        /// itself once with 1. In that call the default equals the requested id, so a second miss
        /// returns null and the recursion stops after one retry.
        /// </summary>
        public ValidationMessage GetValidationMessageForLocaleOrDefault(MessageTypes type, int localeId)
        {
            using (var connection = databaseManager.ConnectionFor<ValidationMessageTable>())
            {
                // SingleOrDefault throws if more than one row shares this message type and locale.
                var message = connection.Table<ValidationMessageTable>()
                    .Where(vm => vm.MessageType == (int)type && vm.LocaleId == localeId)
                    .ToList()
                    .Select(vm => new ValidationMessage
                    {
                        Id = vm.Id,
                        LocaleId = vm.LocaleId,
                        Message = vm.Message,
                        MessageType = type
                    }).SingleOrDefault();

                // found it
                if (message != null && message.Message.HasValue()) return message;

                // if we haven't found it, see if the default language is different and retry
                var defaultLocale = GetLocales().OrderBy(l => l.Id).First();
                // GetLocales().First() throws if the locale table is empty.
                if (defaultLocale.Id != localeId)
                {
                    return GetValidationMessageForLocaleOrDefault(type, defaultLocale.Id);
                }

                // couldn't find a translation for the message
                return null;
            }
        }

        /// <summary>
        /// Returns (option id, display name) pairs for a custom asset info type. When the action
        /// has rows in the allowed-options table for this type, only those options are kept.
        /// Example: if the type has options 1, 2 and 3 and the action allows only 2, the result is
        /// just option 2. If the action has no rows, all three options are returned.
        /// </summary>
        public List<KeyValuePair<int, string>> GetFormFieldOptionsFor(int actionId, int typeId)
        {
            using (var connection = databaseManager.ConnectionFor<CustomAssetInfoOptionTable>())
            {
                var options = connection.Table<CustomAssetInfoOptionTable>().Where(caio => caio.TypeId == typeId).ToList();
                var allowedIds = connection.Table<ActionToCustomAssetInfoOptionsTable>().Where(otifa => otifa.CustomAssetInfoTypeId == typeId && otifa.ActionId == actionId).ToList();
                var allowedOptionIds = allowedIds.Select(opt => opt.CustomAssetInfoOptionId).ToList();

                if (allowedOptionIds.Any())
                {
                    options = options.Where(o => allowedOptionIds.Contains(o.Id)).ToList();
                }

                var values = options.Select(option => new KeyValuePair<int, string>(option.Id, option.DisplayName)).ToList();

                return values;
            }
        }

        private List<ActionTable> GetActionTableRows()
        {
            using (var connection = databaseManager.ConnectionFor<ActionTable>())
            {
                return connection.Table<ActionTable>().ToList();
            }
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
            using (var connection = databaseManager.ConnectionFor<ActionPageItemTable>())
            {
                return connection.Table<ActionPageItemTable>()
                    .Where(row => row.PageId == pageId)
                    .ToList()
                    .Select(row => MapMobileAction(row, actionLookup))
                    .ToList();
            }
        }

        private MobileAction MapMobileAction(ActionPageItemTable row, List<ActionTable> actionLookup)
        {
            // Single throws if the page item names an action id that is absent from the lookup, or
            // that appears more than once.
            var actionRecord = actionLookup.Single(a => a.Id == row.ActionId);
            return MapActionToMobileAction(actionRecord, row.PagePosition);
        }

        /// <summary>
        /// Shared by page mapping and direct lookup. Only the page position comes from outside the
        /// action row.
        /// </summary>
        private MobileAction MapActionToMobileAction(ActionTable action, int pagePosition)
        {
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
                GenericConfigJson = action.GenericConfigJson
            };
        }

        public MobileAction GetMobileActionById(int actionId)
        {
            using (var connection = databaseManager.ConnectionFor<ActionTable>())
            {
                var action = connection.Table<ActionTable>().SingleOrDefault(a => a.Id == actionId);
                // A 0 position is used because an action fetched by id alone has no page context.
                // A missing id gives null instead of an exception.
                return action != null ? MapActionToMobileAction(action, 0) : null;
            }
        }

        public bool ActionExists(int actionId)
        {
            using (var connection = databaseManager.ConnectionFor<ActionTable>())
            {
                var action = connection.Table<ActionTable>().SingleOrDefault(a => a.Id == actionId);
                return action != null;
            }
        }
    }
}
