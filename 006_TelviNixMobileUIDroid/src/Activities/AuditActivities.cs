using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The enter-assets step of an audit (a customer audit's or a physical inventory's): one line per
    /// product code with what was found and what is missing; a line opens its assets.
    /// </summary>
    [Activity]
    public class AuditEnterAssetsActivity : BaseEnterExpectedAssetsActivity, IBaseAuditEnterAssetsAdapter
    {
        protected override ListView Lines => FindViewById<ListView>(Resource.Id.audit_enter_assets_lines);

        protected override int SummaryRowsId => Resource.Id.audit_enter_assets_rows;

        protected override int QuantityDescriptionId => Resource.Id.audit_enter_assets_quantity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.audit_enter_assets);
            SetupActionBar(true);
            SetupEntryButtons(Resource.Id.audit_enter_assets_scan, Resource.Id.audit_enter_assets_key_in);
            // A row's own layout takes the tap on a device; the list passes a tap on the row to it.
            Lines.ItemClick += (_, args) => Lines.GetChildAt(args.Position)?.FindViewById(Resource.Id.row_audit_results)?.PerformClick();

            if (Action is CustomerAuditAction)
            {
                CustomerAuditEnterAssetsController.Create(this);
            }
            else
            {
                PhysicalInventoryEnterAssetsController.Create(this);
            }
        }

        public string SurpriseFindAlert
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.audit_enter_assets_surprise_find).SetTextAndVisibility(value));
        }

        public string WarningMessage
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.audit_enter_assets_warning).SetTextAndVisibility(value));
        }

        public IEnterExpectedAssetsComponentAdapter EnterAssetsByProductComponent => this;

        public override List<IExpectedAssetsLineItem> LineItems
        {
            set => RunOnUiThread(() => Lines.Adapter = new AuditLineItemAdapter(this, value.OfType<AuditLineItem>().ToList(), lineItem => lineItemSelected?.Invoke(lineItem) ?? Task.CompletedTask));
        }
    }

    /// <summary>
    /// The review_audit_assets screen that both audits' line reviews share: the line, its Found and
    /// Missing tabs, the list and the context menu that removes selected found assets.
    /// </summary>
    public abstract class ReviewAuditAssetsActivityBase : BaseModalActivity
    {
        private Action foundAssetsSelected;
        private Action missingAssetsSelected;

        protected ContextMenuComponent ContextMenu => FindViewById<ContextMenuComponent>(Resource.Id.review_audit_assets_context_menu);

        protected RecyclerView AssetList => FindViewById<RecyclerView>(Resource.Id.review_audit_assets_list);

        protected TextView Text(int id) => FindViewById<TextView>(id);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.review_audit_assets);
            AssetList.SetLayoutManager(new LinearLayoutManager(this));
            FindViewById<Button>(Resource.Id.review_audit_assets_found).Click += (_, _) => foundAssetsSelected?.Invoke();
            FindViewById<Button>(Resource.Id.review_audit_assets_missing).Click += (_, _) => missingAssetsSelected?.Invoke();
            ContextMenu.Hide();
        }

        public string ItemName { set => Text(Resource.Id.review_audit_assets_item).Text = value; }

        public string ExpectedQuantity { set => Text(Resource.Id.review_audit_assets_expected).Text = $"{LocalizableStrings.LabelExpected}: {value}"; }

        public string FoundAssetsNote { set => Text(Resource.Id.review_audit_assets_found_note).SetTextAndVisibility(value); }

        public string MissingAssetsQuantity { set => Text(Resource.Id.review_audit_assets_missing_quantity).Text = value; }

        public Func<Task> DeleteClicked { set => ContextMenu.DeleteClicked = value; }

        public Action CancelClicked { set => ContextMenu.CancelClicked = value; }

        /// <summary>
        /// The Found tab is the one selected as the screen opens.
        /// </summary>
        public Action FoundAssetsSelected
        {
            set
            {
                foundAssetsSelected = value;
                value?.Invoke();
            }
        }

        public Action MissingAssetsSelected { set => missingAssetsSelected = value; }

        public bool ShowContextMenu
        {
            set
            {
                if (value)
                {
                    ContextMenu.Show();
                }
                else
                {
                    ContextMenu.Hide();
                }
            }
        }
    }

    /// <summary>
    /// A customer audit line's assets, found or missing (a tab each); found assets of this audit can
    /// be selected and removed.
    /// </summary>
    [Activity]
    public class ReviewCustomerAuditLineItemAssetsActivity : ReviewAuditAssetsActivityBase, IReviewCustomerAuditLineItemAssetsAdapter
    {
        private Action<ICustomerAuditLineItemAsset, ISelectable> onRowClick;
        private CustomerAuditLineItemAssetAdapter listAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ReviewCustomerAuditLineItemAssetsController.Create(this, GetData<ProductCode>());
        }

        public string FoundAssetsQuantity { set => Text(Resource.Id.review_audit_assets_found_quantity).Text = value; }

        public Action<ICustomerAuditLineItemAsset, ISelectable> OnRowClick { set => onRowClick = value; }

        public List<ICustomerAuditLineItemAsset> LineItemAssetsToDisplay
        {
            set
            {
                listAdapter = new CustomerAuditLineItemAssetAdapter(value) { OnClick = (asset, row) => onRowClick?.Invoke(asset, row) };
                AssetList.SetAdapter(listAdapter);
            }
        }

        public void DeselectAllAssets() => listAdapter?.DeselectAll();

        public bool ShowSurpriseFindNote
        {
            set => Text(Resource.Id.review_audit_assets_surprise_find).SetTextAndVisibility(value ? LocalizableStrings.SurpriseFindOrUnexpectedNotScannedIndicatorNote : null);
        }
    }

    /// <summary>
    /// A physical inventory line's assets, found or missing (a tab each): found assets of this audit
    /// can be selected and removed, and the line's not scanned quantity edited.
    /// </summary>
    [Activity]
    public class ReviewAuditLineItemAssetsActivity : ReviewAuditAssetsActivityBase, IReviewAuditLineItemAssetsAdapter, IEditNotScannedQuantityComponentAdapter
    {
        private readonly List<AuditLineItemUniqueAsset> selected = new List<AuditLineItemUniqueAsset>();
        private Action onSelectionChanged;
        private Action increment;
        private Action decrement;
        private bool allowsSelection;
        private AuditLineItemAssetAdapter listAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            FindViewById<Button>(Resource.Id.review_audit_assets_not_scanned_more).Click += (_, _) => increment?.Invoke();
            FindViewById<Button>(Resource.Id.review_audit_assets_not_scanned_less).Click += (_, _) => decrement?.Invoke();
            ReviewAuditLineItemAssetsController.Create(this, GetData<ProductCode>());
        }

        public string TotalQuantityFound { set => Text(Resource.Id.review_audit_assets_found_quantity).Text = value; }

        public List<AuditLineItemUniqueAsset> LineItemUniqueAssets
        {
            set
            {
                selected.Clear();
                listAdapter = new AuditLineItemAssetAdapter(value.Cast<IAuditLineItemAsset>().ToList())
                {
                    OnClick = (asset, row) =>
                    {
                        if (!allowsSelection || asset is not AuditLineItemUniqueAsset unique)
                        {
                            return;
                        }

                        row.IsSelected = !row.IsSelected;
                        if (row.IsSelected)
                        {
                            selected.Add(unique);
                        }
                        else
                        {
                            selected.Remove(unique);
                        }

                        onSelectionChanged?.Invoke();
                    }
                };
                AssetList.SetAdapter(listAdapter);
            }
        }

        public List<AuditLineItemUniqueAsset> SelectedUniques => selected.ToList();

        public bool AllowsSelection { set => allowsSelection = value; }

        public Action OnSelectionChanged { set => onSelectionChanged = value; }

        public string NoAssetsMessage { set => Text(Resource.Id.review_audit_assets_no_assets).SetTextAndVisibility(value); }

        public void DeselectAllAssets()
        {
            selected.Clear();
            listAdapter?.DeselectAll();
        }

        public string SurpriseFindAlert { set => Text(Resource.Id.review_audit_assets_surprise_find).SetTextAndVisibility(value); }

        public bool ShowUniqueAssetsOnlyNote { set => Text(Resource.Id.review_audit_assets_unique_only).SetVisibility(value); }

        public bool AllowNotScannedAssetEntry { set => FindViewById(Resource.Id.review_audit_assets_not_scanned).SetVisibility(value); }

        public IEditNotScannedQuantityComponentAdapter EditNotScannedQuantityComponent => this;

        public string MissingNotScannedAssetDetails { set => Text(Resource.Id.review_audit_assets_missing_not_scanned).SetTextAndVisibility(value); }

        public bool ShowUnexpectedNotScannedIcon { set => FindViewById(Resource.Id.review_audit_assets_not_scanned_alert).SetVisibility(value); }

        public int NsQuantityMaxLength { set => FindViewById<EditText>(Resource.Id.review_audit_assets_not_scanned_quantity).SetFilters([new Android.Text.InputFilterLengthFilter(value)]); }

        public Input<string> NotScannedQuantity { set => BindInput(FindViewById<EditText>(Resource.Id.review_audit_assets_not_scanned_quantity), value); }

        public Action IncrementNotScannedQuantity { set => increment = value; }

        public Action DecrementNotScannedQuantity { set => decrement = value; }

        public bool ShowAlertIcon { set => FindViewById(Resource.Id.review_audit_assets_not_scanned_alert).SetVisibility(value); }
    }

    /// <summary>
    /// The departments of the customer that the audit covers: added one at a time (online), the rows
    /// ticked removed together.
    /// </summary>
    [Activity]
    public class EditAuditHoldersActivity : BaseActionActivity, IEditAuditHoldersAdapter
    {
        private List<(Holder Holder, SelectableRow Row)> rows = new List<(Holder, SelectableRow)>();
        private Action<Holder, ISelectable> onRowClick;
        private Func<Task> addHolder;

        private ListView List => FindViewById<ListView>(Resource.Id.edit_audit_holders_list);

        private ContextMenuComponent ContextMenu => FindViewById<ContextMenuComponent>(Resource.Id.edit_audit_holders_context_menu);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.edit_audit_holders);
            SetupActionBar(true);
            var add = FindViewById<Button>(Resource.Id.edit_audit_holders_add);
            add.Text = LocalizableStrings.ButtonAddNew;
            add.Click += async (_, _) => await (addHolder?.Invoke() ?? Task.CompletedTask);
            List.ItemClick += (_, args) => onRowClick?.Invoke(rows[args.Position].Holder, rows[args.Position].Row);
            ContextMenu.Hide();

            EditAuditHoldersController.Create(this);
        }

        public IEnumerable<Holder> AuditHolders
        {
            set
            {
                var selected = rows.Where(r => r.Row.IsSelected).Select(r => r.Holder).ToList();
                rows = value.Select(h => (h, new SelectableRow { IsSelected = selected.Contains(h) })).ToList();
                List.Adapter = new StringAdapter(this, rows.Select(r => (r.Row.IsSelected ? "[x] " : "") + r.Holder.DisplayName).ToList());
            }
        }

        public Func<Task> AddHolder
        {
            set => addHolder = value;
        }

        public Action<Holder, ISelectable> OnRowClick
        {
            set => onRowClick = value;
        }

        public void DeselectAll() => rows.ForEach(r => r.Row.IsSelected = false);

        public Action CancelSelections
        {
            set => ContextMenu.CancelClicked = value;
        }

        public Func<Task> DeleteSelections
        {
            set => ContextMenu.DeleteClicked = value;
        }

        public bool ShowContextMenu
        {
            set
            {
                if (value)
                {
                    ContextMenu.Show();
                }
                else
                {
                    ContextMenu.Hide();
                }
            }
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.edit_audit_holders_instructions).Text = value;
        }

        /// <summary>
        /// A row's ticked state, which the screen shows the next time the holders are set.
        /// </summary>
        private class SelectableRow : ISelectable
        {
            public bool IsSelected { get; set; }
        }
    }

    /// <summary>
    /// Picks one department of the customer (or all of them) for the audit.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SelectDepartmentActivity : BaseModalActivity, ISelectDepartmentAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.searchable_list);
            SelectDepartmentController.Create(this, GetData<Holder>());
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
    }

    /// <summary>
    /// The audit's name, kept from a recent audit.
    /// </summary>
    [Activity]
    public class CustomerAuditEnterNameActivity : BaseActionActivity, ICustomerAuditEnterNameAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.customer_audit_enter_name);
            SetupActionBar(true);
            CustomerAuditEnterNameController.Create(this);
        }

        public Input<string> AuditName
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.customer_audit_name), value);
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.customer_audit_name_warning).SetTextAndVisibility(value);
        }
    }

    /// <summary>
    /// The customer's name and signature under the audit's lines.
    /// </summary>
    [Activity]
    public class CustomerAuditCollectSignatureActivity : BaseActionActivity, ICustomerAuditCollectSignatureAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.audit_signature);
            SetupActionBar(true);
            FindViewById<EditText>(Resource.Id.audit_signature_signers_name).Hint = LocalizableStrings.LabelDeliverySignersName;
            CustomerAuditCollectSignatureController.Create(this);
        }

        public Input<string> SignersName
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.audit_signature_signers_name), value);
        }

        public bool ShowSignerNameRequired
        {
            set => FindViewById(Resource.Id.audit_signature_signers_name_required).SetVisibility(value);
        }

        public ISignatureComponentAdapter SignatureComponent => FindViewById<SignatureComponent>(Resource.Id.audit_signature_box);

        public IEnumerable<AuditLineItem> LineItems
        {
            set => RunOnUiThread(() => FindViewById<ListView>(Resource.Id.audit_signature_lines).Adapter = new AuditLineItemAdapter(this, value.ToList(), false));
        }
    }
}
