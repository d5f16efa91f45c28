using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The materials of the container with their quantities: a material is picked (or scanned) to
    /// enter its details, added, or selected with others to be removed.
    /// </summary>
    [Activity]
    public class RecordMaterialsActivity : BaseActionActivity, IRecordMaterialsAdapter
    {
        private List<RecordMaterials> lines = new List<RecordMaterials>();
        private MaterialsVisibilityMap visibility = new MaterialsVisibilityMap();
        private Func<Task> materialSelected;
        private Func<Task> addMaterial;
        private Func<Task> scan;

        private ListView List => FindViewById<ListView>(Resource.Id.record_materials_lines);

        private ContextMenuComponent ContextMenu => FindViewById<ContextMenuComponent>(Resource.Id.record_materials_context_menu);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.record_materials);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.record_materials_add).Click += async (_, _) => await (addMaterial?.Invoke() ?? Task.CompletedTask);
            var scanButton = FindViewById<Button>(Resource.Id.record_materials_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await (scan?.Invoke() ?? Task.CompletedTask);
            List.ChoiceMode = ChoiceMode.Single;
            List.ItemClick += async (_, _) => await (materialSelected?.Invoke() ?? Task.CompletedTask);
            ContextMenu.Hide();
            RecordMaterialsController.Create(this);
        }

        public Func<Task> AddMaterial
        {
            set => addMaterial = value;
        }

        public List<RecordMaterials> Lines
        {
            set
            {
                lines = value ?? new List<RecordMaterials>();
                List.Adapter = new StringAdapter(this, lines.Select(Describe).ToList());
            }
        }

        private string Describe(RecordMaterials material)
        {
            var quantities = new (bool Shown, string Label, int Quantity)[]
            {
                (visibility.ShowRequestedQuantity, LocalizableStrings.RequestedQuantity, material.RequestedQuantity),
                (visibility.ShowDeliveredQuantity, LocalizableStrings.DeliveredQuantity, material.DeliveredQuantity),
                (visibility.ShowUsedQuantity, LocalizableStrings.UsedQuantity, material.UsedQuantity),
                (visibility.ShowReturnedQuantity, LocalizableStrings.ReturnedQuantity, material.ReturnedQuantity),
                (visibility.ShowAdditionalQuantity, LocalizableStrings.AdditionalQuantity, material.AdditionalQuantity),
                (visibility.ShowDestroyedQuantity, LocalizableStrings.DestroyedQuantity, material.DestroyedQuantity)
            };
            return string.Join(" | ", new[] { material.MaterialName, material.LotNumber }.Where(t => t.HasValue())
                .Concat(quantities.Where(q => q.Shown).Select(q => $"{q.Label}: {q.Quantity}")));
        }

        public MaterialsVisibilityMap MaterialsVisibilityMap
        {
            set => visibility = value ?? new MaterialsVisibilityMap();
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.record_materials_warning).SetTextAndVisibility(value);
        }

        public IEnumerable<RecordMaterials> SelectedMaterials =>
            lines.Where((_, position) => List.IsItemChecked(position)).ToList();

        public Func<Task> MaterialSelected
        {
            set => materialSelected = value;
        }

        public Func<Task> DeleteSelected
        {
            set => ContextMenu.DeleteClicked = value;
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public void DeselectAllMaterials() => List.ClearChoices();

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

        public Action CancelEdit
        {
            set => ContextMenu.CancelClicked = value;
        }

        public bool CanAddMaterial
        {
            set => FindViewById(Resource.Id.record_materials_add).SetVisibility(value);
        }

        public bool RecordMaterialsInstructionsVisible
        {
            set => FindViewById(Resource.Id.record_materials_instructions).SetVisibility(value);
        }

        public bool AllowMultipleSelections
        {
            set => List.ChoiceMode = value ? ChoiceMode.Multiple : ChoiceMode.Single;
        }
    }

    /// <summary>
    /// One material's lot number and quantities (the first-commit MaterialCodeLotQuantityLineAdapter).
    /// </summary>
    [Activity]
    public class EnterRecordMaterialDetailsActivity : BaseSecondaryWorkflowActivity, IEnterRecordMaterialDetailsAdapter
    {
        private Func<int, MaterialCodeQuantityLotLine, int> materialQuantityChanged;
        private Func<Task> scan;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_record_material_details);
            FindViewById<EditText>(Resource.Id.material_details_lot_number).Hint = LocalizableStrings.LabelLotNumber;
            var scanButton = FindViewById<Button>(Resource.Id.material_details_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await (scan?.Invoke() ?? Task.CompletedTask);
            EnterRecordMaterialDetailsController.Create(this, NavigationData.For(Intent).GetOptions<SelectMaterialOptions>());
        }

        public Func<int, MaterialCodeQuantityLotLine, int> MaterialQuantityChanged
        {
            set => materialQuantityChanged = value;
        }

        public List<MaterialCodeQuantityLotLine> Lines
        {
            set => FindViewById<ListView>(Resource.Id.material_details_lines).Adapter =
                new MaterialCodeLotQuantityLineAdapter(this, value, (quantity, line) => materialQuantityChanged?.Invoke(quantity, line) ?? quantity);
        }

        public Input<string> LotNumber
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.material_details_lot_number), value);
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.material_details_warning).SetTextAndVisibility(value);
        }

        public bool CanEditLotNumber
        {
            set
            {
                FindViewById(Resource.Id.material_details_lot_number).Enabled = value;
                FindViewById(Resource.Id.material_details_scan).SetVisibility(value);
            }
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }
    }
}
