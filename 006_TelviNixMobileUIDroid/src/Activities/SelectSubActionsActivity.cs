using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Rows of sub-action options, checked where chosen: a group's row shows how many of its sub-actions are chosen,
    /// a single one's how many assets flag it while it is not chosen.
    /// </summary>
    internal static class SubActionOptionRows
    {
        public static void Show(Activity activity, ListView list, List<SubActionOption> options)
        {
            list.Adapter = new ItemWithDetailAdapter(activity, options.Select(option => new ItemWithDetail
            {
                Item = option.Name,
                Detail = option.ChildOptionSelectionDetails,
                Warning = option.FlaggedAssetQuantityString
            }).ToList(), null);
            ShowChecks(list, options);
        }

        public static void ShowChecks(ListView list, List<SubActionOption> options)
        {
            for (var i = 0; i < options.Count; i++)
            {
                list.SetItemChecked(i, options[i].IsSelected);
            }
        }
    }

    /// <summary>
    /// Standard maintenance's step after the assets: the sub-actions done. Tapping a single sub-action chooses it or
    /// takes it back; tapping a group opens its sub-actions (EditSubActionGroup).
    /// </summary>
    [Activity]
    public class SelectSubActionsActivity : BaseActionActivity, ISelectSubActionsAdapter
    {
        private List<SubActionOption> options = new List<SubActionOption>();
        private Action<SubActionOption> optionSelectionChanged;
        private Func<SubActionOption, Task> editSubActionGroup;

        private ListView List => FindViewById<ListView>(Resource.Id.sub_actions_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_sub_actions);
            SetupActionBar(true);
            List.ItemClick += async (_, args) =>
            {
                var option = options[args.Position];
                if (option.IsSubActionGroup)
                {
                    SubActionOptionRows.ShowChecks(List, options);
                    await editSubActionGroup.SafeInvokeAsync(option);
                }
                else
                {
                    optionSelectionChanged?.Invoke(option);
                }
            };
            SelectSubActionsController.Create(this);
        }

        public List<SubActionOption> SubActionOptions
        {
            set
            {
                options = value ?? new List<SubActionOption>();
                SubActionOptionRows.Show(this, List, options);
            }
        }

        public Action<SubActionOption> OptionSelectionChanged
        {
            set => optionSelectionChanged = value;
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.sub_actions_warning).SetTextAndVisibility(value);
        }

        public Func<SubActionOption, Task> EditSubActionGroup
        {
            set => editSubActionGroup = value;
        }
    }

    /// <summary>
    /// A group's sub-actions over the sub-action step: each tap chooses one or takes it back on the action at once,
    /// so Done and back both just close.
    /// </summary>
    [Activity]
    public class EditSubActionGroupActivity : BaseModalActivity, IEditSubActionGroupAdapter
    {
        private List<SubActionOption> options = new List<SubActionOption>();
        private Action<SubActionOption> optionSelectionChanged;

        private ListView List => FindViewById<ListView>(Resource.Id.sub_action_group_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.edit_sub_action_group);
            List.ItemClick += (_, args) =>
            {
                optionSelectionChanged?.Invoke(options[args.Position]);
                SubActionOptionRows.Show(this, List, options);
            };
            EditSubActionGroupController.Create(this, GetOptions<EditSubActionGroupOptions>());
        }

        public List<SubActionOption> SubActionOptions
        {
            set
            {
                options = value ?? new List<SubActionOption>();
                SubActionOptionRows.Show(this, List, options);
            }
        }

        public Action<SubActionOption> OptionSelectionChanged
        {
            set => optionSelectionChanged = value;
        }
    }
}
