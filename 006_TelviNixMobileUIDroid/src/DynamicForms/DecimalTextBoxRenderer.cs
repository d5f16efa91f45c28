/*
 * Builds the Android view for a decimal form field and adds a unit-of-measure picker when the
 * field needs one. The base text-box setup draws the input. The unit controls are added only when
 * the device config enables units of measure, the field has a unit type, and the repository
 * returns at least one unit of that type. A field with no unit is first given the type's default.
 * After that, tapping the unit icon or its label opens a modal search list, writes the chosen unit
 * back to the field, and refreshes the label with the unit code or a localized prompt.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.DynamicForms
{
    public class DecimalTextBoxRenderer : BaseTextBoxRenderer
    {
        /// <summary>
        /// All three dependencies are resolved from the IoC container once, in the constructor;
        /// deviceConfig is the configuration that is current at that moment.
        /// </summary>
        private readonly DeviceConfig deviceConfig;
        private readonly UnitOfMeasureRepository unitOfMeasureRepository;
        private readonly INavigationProvider navigationProvider;

        public DecimalTextBoxRenderer()
            : base()
        {
            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            this.unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
            this.navigationProvider = IoC.Resolve<INavigationProvider>();
        }

        protected override bool LimitToDecimal => true;

        protected override Android.Views.View CreateView(DynamicFormField formField, RenderParameters renderParameters)
        {
            var decimalFormField = formField.CastAs<DecimalFormField>();
            var view = this.CreateTextBoxView(renderParameters.Context, decimalFormField, renderParameters);
            // When units of measure are disabled or the field has no unit type, the plain text box
            // from CreateTextBoxView is returned with no unit controls wired.
            if (deviceConfig.EnableUnitsOfMeasure)
            {
                if (decimalFormField.UnitOfMeasureTypeId.HasValue)
                {
                    var unitsOfMeasure = unitOfMeasureRepository.GetAllByType(decimalFormField.UnitOfMeasureTypeId.Value);

                    // A unit type with no units returns the text box early, so the icon and label
                    // keep their layout visibility and get no click handlers.
                    if (unitsOfMeasure.None())
                    {
                        return view;
                    }

                    // A missing unit is filled with the type's default before the label is set; if
                    // that lookup also yields null, the label falls back to the prompt text.
                    if (decimalFormField.UnitOfMeasure == null)
                    {
                        decimalFormField.UnitOfMeasure = unitOfMeasureRepository.GetDefaultUnitOfMeasure(decimalFormField.UnitOfMeasureTypeId.Value);
                    }

                    // Both controls are looked up in the view returned by CreateTextBoxView, so
                    // that layout must contain these ids.
                    var btn = view.FindViewById<ImageView>(Resource.Id.not_uom_btn)!;
                    var entryBtn = view.FindViewById<TextView>(Resource.Id.not_uom_entry);
                    
                    // Each handler waits for the modal to finish and then repaints the label; on
                    // cancel, UomClicked leaves the field unchanged, so the label just shows the
                    // same code again.
                    btn.Click += async (sender, args) =>
                    {
                        await this.UomClicked(decimalFormField, renderParameters.Context, unitsOfMeasure);
                        entryBtn.Text = decimalFormField?.UnitOfMeasure?.Code ?? LocalizableStrings.UnitOfMeasurePrompt;
                    };
                    entryBtn.Click += async (sender, args) =>
                    {
                        await this.UomClicked(decimalFormField, renderParameters.Context, unitsOfMeasure);
                        entryBtn.Text = decimalFormField?.UnitOfMeasure?.Code ?? LocalizableStrings.UnitOfMeasurePrompt;
                    };

                    // Initial label text: for example, a field whose unit code is "kg" shows "kg",
                    // and a field with no unit shows the localized prompt.
                    entryBtn.Text = decimalFormField?.UnitOfMeasure?.Code ?? LocalizableStrings.UnitOfMeasurePrompt;
                    btn.SetVisibility(true);
                    entryBtn.SetVisibility(true);
                }
            }
            return view;
        }

        /// <summary>
        /// Offers the unit list as selectable items with the field's current unit preselected, and
        /// shows the SelectItem view modally through the navigation provider, using the activity as
        /// the adapter. The field is only overwritten when a non-null item comes back.
        /// </summary>
        private async Task UomClicked(DecimalFormField formField, TelviNix.Mobile.UI.Adapters.IAdapter adapter, List<UnitOfMeasure> unitsOfMeasure)
        {
            var options = new SearchOptions
            {
                Label = LocalizableStrings.ViewTitleSelectUnitOfMeasure,
                SearchType = SearchType.CustomList,
                SearchPlaceholder = LocalizableStrings.PlaceholderSearchUnitsOfMeasure,
                NoDataMessage = LocalizableStrings.SearchUnitsOfMeasureNoDataMessage,
                Items = ((IEnumerable<ISelectableItem>)unitsOfMeasure).ToList(),
                SelectedItem = formField.UnitOfMeasure,
            };

            var result = await navigationProvider.ShowModalAsync<SelectItemResult<UnitOfMeasure>>(
                adapter,
                TelviNix.Mobile.Infrastructure.Interfaces.MobileViews.SelectItem,
                options
            );

            if (result?.Item == null)
            {
                return;
            }

            formField.UnitOfMeasure = result.Item;
        }
    }
}
