using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Enums;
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
    /// The analysis's lot number (scanned or keyed in), its method and its test time.
    /// </summary>
    [Activity]
    public class AnalysisLotNumberAndMethodActivity : BaseActionActivity, IAnalysisLotNumberAndMethodAdapter
    {
        private List<(AnalysisMethod AnalisisMethodE, string AnalisisMethodC)> methods = new List<(AnalysisMethod, string)>();
        private List<(AnalysisTestTimes AnalysisTestTimes, string AnalysisTestTimeS)> testTimes = new List<(AnalysisTestTimes, string)>();
        private Action<(AnalysisMethod AnalisisMethodE, string AnalisisMethodC)> onMethodSelected;
        private Action<(AnalysisTestTimes AnalysisTestTimes, string AnalysisTestTimeS)> onTestTimeSelected;
        private Func<Task> onScanLotNumber;

        private ListView Methods => FindViewById<ListView>(Resource.Id.analysis_methods);

        private ListView TestTimes => FindViewById<ListView>(Resource.Id.analysis_test_times);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.analysis_lot_number_and_method);
            SetupActionBar(true);
            FindViewById<EditText>(Resource.Id.analysis_lot_number).Hint = Localization.LocalizableStrings.LabelLotNumber;
            FindViewById<Button>(Resource.Id.analysis_lot_number_scan).Click += async (_, _) => await (onScanLotNumber?.Invoke() ?? Task.CompletedTask);
            Methods.ChoiceMode = ChoiceMode.Single;
            Methods.ItemClick += (_, args) => onMethodSelected?.Invoke(methods[args.Position]);
            TestTimes.ChoiceMode = ChoiceMode.Single;
            TestTimes.ItemClick += (_, args) => onTestTimeSelected?.Invoke(testTimes[args.Position]);
            AnalysisLotNumberAndMethodController.Create(this);
        }

        public bool AnalysisTestTimeVisible
        {
            set => TestTimes.SetVisibility(value);
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.analysis_lot_number_warning).SetTextAndVisibility(value);
        }

        public AnalysisMethod SelectedAnalysisMethod
        {
            set => Methods.SetItemChecked(methods.FindIndex(m => m.AnalisisMethodE == value), true);
        }

        public AnalysisTestTimes SelectedAnalysisTestTime
        {
            set => TestTimes.SetItemChecked(testTimes.FindIndex(t => t.AnalysisTestTimes == value), true);
        }

        public IEnumerable<(AnalysisMethod AnalisisMethodE, string AnalisisMethodC)> AnalysisMethods
        {
            set
            {
                methods = value.ToList();
                Methods.Adapter = new StringAdapter(this, methods.Select(m => m.AnalisisMethodC).ToList());
            }
        }

        public IEnumerable<(AnalysisTestTimes AnalysisTestTimes, string AnalysisTestTimeS)> AnalysisTestTimes
        {
            set
            {
                testTimes = value.ToList();
                TestTimes.Adapter = new StringAdapter(this, testTimes.Select(t => t.AnalysisTestTimeS).ToList());
            }
        }

        public Input<ScannedItem> LotNumberInput
        {
            set => this.BindInput(FindViewById<EditText>(Resource.Id.analysis_lot_number), value);
        }

        public Action<(AnalysisMethod AnalisisMethodE, string AnalisisMethodC)> OnAnalysisMethodSelected
        {
            set => onMethodSelected = value;
        }

        public Action<(AnalysisTestTimes AnalysisTestTimes, string AnalysisTestTimeS)> OnAnalysisTestTimeSelected
        {
            set => onTestTimeSelected = value;
        }

        public Func<Task> OnScanLotNumber
        {
            set => onScanLotNumber = value;
        }
    }

    /// <summary>
    /// The analysed cylinder, its lot and method, and the analytes with their results: an analyte is
    /// added or picked to be edited or removed; the last step saves, or goes on to the signature.
    /// </summary>
    [Activity]
    public class AnalysisSummaryActivity : BaseActionActivity, IAnalysisSummaryAdapter
    {
        private List<AnalysisEntry> entries = new List<AnalysisEntry>();
        private Action<AnalysisEntry> analyteTypeSelected;
        private Func<Task> addAnalysis;
        private Func<Task> saveAddMore;
        private string warningMessage;

        private ListView Entries => FindViewById<ListView>(Resource.Id.analysis_summary_entries);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.analysis_summary);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.analysis_summary_add).Click += async (_, _) => await (addAnalysis?.Invoke() ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.analysis_summary_save_add_more).Click += async (_, _) => await (saveAddMore?.Invoke() ?? Task.CompletedTask);
            Entries.ChoiceMode = ChoiceMode.Single;
            Entries.ItemClick += (_, args) => analyteTypeSelected?.Invoke(entries[args.Position]);
            AnalysisSummaryController.Create(this);
        }

        public bool ShowAnalyteModificationButtons
        {
            set => FindViewById(Resource.Id.analysis_summary_add).SetVisibility(value);
        }

        public string AnalysisMethod
        {
            set => FindViewById<TextView>(Resource.Id.analysis_summary_method).Text = value;
        }

        public string Barcode
        {
            set => FindViewById<TextView>(Resource.Id.analysis_summary_barcode).Text = value;
        }

        public string LotNumber
        {
            set => FindViewById<TextView>(Resource.Id.analysis_summary_lot_number).Text = value;
        }

        public string UserName
        {
            set => FindViewById<TextView>(Resource.Id.analysis_summary_user).Text = value;
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.analysis_summary_warning).SetTextAndVisibility(value);
            }
        }

        public Action<AnalysisEntry> AnalyteTypeSelected
        {
            set => analyteTypeSelected = value;
        }

        public Func<Task> AddAnalysis
        {
            set => addAnalysis = value;
        }

        public IContextMenuComponentAdapter ContextMenuComponent => FindViewById<ContextMenuComponent>(Resource.Id.analysis_summary_context_menu);

        public List<AnalysisEntry> AnalysisEntries
        {
            set
            {
                entries = value ?? new List<AnalysisEntry>();
                Entries.Adapter = new StringAdapter(this, entries.Select(e => $"{e.AnalyteRule?.ItemDisplayName}: {e.AnalyteResult} {e.MeasurementValue} {e.SelectedUnitOfMeasure}".TrimEnd()).ToList());
            }
        }

        public void DeselectAll() => Entries.ClearChoices();

        public Func<Task> SaveAddMore
        {
            set => saveAddMore = value;
        }

        public bool EnableSaveAddMore
        {
            set => FindViewById(Resource.Id.analysis_summary_save_add_more).SetVisibility(value);
        }
    }

    /// <summary>
    /// One analyte's test: the analyte (for a new entry), its value (typed, or picked from the
    /// analyte's values), unit, uncertainty, instrument and principle, and its result.
    /// </summary>
    [Activity]
    public class AnalysisDetailsActivity : BaseSecondaryWorkflowActivity, IAnalysisDetailsAdapter
    {
        private Action onValidateAnalytePressed;
        private Action<bool> onPassFailCheckChanged;
        private bool settingPassFail;
        private string warningMessage;

        private CheckBox PassFail => FindViewById<CheckBox>(Resource.Id.analysis_details_pass);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.analysis_details);
            FindViewById<EditText>(Resource.Id.analysis_details_value).Hint = Localization.LocalizableStrings.AnalyteValue;
            PassFail.CheckedChange += (_, args) =>
            {
                if (!settingPassFail)
                {
                    onPassFailCheckChanged?.Invoke(args.IsChecked);
                }
            };
            FindViewById<Button>(Resource.Id.analysis_details_validate).Click += (_, _) => onValidateAnalytePressed?.Invoke();
            AnalysisDetailsController.Create(this, NavigationData.For(Intent).GetOptions<AnalysisDetailsOptions>());
        }

        public bool SetPassFailChecked
        {
            set
            {
                settingPassFail = true;
                PassFail.Checked = value;
                settingPassFail = false;
            }
        }

        public string AnalyteTypeText
        {
            set => FindViewById<TextView>(Resource.Id.analysis_details_analyte_text).Text = value;
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.analysis_details_warning).SetTextAndVisibility(value);
            }
        }

        public Action OnValidateAnalytePressed
        {
            set => onValidateAnalytePressed = value;
        }

        public Action<bool> OnPassFailCheckChanged
        {
            set => onPassFailCheckChanged = value;
        }

        public Input<string> UncertaintyInput
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.analysis_details_uncertainty), value);
        }

        public Input<string> ValueInput
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.analysis_details_value), value);
        }

        public ISearchableRowComponentAdapter AnalyteTypeAdapter => FindViewById<SearchableRowComponent>(Resource.Id.analysis_details_analyte);

        public ISearchableRowComponentAdapter ValueAdapter => FindViewById<SearchableRowComponent>(Resource.Id.analysis_details_value_choice);

        public ISearchableRowComponentAdapter ValueUomAdapter => FindViewById<SearchableRowComponent>(Resource.Id.analysis_details_uom);

        public ISearchableRowComponentAdapter InstrumentAdapter => FindViewById<SearchableRowComponent>(Resource.Id.analysis_details_instrument);

        public ISearchableRowComponentAdapter PrincipleAdapter => FindViewById<SearchableRowComponent>(Resource.Id.analysis_details_principle);

        public bool ResultTextVisible
        {
            set => FindViewById(Resource.Id.analysis_details_result).SetVisibility(value);
        }

        public bool ResultPassed
        {
            set => FindViewById<TextView>(Resource.Id.analysis_details_result).Text = (value ? AnalyteResult.Pass : AnalyteResult.Fail).ToString();
        }

        public bool AnalyteTypeLabelAndTextVisible
        {
            set => FindViewById(Resource.Id.analysis_details_analyte_text).SetVisibility(value);
        }

        public bool AnalyteTypeSearchVisible
        {
            set => FindViewById(Resource.Id.analysis_details_analyte).SetVisibility(value);
        }

        public bool DropDownAnalyteTypeFieldsVisible
        {
            set => FindViewById(Resource.Id.analysis_details_value_choice).SetVisibility(value);
        }

        public bool PassFailCheckboxVisible
        {
            set => PassFail.SetVisibility(value);
        }

        public bool TextAnalyteTypeFieldsVisible
        {
            set
            {
                FindViewById(Resource.Id.analysis_details_value).SetVisibility(value);
                FindViewById(Resource.Id.analysis_details_uom).SetVisibility(value);
            }
        }

        public bool AnalyticInstrumentSearchVisible
        {
            set => FindViewById(Resource.Id.analysis_details_instrument).SetVisibility(value);
        }

        public bool AnalyticPrincipleSearchVisible
        {
            set => FindViewById(Resource.Id.analysis_details_principle).SetVisibility(value);
        }

        public bool UncertaintyVisible
        {
            set => FindViewById(Resource.Id.analysis_details_uncertainty).SetVisibility(value);
        }

        public bool ValidateButtonVisible
        {
            set => FindViewById(Resource.Id.analysis_details_validate).SetVisibility(value);
        }
    }

    /// <summary>
    /// The analyst's name and signature, which the analysis record carries.
    /// </summary>
    [Activity]
    public class AnalysisSignatureActivity : BaseActionActivity, IAnalysisSignatureAdapter
    {
        private Func<Task> saveAddMore;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.analysis_signature);
            SetupActionBar(true);
            FindViewById<EditText>(Resource.Id.analysis_signature_signers_name).Hint = Localization.LocalizableStrings.LabelDeliverySignersName;
            FindViewById<Button>(Resource.Id.analysis_signature_save_add_more).Click += async (_, _) => await (saveAddMore?.Invoke() ?? Task.CompletedTask);
            AnalysisSignatureController.Create(this);
        }

        public Input<string> SignersName
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.analysis_signature_signers_name), value);
        }

        public ISignatureComponentAdapter SignatureComponent => FindViewById<SignatureComponent>(Resource.Id.analysis_signature_box);

        public Func<Task> SaveAddMore
        {
            set => saveAddMore = value;
        }

        public bool EnableSaveAddMore
        {
            set => FindViewById(Resource.Id.analysis_signature_save_add_more).Enabled = value;
        }
    }
}
