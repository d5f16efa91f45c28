/*
 * Builds Android input views for key fields and appends each one to a single LinearLayout. Render
 * picks a handler by the field's DataType. Text and number fields inflate an editable text row
 * that the activity binds to the field's Input. Date fields inflate a button that opens a picker
 * chosen from the format string, and Boolean and option-list fields become dropdowns. Date and
 * dropdown handlers write the user's choice back into the KeyField's Value, so the KeyField passed
 * in is the state shared between the view and the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Text;
using Android.Widget;
using ServiceStack;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class KeyFieldRenderer
    {
        /// <summary>
        /// Maps each supported DataType to its handler, and Date and DateOnly both go to
        /// RenderDate. A DataType missing from this map makes Render throw KeyNotFoundException
        /// from the dictionary indexer.
        /// </summary>
        private readonly Dictionary<DataType, Action<KeyField>> renderDictionary;
        private readonly BaseActivity activity;
        private readonly LinearLayout layout;
        /// <summary>
        /// Resolved once in the constructor, and its Default becomes the earliest selectable date
        /// in every date picker.
        /// </summary>
        private readonly ICustomAssetInfoMinimumDate customAssetInfoMinimumDate;

        public KeyFieldRenderer(BaseActivity activity, LinearLayout layout)
        {
            this.activity = activity;
            this.layout = layout;
            this.customAssetInfoMinimumDate = IoC.Resolve<ICustomAssetInfoMinimumDate>();
            this.renderDictionary = new Dictionary<DataType, Action<KeyField>>
            {
                { DataType.Boolean, RenderBoolean },
                { DataType.Date, RenderDate },
                { DataType.DateOnly, RenderDate },
                { DataType.Decimal, RenderDecimal },
                { DataType.Integer, RenderInteger },
                { DataType.OptionList, RenderOptionList },
                { DataType.String, RenderString }
            };
        }

        public void Render(KeyField keyField)
        {
            // Each call inflates and appends one new view, so calling it twice for the same field
            // adds two rows bound to the same KeyField.
            this.renderDictionary[keyField.DataType](keyField);
        }

        private void RenderString(KeyField keyField)
        {
            this.RenderEditText(keyField, InputTypes.ClassText);
        }

        private void RenderDecimal(KeyField keyField)
        {
            // The decimal flag lets the keyboard accept a decimal point, while RenderInteger uses
            // the number class alone.
            this.RenderEditText(keyField, InputTypes.NumberFlagDecimal | InputTypes.ClassNumber);
        }

        private void RenderInteger(KeyField keyField)
        {
            this.RenderEditText(keyField, InputTypes.ClassNumber);
        }

        private void RenderEditText(KeyField keyField, InputTypes inputType)
        {
            // Inflated with no parent, so the row only becomes visible when AddView appends it at
            // the end of the method.
            var view = ((Android.App.Activity)this.activity).LayoutInflater.Inflate(Resource.Layout.KeyFieldText, null);
            var editText = view.FindViewById<ClearableEditText>(Resource.Id.KeyFieldText);
            var label = view.FindViewById<TextView>(Resource.Id.KeyFieldTextLabel);
            
            label.Text = keyField.Label;

            editText.InputType = inputType;
            // Unlike the date and dropdown renderers, this path never touches keyField.Value and
            // leaves the link to keyField.Input to the activity's binding.
            this.activity.BindInput(editText, keyField.Input);
            editText.SetCursorAtEnd();
            
            this.layout.AddView(view);
        }

        private void RenderDate(KeyField keyField)
        {
            // The kind comes from the format string alone. Year kinds throw NotSupportedException
            // and unrecognised kinds throw ArgumentException, both before any view is added to the
            // layout.
            switch (keyField.FormatString.GetDateKindFromFormatString())
            {
                case DateKind.DateTime:
                    this.RenderFullDate(keyField);
                    return;
                case DateKind.MonthYear:
                    this.RenderMonthYear(keyField);
                    return;
                case DateKind.WeekYear:
                    this.RenderWeekYear(keyField);
                    return;
                case DateKind.Year:
                    throw new NotSupportedException($"FormatString {keyField.FormatString} not supported at this time.");
                default:
                    throw new ArgumentException($"Unknown FormatString {keyField.FormatString}");
            }
        }

        private void RenderFullDate(KeyField keyField)
        {
            var view = ((Android.App.Activity)this.activity).LayoutInflater.Inflate(Resource.Layout.KeyFieldDateButton, null);
            var text = view.FindViewById<TextView>(Resource.Id.KeyFieldDateButton);

            // The stored value is parsed as invariant culture but shown in the current culture. If
            // parsing yields null, the null-conditional passes null and the button text stays
            // empty.
            this.SetDataText(keyField.Label, keyField.Value.ParseAsInvariantDateTime()?.ToShortDateStringZero(CultureInfo.CurrentCulture), view);

            text.Click += (sender, args) =>
            {
                // The picker opens on the stored date, or on the current time when the field has
                // no value yet.
                var value = keyField.Value.HasValue() ? keyField.Value.ParseAsInvariantDateTime() : DateTime.Now;
                // The range runs from the configured minimum date to now, so a future date cannot
                // be picked.
                var fragment = new DatePickerFragment(keyField.Label, value, date =>
                {
                    // The value is stored in invariant culture so the next
                    // ParseAsInvariantDateTime reads it back, while the label uses the user's
                    // culture.
                    keyField.Value = date.ToShortDateStringZero(CultureInfo.InvariantCulture);
                    sender.CastAs<TextView>().Text = date.ToShortDateStringZero(CultureInfo.CurrentCulture);
                }, minDate: customAssetInfoMinimumDate.Default, maxDate: DateTime.Now);
                fragment.Show(this.activity.SupportFragmentManager, "datePicker");
            };

            this.layout.AddView(view);
        }

        private void RenderMonthYear(KeyField keyField)
        {
            var view = ((Android.App.Activity)this.activity).LayoutInflater.Inflate(Resource.Layout.KeyFieldDateButton, null);
            var text = view.FindViewById<TextView>(Resource.Id.KeyFieldDateButton);


            // Unlike RenderFullDate, the parsed date is converted to a month-year result before
            // formatting, and only that conversion's null is guarded.
            this.SetDataText(keyField.Label, keyField.Value.ParseAsInvariantDateTime().ToMonthYear()?.ToShortDateString(), view);

            text.Click += (sender, args) =>
            {
                var value = keyField.Value.HasValue() ? keyField.Value.ParseAsInvariantDateTime() : DateTime.Now;
                var fragment = new MonthYearPickerFragment(keyField.Label, value.ToMonthYear(), result =>
                {
                    // The picker result is turned back into a date and stored with
                    // ToDynamicFormStringValue, not the invariant short date string that
                    // RenderFullDate writes.
                    keyField.Value = result.ToDate().ToDynamicFormStringValue();
                    sender.CastAs<TextView>().Text = result.ToShortDateString();
                }, minDate: customAssetInfoMinimumDate.Default, maxDate: DateTime.Now);
                fragment.Show(this.activity.SupportFragmentManager, "monthYearPicker");
            };

            this.layout.AddView(view);
        }

        private void RenderWeekYear(KeyField keyField)
        {
            var view = ((Android.App.Activity)this.activity).LayoutInflater.Inflate(Resource.Layout.KeyFieldDateButton, null);
            var text = view.FindViewById<TextView>(Resource.Id.KeyFieldDateButton);

            // Same flow as RenderMonthYear, with a week-year result shown through ToDisplayString.
            this.SetDataText(keyField.Label, keyField.Value.ParseAsInvariantDateTime().ToWeekYear()?.ToDisplayString(), view);

            text.Click += (sender, args) =>
            {
                var value = keyField.Value.HasValue() ? keyField.Value.ParseAsInvariantDateTime() : DateTime.Now;
                // value.ToWeekYear() sets the picker's starting week from the stored date, or from
                // today.
                var fragment = new WeekYearPickerFragment(keyField.Label, value.ToWeekYear(), result =>
                {
                    keyField.Value = result.ToDate().ToDynamicFormStringValue();
                    sender.CastAs<TextView>().Text = result.ToDisplayString();
                }, minDate: customAssetInfoMinimumDate.Default, maxDate: DateTime.Now);
                fragment.Show(this.activity.SupportFragmentManager, "weekYearPicker");
            };

            this.layout.AddView(view);
        }

        private void RenderOptionList(KeyField keyField)
        {
            // Each option stores ValueToStore and shows DisplayName, so the KeyField keeps the
            // stored value and never the visible text.
            var items = keyField.Options.Select(o => new DropdownItem
            {
                Value = o.ValueToStore, DisplayText = o.DisplayName
            }).ToList();

            this.RenderDropdown(keyField, items);
        }


        private void RenderBoolean(KeyField keyField)
        {
            // Booleans are kept as the strings "1" and "0", shown with localized Yes and No
            // labels.
            var items = new List<DropdownItem>
            {
                new DropdownItem { DisplayText = LocalizableStrings.Yes, Value = "1"},
                new DropdownItem { DisplayText = LocalizableStrings.No, Value = "0"}
            };

            this.RenderDropdown(keyField, items);
        }

        private void RenderDropdown(KeyField keyField, List<DropdownItem> items)
        {
            var view = ((Android.App.Activity)this.activity).LayoutInflater.Inflate(Resource.Layout.KeyFieldDropdown, null);
            var dropdown = view.FindViewById<DropdownComponent>(Resource.Id.KeyFieldDropdown);
            dropdown.Items = items;

            var label = view.FindViewById<TextView>(Resource.Id.KeyFieldDropdownLabel);
            label.Text = keyField.Label;

            if (keyField.Value.HasValue())
            {
                // The match ignores case. When no item matches the stored value, FirstOrDefault
                // returns null and that null is assigned as the selection.
                dropdown.SelectedItem = items.FirstOrDefault(i => i.Value.EqualsIgnoreCase(keyField.Value));
            }

            dropdown.Label = keyField.Label;
            dropdown.OnItemSelected = item =>
            {
                // A null or "none" selection sets Value to null, so clearing the dropdown removes
                // an earlier answer.
                if (item == null || item.IsNoneItem)
                {
                    keyField.Value = null;
                    return;
                }

                keyField.Value = item.Value;
            };

            this.layout.AddView(view);
        }

        /// <summary>
        /// Used by the three date renderers. Both ids belong to the KeyFieldDateButton layout, so
        /// the view passed in must be inflated from it.
        /// </summary>
        private void SetDataText(string label, string value, Android.Views.View view)
        {
            var tvLabel = view.FindViewById<TextView>(Resource.Id.KeyFieldDateButtonLabel);
            var tvValue = view.FindViewById<TextView>(Resource.Id.KeyFieldDateButton);
            tvLabel.Text = label;
            tvValue.Text = value;
        }
    }
}
