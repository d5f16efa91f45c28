// Stand-in for a label printer on the network (a Zebra printer taking ZPL over TCP): it listens on this
// machine's loopback address, at the given port (a free one by default), and keeps every byte sent to it.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace TelviNix.Devices
{
    public sealed class NetworkPrinterStandIn : IDisposable
    {
        private readonly TcpListener listener;
        private readonly MemoryStream paper = new MemoryStream();

        public NetworkPrinterStandIn(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            _ = AcceptAsync();
        }

        public string IpAddress => IPAddress.Loopback.ToString();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>
        /// The bytes received so far.
        /// </summary>
        public byte[] Received
        {
            get
            {
                lock (paper)
                {
                    return paper.ToArray();
                }
            }
        }

        private async Task AcceptAsync()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    return;
                }

                _ = ReceiveAsync(client);
            }
        }

        private async Task ReceiveAsync(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var buffer = new byte[4096];
                int read;
                while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    lock (paper)
                    {
                        paper.Write(buffer, 0, read);
                    }
                }
            }
        }

        public void Dispose() => listener.Stop();
    }
}
