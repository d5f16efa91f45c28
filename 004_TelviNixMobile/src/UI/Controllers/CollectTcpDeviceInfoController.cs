/*
 * Collects an IP address and port for a TCP device in a modal dialog, pre-filling both from the
 * options' initial device when one is given. InitializeAsync wires the adapter's Done and Cancel
 * callbacks and binds two text inputs whose change callbacks both call UpdateDone. Done is enabled
 * as soon as both fields hold text, but the IP and port specifications are only checked when Done
 * is pressed. A passing check parses the port and returns a TcpDeviceInfo through
 * SuccessAndDismiss; a failing one leaves the dialog open with a warning.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CollectTcpDeviceInfoController : BaseModalController<ICollectTcpDeviceInfoAdapter, CollectTcpDeviceInfoController>
    {
        private readonly CollectTcpDeviceInfoOptions options;
        private readonly ValidIpAddressSpecification ipAddressSpecification = new ValidIpAddressSpecification();
        private readonly ValidPortNumberSpecification portNumberSpecification = new ValidPortNumberSpecification();

        private Input<string> ipAddressInput;
        private Input<string> portNumberInput;

        public CollectTcpDeviceInfoController(ICollectTcpDeviceInfoAdapter adapter, CollectTcpDeviceInfoOptions options) : base(adapter)
        {
            this.options = options;
        }

        /// <summary>
        /// Nothing here keeps the new instance; it is created only for what its constructor chain
        /// does with the adapter.
        /// </summary>
        public static void Create([DisallowNull] ICollectTcpDeviceInfoAdapter adapter, [DisallowNull] CollectTcpDeviceInfoOptions options)
        {
            new CollectTcpDeviceInfoController(adapter, options);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.Done = Done;
            Adapter.Cancel = Cancel;

            // With no initial device the field starts null, and the callback ignores the new value
            // because UpdateDone reads it back from the input.
            ipAddressInput = new Input<string>(options.InitialDevice?.IpAddress, _ =>
            {
                UpdateDone();
            });
            Adapter.IpAddress = ipAddressInput;

            // The port is formatted with the invariant culture so the text can go back through
            // int.Parse in Done.
            portNumberInput = new Input<string>(options.InitialDevice?.Port.ToInvariantString(), _ =>
            {
                UpdateDone();
            });
            Adapter.PortNumber = portNumberInput;

            // Sets the starting state, so with no initial device both fields are null and Done
            // starts disabled.
            UpdateDone();
        }

        private void Done()
        {
            if (ValidateInput())
            {
                // Parsing only happens after the port specification has accepted the text.
                var portNumber = int.Parse(portNumberInput.Value);
                var tcpDevice = new TcpDeviceInfo(ipAddressInput.Value, portNumber);
                Adapter.SuccessAndDismiss(tcpDevice);
            }
        }

        private void Cancel()
        {
            Adapter.CancelAndDismiss();
        }

        private void UpdateDone()
        {
            // Any edit clears the warning left by a failed Done, so an old message does not stay
            // on screen after the user changes a field.
            Adapter.WarningMessage = null;
            // This is only a presence check; for example "abc" and "99999" still enable Done, and
            // rejection waits for ValidateInput.
            Adapter.EnableDone = ipAddressInput.Value.HasValue() && portNumberInput.Value.HasValue();
        }

        private bool ValidateInput()
        {
            Adapter.WarningMessage = null;
            var isValidIpAddress = ipAddressSpecification.IsSatisfiedBy(ipAddressInput.Value);
            var isValidPortNumber = portNumberSpecification.IsSatisfiedBy(portNumberInput.Value);
            if (isValidIpAddress && isValidPortNumber)
            {
                return true;
            }

            // Both checks have already run, so a bad IP and a bad port together give two warnings,
            // one per line, rather than only the first.
            var warningMessages = new List<string>();
            if (!isValidIpAddress)
            {
                warningMessages.Add(LocalizableStrings.InvalidIpAddressWarning);
            }
            if (!isValidPortNumber)
            {
                warningMessages.Add(LocalizableStrings.InvalidPortNumberWarning);
            }
            Adapter.WarningMessage = string.Join("\r\n", warningMessages);
            return false;
        }
    }
}
