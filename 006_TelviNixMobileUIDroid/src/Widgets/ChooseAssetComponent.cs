/*
 * A list widget for picking one asset from search results, with an add-new button, warning and
 * error labels, and a temp-tag info panel. A controller drives it by setting properties. Setting
 * AssetChoices stores the results and rebuilds the list rows, reading AssetFormatter and
 * ShowAssetDetails at that moment, so those two should be set first. AssetSelected attaches the
 * click handler, which uses the shared assets list and selectedAsset field and awaits
 * ValidateAssetSelection. The context must be a BaseActivity, because every UI-thread hop goes
 * through it.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Text;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.AssetSearchResultFormatters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets;

public class ChooseAssetComponent : LinearLayout, IChooseAssetComponentAdapter, IRequireNetworkConnectivity
{
    /// <summary>
    /// Set with an "as" cast, so it is null for any other context type, and the first RunOnUiThread
    /// call would then throw.
    /// </summary>
    private readonly BaseActivity activity;
    /// <summary>
    /// Row positions in the list view match indexes here; the click handler and SelectedAsset both
    /// rely on that.
    /// </summary>
    private List<AssetSearchResult> assets;
    private bool isTempTagFlow;
    private bool allowToggleDeselection;
    /// <summary>
    /// Current selection, compared by TId so a second tap on the same asset can toggle it off.
    /// </summary>
    private AssetSearchResult selectedAsset;

    public ChooseAssetComponent(Context context) : this(context, null, 0)
    {
    }

    public ChooseAssetComponent(Context context, IAttributeSet attrs) : this(context, attrs, 0)
    {
    }

    public ChooseAssetComponent(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
    {
        activity = context as BaseActivity;

        var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        // attachToRoot is true, so the inflated views become children of this layout and
        // FindViewById on this finds them.
        inflater.Inflate(Resource.Layout.choose_asset_component, this, true);

        // Runs after inflation because it looks up the inflated button and header.
        Localize();
    }

    private void Localize()
    {
        FindViewById<Button>(Resource.Id.BtnNewAsset).Text = LocalizableStrings.ButtonAddNew;
        FindViewById<TextView>(Resource.Id.lblTempTagInfoHeader).Text = LocalizableStrings.TempTagAssetHeader;
    }

    private void RefreshOldAssetsHeaderVisibility()
    {
        // Posted through the activity so the view change happens on the UI thread, whichever
        // thread set AssetChoices or IsTempTagFlow.
        activity.RunOnUiThread(() =>
        {
            var header = FindViewById<TextView>(Resource.Id.lblOldAssetsHeader);
            if (header == null)
            {
                return;
            }
            
            // Show header only for temp tag flow when there are existing assets
            var showHeader = isTempTagFlow && assets?.Any() == true;
            // For example, temp tag flow with a null list gives null from ?.Any(), which is not
            // true, so the header is hidden.
            header.SetVisibility(showHeader);
        });
    }

    public string WarningMessage
    {
        set
        {
            activity.RunOnUiThread(() =>
            {
                FindViewById<TextView>(Resource.Id.lblWarning).SetTextAndVisibility(value);
            });
        }

        // Reads the label directly. A value set off the UI thread is only queued, so reading it
        // straight back can return the older text.
        get => FindViewById<TextView>(Resource.Id.lblWarning).Text;
    }

    public List<AssetSearchResult> AssetChoices
    {
        set
        {
            // Stored first because both refreshes below read the field. A null list would throw in
            // RefreshAssetChoices.
            assets = value;
            RefreshOldAssetsHeaderVisibility();
            RefreshAssetChoices();
        }
    }

    private void RefreshAssetChoices()
    {
        // Projects each asset, in order, into one row whose Detail holds one "label: value" line
        // per filled field.
        var assetNames = assets.Select(a =>
        {
            var tag = a.Tag.ValueOr(LocalizableStrings.NoTag);

            var detail = new StringBuilder();
            Add(LocalizableStrings.LabelSerialNumber, a.SerialNumber, detail);
            Add(LocalizableStrings.LabelClass, a.Class, detail);
            Add(LocalizableStrings.LabelProductCode, a.ProductCode, detail);
            Add(LocalizableStrings.LabelOwnership, a.Ownership, detail);
            // The owner line appears only when OwnerHolderId is set; for example, "Depot" with
            // "D1" gives "Depot (D1)".
            if (a.OwnerHolderId.HasValue)
            {
                Add(LocalizableStrings.LabelOwnedByHolder, a.OwnerHolderName + " (" + a.OwnerHolderStr + ")", detail);
            }

            if (a.CustomAssetInfoProperties != null)
            {
                // Drops custom properties whose TypeId is in the formatter's ignore list and keeps
                // all of them when there is no formatter; for example, ignoring {3} hides a TypeId
                // 3 property but shows TypeId 5.
                var customProperties = a.CustomAssetInfoProperties.Where(cp =>
                {
                    var formatter = AssetFormatter;

                    if (formatter == null)
                    {
                        return true;
                    }

                    return formatter.CustomAssetInfoTypesToIgnore.None(typeId => typeId == cp.TypeId);
                });

                foreach (var customProperty in customProperties)
                {
                    Add(customProperty.TypeName, customProperty.DisplayValue, detail);
                }
            }

            return new ItemWithDetail
            {
                Id = a.TId,
                Item = tag,
                Detail = detail.ToString().Trim(),
                Warning = AssetFormatter?.GetWarningsFor(a)
            };
        }).ToList();

        activity.RunOnUiThread(() =>
        {
            // ShowAssetDetails is read here, when the adapter is built, so changing it later has
            // no effect until the next refresh.
            var assetListAdapter = new ItemWithDetailAdapter(activity, assetNames, ShowAssetDetails);
            FindViewById<ListView>(Resource.Id.lstChoices).Adapter = assetListAdapter;
        });
    }

    /// <summary>
    /// Skips values that fail HasValue, so missing fields add no line.
    /// </summary>
    private void Add(string label, string value, StringBuilder sb)
    {
        if (value.HasValue())
        {
            sb.AppendLine($"{label}: {value}");
        }
    }

    /// <summary>
    /// Awaited on every tap except a toggle-off, so it must be set before the user can tap a row.
    /// </summary>
    public Func<AssetSearchResult, Task<bool>> ValidateAssetSelection { private get; set; }

    public Action<AssetSearchResult> AssetSelected
    {
        set
        {
            var listView = FindViewById<ListView>(Resource.Id.lstChoices);
            // Each assignment adds another handler rather than replacing one, so setting this
            // twice makes every tap run both.
            listView.ItemClick += async (sender, eventArgs) =>
            {
                // Ignores taps that arrive before any list is set, or whose position lies beyond
                // the current list.
                if (assets == null || eventArgs.Position >= assets.Count)
                {
                    return;
                }

                var selected = assets.ElementAt(eventArgs.Position);

                // When toggling is allowed, tapping the selected asset again clears the selection
                // and reports null, without validation.
                if (allowToggleDeselection && selectedAsset?.TId == selected.TId)
                {
                    selectedAsset = null;
                    value?.Invoke(null);
                    listView.ClearChoices();
                    RefreshAssetChoices();
                    return;
                }

                var selectionIsValid = await ValidateAssetSelection(selected);

                // On a failed validation, selectedAsset and the callback are left untouched.
                if (selectionIsValid)
                {
                    selectedAsset = selected;
                    value(selected);
                    
                    RefreshAssetChoices();
                }

                listView.SetSelection(eventArgs.Position);
                // The row's checked state follows the validation result, so a rejected tap leaves
                // it unchecked.
                listView.SetItemChecked(eventArgs.Position, selectionIsValid);

                // Ensure that we've scrolled to the correct position.
                listView.Post(() =>
                {
                    // Wrap this in runOnUiThread so that it doesn't dispatch
                    // a second time after new layout is applied.  This addresses a bug in Samsung
                    // device layout refresh later in the rendering lifecycle.  
                    activity.RunOnUiThread(() => { listView.SmoothScrollToPosition(eventArgs.Position); });
                });
            };
        }
    }

    public Action<int> ShowAssetDetails { private get; set; }
    public AssetSearchResult SelectedAsset
    {
        set
        {
            // Stored before the lookup, so an asset missing from the list still counts as selected
            // for toggle-off.
            selectedAsset = value;
            ListView listView = FindViewById<ListView>(Resource.Id.lstChoices);
            if (value == null)
            {
                listView.ClearChoices();
                return;
            }

            // SingleOrDefault throws if two entries share the same TId.
            AssetSearchResult selected = assets?.SingleOrDefault(i => i.TId == value.TId);
            if (selected == null)
            {
                listView.ClearChoices();
                return;
            }

            // IndexOf finds the matched instance, which gives its row position.
            int index = assets.IndexOf(selected);
            listView.SetSelection(index);
            listView.SetItemChecked(index, true);
            
            // Ensure that we've scrolled to the correct position.
            listView.Post(() =>
            {
                // Wrap this in runOnUiThread so that it doesn't dispatch
                // a second time after new layout is applied.  This addresses a bug in Samsung
                // device layout refresh later in the rendering lifecycle.  
                activity.RunOnUiThread(() => { listView.SmoothScrollToPosition(index); });
            });
        }
    }

    public Func<Task> AddNew
    {
        set
        {
            var addNew = FindViewById<Button>(Resource.Id.BtnNewAsset);

            // Adds one more handler on each assignment. The button is made visible only once an
            // action exists.
            addNew.Click += async (sender, args) =>
            {
                await value();
            };

            addNew.SetVisibility(true);
        }
    }

    public string Instruction
    {
        set => FindViewById<TextView>(Resource.Id.txtTitle).Text = value;
    }

    /// <summary>
    /// Read during each list refresh for filtering and warnings, so it must be set before
    /// AssetChoices to take effect.
    /// </summary>
    public IAssetSearchResultFormatter AssetFormatter { private get; set; }

    public AssetSearchResult TempTagAsset
    {
        set
        {
            var tempTagInfo = FindViewById<LinearLayout>(Resource.Id.layoutTempTagInfo);
            if (tempTagInfo == null)
            {
                return;
            }

            // A null asset hides the panel. IsTempTagFlow also sets the panel's visibility, so
            // whichever setter runs last decides it.
            if (value == null)
            {
                tempTagInfo.Visibility = ViewStates.Gone;
                return;
            }

            tempTagInfo.Visibility = ViewStates.Visible;

            var lblTempTagAssetTag = FindViewById<TextView>(Resource.Id.lblTempTagAssetTag);
            var lblTempTagAssetSerialNumber = FindViewById<TextView>(Resource.Id.lblTempTagAssetSerialNumber);
            var lblTempTagAssetProductCode = FindViewById<TextView>(Resource.Id.lblTempTagAssetProductCode);

            if (lblTempTagAssetTag != null)
            {
                lblTempTagAssetTag.SetTextAndVisibility(value.Tag.ValueOr(LocalizableStrings.NoTag));
            }
                
            if (lblTempTagAssetSerialNumber != null)
            {
                // Serial number and product code lines receive null when the value is missing.
                lblTempTagAssetSerialNumber.SetTextAndVisibility(value.SerialNumber.HasValue() 
                    ? LocalizableStrings.LabelSerialNumber + ": " + value.SerialNumber 
                    : null);
            }
                
            if (lblTempTagAssetProductCode != null)
            {
                lblTempTagAssetProductCode.SetTextAndVisibility(value.ProductCode.HasValue() 
                    ? LocalizableStrings.LabelProductCode + ": " + value.ProductCode 
                    : null);
            }
        }
    }

    /// <summary>
    /// Read at tap time, so it can change at any point.
    /// </summary>
    public bool AllowToggleDeselection { set => allowToggleDeselection = value; }

    public string ActionButtonText
    {
        set
        {
            var button = FindViewById<Button>(Resource.Id.BtnNewAsset);
            // An empty value keeps the existing button text, initially the localized ButtonAddNew.
            if (button != null && value.HasValue())
            {
                button.Text = value;
            }
        }
    }

    public bool IsTempTagFlow
    {
        set
        {
            // Stored for the old-assets header rule, which is re-evaluated right after the panel
            // is updated.
            isTempTagFlow = value;
            var tempTagInfo = FindViewById<LinearLayout>(Resource.Id.layoutTempTagInfo);
            if (tempTagInfo != null)
            {
                tempTagInfo.SetVisibility(value);
            }
            RefreshOldAssetsHeaderVisibility();
        }
    }

    public string ErrorMessage
    {
        set
        {
            var errorLabel = FindViewById<TextView>(Resource.Id.lblError);
            errorLabel?.SetTextAndVisibility(value);
        }
    }

    public bool AddNewEnabled
    {
        set
        {
            var btn = FindViewById<Button>(Resource.Id.BtnNewAsset);
            if (btn != null)
            {
                btn.Enabled = value;
            }
        }
    }

    public string OldAssetsHeaderText
    {
        set
        {
            var header = FindViewById<TextView>(Resource.Id.lblOldAssetsHeader);
            // An empty value leaves the header's current text in place.
            if (header != null && value.HasValue())
            {
                header.Text = value;
            }
        }
    }
}
