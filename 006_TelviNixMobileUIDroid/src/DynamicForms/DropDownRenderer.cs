/*
 * Renders a drop-down form field: it inflates the layout, sets the label and the required marker,
 * fills a DropdownComponent from the field's data source, and copies each selection back into the
 * field. It also sets scanning, barcode prefix and suffix on the control. When voice entry is
 * enabled, the label and drop-down are wrapped for voice input and registered under the field's
 * label. Finally the view is appended to the shared root layout.
 */
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.Droid.Widgets;
using TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.DynamicForms
{
    public class DropDownRenderer : IDynamicFormRenderer
    {
        public void Render(DynamicFormField formField, RenderParameters renderParameters)
        {
            // The factory sends only DropDownFormField instances here; any other type would give
            // null from the as cast and fail on the first property access.
            RenderDropDown(renderParameters.Context, formField as DropDownFormField, renderParameters);
        }

        private void RenderDropDown(BaseActivity context, DropDownFormField formField, RenderParameters renderParameters)
        {
            var dropDownView = context.LayoutInflater.Inflate(Resource.Layout.render_drop_down, null);

            var labelControl = dropDownView.FindViewById<TextView>(Resource.Id.drop_down_label);

            labelControl.Text = formField.Label;

            dropDownView.FindViewById<TextView>(Resource.Id.drop_down_required).SetVisibility(formField.IsRequired);


            var dropdown = dropDownView.FindViewById<DropdownComponent>(Resource.Id.drop_down_value);

            // The items are filled inside the data-source callback, and a null source becomes an
            // empty list. The saved selection is matched by Value. For example, a saved value "B"
            // among items "A" and "B" selects "B", while a value with no match leaves SelectedItem
            // null.
            formField.GetDataSource(ds =>
            {
                var items = (ds ?? Enumerable.Empty<OptionItem>()).Select(o => new DropdownItem
                {
                    DisplayText = o.Display,
                    Value = o.Value
                }).ToList();
                dropdown.Items = items;
                if (formField.SelectedItem != null)
                {
                    var selectedValue = formField.SelectedItem.Value;
                    dropdown.SelectedItem = items.FirstOrDefault(i => i.Value == selectedValue);
                }
                
            });

            // A "none" entry is offered only for optional fields, so a required field cannot be
            // cleared from the list.
            dropdown.ShowNoneOption = !formField.IsRequired;
            dropdown.EnableScanning = formField.SupportsScanning;
            dropdown.Label = formField.Label;
            dropdown.ScanItemType = Core.Specifications.ScanItemType.Item;
            dropdown.BarcodeOverridePrefix = formField.BarcodePrefix;
            dropdown.Suffix = formField.Suffix;
            // Choosing nothing or the none entry clears the field's selection. Any other choice
            // stores a new OptionItem that carries only the Value, not the display text.
            dropdown.OnItemSelected = (item) =>
            {
                if (item == null || item.IsNoneItem)
                {
                    formField.SelectedItem = null;
                }
                else
                {
                    formField.SelectedItem = new OptionItem
                    {
                        Value = item.Value
                    };
                }
            };

            ConfigureVoiceEntry(renderParameters, formField, labelControl, dropdown);

            renderParameters.Root.AddView(dropDownView);
        }

        /// <summary>
        /// The entry is added under the field's label with no validation type. Dictionary.Add
        /// throws ArgumentException if another field on the same form has already registered the
        /// same label.
        /// </summary>
        private static void ConfigureVoiceEntry(RenderParameters renderParameters, DropDownFormField formField, TextView labelControl, DropdownComponent dropdownValueControl)
        {
            if (renderParameters.IsVoiceEntryEnabled)
            {
                renderParameters.VoiceEnabledControlMap.Add(formField.Label, new LabelValueControlPair(
                    new VoiceEntryEnabledTextFieldLabel(labelControl),
                    new VoiceEntryEnabledDropdown(dropdownValueControl),
                    Mobile.Models.VoiceEntryFieldValidationTypes.None, null));
            }
        }
    }
}
