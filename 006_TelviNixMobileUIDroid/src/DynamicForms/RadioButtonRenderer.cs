/*
 * Renders a single-choice field as a list of options inside an inflated row, then adds that row to
 * the form root. The option list arrives through the field's data-source callback. That callback
 * builds the adapter, restores any earlier choice and sizes the list to its full content height. A
 * tap on an option checks that row and stores its position in the field's SelectedIndex. When
 * voice entry is on, the label and list are also registered in the voice control map under the
 * field's label.
 */
using System.Linq;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry;
using TelviNix.Mobile.UI.ViewModels;
using static TelviNix.Mobile.Extensions.GenericExtensions;

namespace TelviNix.Mobile.UI.Droid.DynamicForms;

public class RadioButtonRenderer : IDynamicFormRenderer
{
    public void Render(DynamicFormField formField, RenderParameters renderParameters)
    {
        RenderRadioButton(renderParameters.Context, formField.CastAs<RadioButtonFormField>(), renderParameters);
    }

    private void RenderRadioButton(BaseActivity context, RadioButtonFormField formField, RenderParameters renderParameters)
    {
        var view = context.LayoutInflater.Inflate(TelviNix.Mobile.UI.Droid.Resource.Layout.DetailPageRadioButtonListItem, null);
        var valueControl = view.FindViewById<ListView>(TelviNix.Mobile.UI.Droid.Resource.Id.Value);
        var labelControl = view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Label);

        view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Label).Text = formField.Label;
        view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Required).SetVisibility(formField.IsRequired);
        labelControl.Text = formField.Label;

        // Everything that needs the options (adapter, restored selection, height) runs inside this
        // callback, because only here are the options known.
        formField.GetDataSource(ds =>
        {
            // A null data source becomes an empty list, so the adapter is still built and the list
            // measures to padding height only.
            var dataSource = ds ?? Enumerable.Empty<OptionItem>();
            valueControl.Adapter = new StringAdapter(context, dataSource.Select(v => v.Display).ToList());
            // The previous choice is restored only if the field was set and holds a non-negative
            // index.
            if (formField.HasBeenSet)
            {
                var index = formField.SelectedIndex;
                if (index >= 0)
                {
                    valueControl.SetItemChecked(index, true);
                }
            }
            SetListViewHeightBasedOnChildren(context, valueControl);
        });
            
        // Checking the row here keeps the visible check mark and the field's SelectedIndex on the
        // same position.
        valueControl.ItemClick += (_, eventArgs) =>
        {
            var selectedIndex = eventArgs.Position;
            valueControl.SetItemChecked(selectedIndex, true);

            formField.SelectedIndex = selectedIndex;
        };

        ConfigureVoiceEntry(renderParameters, formField, labelControl, valueControl);

        renderParameters.Root.AddView(view);
    }

    private static void ConfigureVoiceEntry(RenderParameters renderParameters, RadioButtonFormField formField, TextView labelControl, ListView listViewValueControl)
    {
        if (renderParameters.IsVoiceEntryEnabled)
        {
            // The entry is keyed by the field's label and pairs voice-capable wrappers around the
            // label and the list.
            renderParameters.VoiceEnabledControlMap.Add(formField.Label, new LabelValueControlPair(new VoiceEntryEnabledTextFieldLabel(labelControl), new VoiceEntryEnabledListView(listViewValueControl)));
        }
    }

    /// <summary>
    /// Measures each adapter row at the full screen width with no height limit, then adds padding
    /// and dividers. For example, 3 rows of 50 px, padding 8 and 8, and a divider of 2 give
    /// 8+8+2+150 = 168, plus 2×2 = 172. With no rows, the result is 8+8+2−2 = 16.
    /// </summary>
    private void SetListViewHeightBasedOnChildren(BaseActivity context, ListView listView)
    {
        // An unset adapter leaves the height unchanged.
        if (listView.Adapter is null)
        {
            return;
        }

        var totalHeight = listView.PaddingTop + listView.PaddingBottom + listView.DividerHeight;
        for (var i = 0; i < listView.Count; i++)
        {
            var listItem = listView.Adapter.GetView(i, null, listView);
            if (listItem.GetType() == typeof(ViewGroup))
            {
                listItem.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            }
            listItem.Measure(View.MeasureSpec.MakeMeasureSpec(context.GetScreenWidth(), MeasureSpecMode.Exactly), (int)MeasureSpecMode.Unspecified);
            totalHeight += listItem.MeasuredHeight;
        }

        // The height is written straight into the existing layout parameters object.
        var layoutParameters = listView.LayoutParameters;
        layoutParameters.Height = totalHeight + (listView.DividerHeight * (listView.Count - 1));
    }
}
