using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Asks for a network device's IP address and port (CollectTcpDeviceAddress); Done returns the
    /// device once both are valid, or shows what is wrong.
    /// </summary>
    public class CollectTcpDeviceInfoFragment : BaseDialogFragment, ICollectTcpDeviceInfoAdapter
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.collect_tcp_device, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var options = GetOptions<CollectTcpDeviceInfoOptions>() ?? new CollectTcpDeviceInfoOptions();
            ViewTitle = options.Title;
            view.FindViewById<Button>(Resource.Id.tcp_device_done).Click += (_, _) => Done?.Invoke();
            var cancel = view.FindViewById<Button>(Resource.Id.tcp_device_cancel);
            cancel.Text = LocalizableStrings.Cancel;
            cancel.Click += (_, _) => Cancel?.Invoke();
            CollectTcpDeviceInfoController.Create(this, options);
        }

        public Input<string> IpAddress
        {
            set => Parent.BindInput(View.FindViewById<EditText>(Resource.Id.tcp_device_ip_address), value);
        }

        public Input<string> PortNumber
        {
            set => Parent.BindInput(View.FindViewById<EditText>(Resource.Id.tcp_device_port), value);
        }

        public string WarningMessage
        {
            set => View.FindViewById<TextView>(Resource.Id.tcp_device_warning).SetTextAndVisibility(value);
        }

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }

        public bool EnableDone
        {
            set => View.FindViewById<Button>(Resource.Id.tcp_device_done).Enabled = value;
        }

        public string ViewTitle
        {
            set => View.FindViewById<TextView>(Resource.Id.tcp_device_title).SetTextAndVisibility(value);
        }
    }
}
