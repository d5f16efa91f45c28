// Stand-in for Android.Net: Uri, and a ConnectivityManager that reports the host machine's own network
// (an interface that is up and not loopback means an active network with Internet). Network callbacks
// are kept when registered. The host can take the device's network away and give it back
// (ActivityThread.SetNetworkAvailable): the callbacks hear of it and the connectivity change is
// broadcast.
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new Java.Lang.NullPointerException());

        public override string ToString() => text;
    }

    public partial class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        private readonly List<NetworkCallback> callbacks = new List<NetworkCallback>();

        /// <summary>
        /// False while the host keeps the device off the network.
        /// </summary>
        internal static bool Available { get; private set; } = true;

        private static NetworkInterface ActiveInterface => !Available ? null :
            NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(i =>
                i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback);

        /// <summary>
        /// The device's network goes or comes back: each callback hears of it.
        /// </summary>
        internal void SetAvailable(bool available)
        {
            var network = ActiveNetwork;
            Available = available;
            network ??= ActiveNetwork;
            foreach (var callback in callbacks.ToList())
            {
                if (available)
                {
                    callback.OnAvailable(network);
                }
                else
                {
                    callback.OnLost(network);
                }
            }
        }

        /// <summary>
        /// The host's first working network interface, or null when it has none.
        /// </summary>
        public Network ActiveNetwork => ActiveInterface is { } active ? new Network(active.Name) : null;

        public NetworkInfo ActiveNetworkInfo => ActiveInterface != null ? new NetworkInfo(NetworkInfo.State.Connected) : null;

        public NetworkCapabilities GetNetworkCapabilities(Network network) =>
            network != null && Available && NetworkInterface.GetAllNetworkInterfaces().Any(i => i.Name == network.Name && i.OperationalStatus == OperationalStatus.Up)
                ? new NetworkCapabilities(NetCapability.Internet)
                : null;

        public void RegisterNetworkCallback(NetworkRequest request, NetworkCallback networkCallback) => callbacks.Add(networkCallback);

        public void UnregisterNetworkCallback(NetworkCallback networkCallback)
        {
            if (!callbacks.Remove(networkCallback))
            {
                throw new Java.Lang.IllegalArgumentException("NetworkCallback was not registered");
            }
        }

        public partial class NetworkCallback : Java.Lang.Object
        {
            public virtual void OnAvailable(Network network)
            {
            }

            public virtual void OnLost(Network network)
            {
            }
        }
    }

    public partial class Network : Java.Lang.Object
    {
        internal Network(string name)
        {
            Name = name;
        }

        internal string Name { get; }
    }

    public partial class NetworkCapabilities : Java.Lang.Object
    {
        private readonly NetCapability[] capabilities;

        internal NetworkCapabilities(params NetCapability[] capabilities)
        {
            this.capabilities = capabilities;
        }

        public bool HasCapability(NetCapability capability) => capabilities.Contains(capability);
    }

    public enum NetCapability
    {
        Internet = 12,
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        private readonly State state;

        internal NetworkInfo(State state)
        {
            this.state = state;
        }

        public State GetState() => state;

        public sealed partial class State : Java.Lang.Object
        {
            private readonly string name;

            private State(string name)
            {
                this.name = name;
            }

            public static State Connected { get; } = new State("CONNECTED");

            public override string ToString() => name;
        }
    }

    public partial class NetworkRequest : Java.Lang.Object
    {
        private NetworkRequest()
        {
        }

        public partial class Builder : Java.Lang.Object
        {
            public Builder AddCapability(NetCapability capability) => this;

            public NetworkRequest Build() => new NetworkRequest();
        }
    }
}
