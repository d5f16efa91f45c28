/*
 * Describes an action whose extra data-entry screens come from a comma-separated AdditionalScreens
 * string on the MobileAction. The string is parsed on demand into SimpleActionAdditionalScreen
 * items, and the Collects properties query those items by screen type. Saving passes the action
 * and the session's default location id to RecordsService. Each SimpleActionAdditionalScreen maps
 * its type to a MobileViews value and turns an optional filter into a key and value pair.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions {
    public enum SimpleActionScreenType { ProductCode, Ownership, UseState, Location }

    public class SimpleAction : EnterAssetsAction {
        readonly RecordsService service;
        readonly IPreferencesManager preferencesManager;
        readonly bool isSavedWithNoAssets;
        /// <summary>
        /// The Lazy stores the iterator that GetAdditionalScreens returns, not a list, so each Any
        /// call in the Collects properties runs the parse again over the captured
        /// action.AdditionalScreens text.
        /// </summary>
        readonly Lazy<IEnumerable<SimpleActionAdditionalScreen>> getAdditionalScreens;

        public SimpleAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService) {
            service = IoC.Resolve<RecordsService>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            isSavedWithNoAssets = action.IsSavedWithNoAssets;
            getAdditionalScreens = new Lazy<IEnumerable<SimpleActionAdditionalScreen>>(() => {
                return GetAdditionalScreens(action.AdditionalScreens);
            });
        }

        public override EnterAssetsOptions EnterAssetsOptions {
            get {
                return new EnterAssetsOptions(); // No action options
            }
        }

        /// <summary>
        /// Entering assets is blocked only for actions flagged as saved with no assets. Every other
        /// step, and EnterAssets for other actions, is left to the base class.
        /// </summary>
        public override bool CanNavigateTo(WorkflowStep step) {
            if (step.View == Infrastructure.Interfaces.MobileViews.EnterAssets) {
                return !isSavedWithNoAssets;
            }

            return base.CanNavigateTo(step);
        }

        public bool CollectsProductCode { get { return AdditionalScreens.Any(s => s.Type == SimpleActionScreenType.ProductCode); } }

        public bool CollectsOwnership { get { return AdditionalScreens.Any(s => s.Type == SimpleActionScreenType.Ownership); } }

        public bool CollectsUseState { get { return AdditionalScreens.Any(s => s.Type == SimpleActionScreenType.UseState); } }

        public bool CollectsLocation { get { return AdditionalScreens.Any(s => s.Type == SimpleActionScreenType.Location); } }

        public override async Task SaveAsync(ServerConfiguration serverConfig) {
            // A session without a default location sends 0 as the location id.
            var currentLocationId = preferencesManager.AuthenticationSession.DefaultLocationTId ?? 0;
            await service.CreateSimpleActionRecord(this, currentLocationId);
        }

        /// <summary>
        /// Lowercases the whole string and splits it on commas, and an entry may carry a filter in
        /// brackets. For example, Locations(North),UseState yields Location with filter north, then
        /// UseState with no filter. Entries matching none of the four names are skipped, including
        /// those with a leading space. Input rejected by DoesNotHaveValue yields nothing.
        /// </summary>
        public static IEnumerable<SimpleActionAdditionalScreen> GetAdditionalScreens(string additionalScreens) {
            if (additionalScreens.DoesNotHaveValue()) {
                yield break;
            }

            var screenStrings = additionalScreens.ToLower().Split(',');

            foreach (var fullScreenString in screenStrings) {
                var screenString = fullScreenString;
                string filterString = null;

                var i = fullScreenString.IndexOf('(');

                if (i > -1) {
                    // Everything after the first opening bracket becomes the filter, with all
                    // trailing closing brackets trimmed off, and the name is the text before the
                    // bracket.
                    filterString = fullScreenString.Substring(i + 1).TrimEnd(')');
                    screenString = fullScreenString.Substring(0, i);
                }
                
                // TrimEnd removes every trailing s, so location, locations and locationss all
                // match. The filter was lowercased along with the name.
                screenString = screenString.TrimEnd('s'); // Allow some generosity with the naming

                switch (screenString) {
                    case "productcode":
                        yield return new SimpleActionAdditionalScreen() { Type = SimpleActionScreenType.ProductCode, FilterString = filterString };
                        break;
                    case "ownership":
                        yield return new SimpleActionAdditionalScreen() { Type = SimpleActionScreenType.Ownership, FilterString = filterString };
                        break;
                    case "usestate":
                        yield return new SimpleActionAdditionalScreen() { Type = SimpleActionScreenType.UseState, FilterString = filterString };
                        break;
                    case "location":
                        yield return new SimpleActionAdditionalScreen() { Type = SimpleActionScreenType.Location, FilterString = filterString };
                        break;
                }
            }
        }

        IEnumerable<SimpleActionAdditionalScreen> AdditionalScreens { get { return getAdditionalScreens.Value; } }
    }

    public class SimpleActionAdditionalScreen {
        private readonly Dictionary<SimpleActionScreenType, Infrastructure.Interfaces.MobileViews> viewDictionary;

        public SimpleActionScreenType Type { get; set; }

        public string FilterString { get; set; }

        /// <summary>
        /// The constructor adds all four screen types, so any defined Type resolves. The map is
        /// rebuilt for each instance.
        /// </summary>
        public MobileViews MobileView { get { return viewDictionary[Type]; } }

        /// <summary>
        /// With a filter, the key is the type name followed by Filter, for example LocationFilter
        /// paired with the filter text. Without a filter, both parts are null.
        /// </summary>
        public (string, string) ActionOption {
            get {
                if (FilterString.HasValue()) {
                    return ($"{Type}Filter", FilterString);
                }

                return (null, null);
            }
        }

        public SimpleActionAdditionalScreen() {
            viewDictionary = new Dictionary<SimpleActionScreenType, Infrastructure.Interfaces.MobileViews>();
            viewDictionary.Add(SimpleActionScreenType.Location,   Infrastructure.Interfaces.MobileViews.SelectLocation);
            viewDictionary.Add(SimpleActionScreenType.Ownership,  Infrastructure.Interfaces.MobileViews.SelectOwnership);
            viewDictionary.Add(SimpleActionScreenType.ProductCode,Infrastructure.Interfaces.MobileViews.SelectProductCode);
            viewDictionary.Add(SimpleActionScreenType.UseState,   Infrastructure.Interfaces.MobileViews.SelectUseState);
        }
    }
}
