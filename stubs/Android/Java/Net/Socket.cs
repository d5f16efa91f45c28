// Stand-in for java.net.Socket and InetSocketAddress on top of .NET's TCP client: a real connection to
// the given address and port, with its input and output streams.
using System.IO;
using System.Net.Sockets;

namespace Java.Net
{
    public partial class Socket : Java.Lang.Object
    {
        private TcpClient client;

        public bool IsConnected => client?.Connected ?? false;

        public Stream InputStream => Stream;

        public Stream OutputStream => Stream;

        private Stream Stream => IsConnected ? client.GetStream() : throw new SocketException("Socket is not connected");

        /// <summary>
        /// Connects within timeout milliseconds, or fails with a SocketTimeoutException.
        /// </summary>
        public void Connect(InetSocketAddress endpoint, int timeout)
        {
            client?.Dispose();
            client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(endpoint.HostString, endpoint.Port).Wait(timeout))
                {
                    throw new SocketTimeoutException("failed to connect to " + endpoint + " after " + timeout + "ms");
                }
            }
            catch (AggregateException ex) when (ex.InnerException is System.Net.Sockets.SocketException inner)
            {
                throw new ConnectException("failed to connect to " + endpoint + ": " + inner.Message);
            }
        }

        public void Close()
        {
            client?.Close();
            client = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }

            base.Dispose(disposing);
        }
    }

    public partial class InetSocketAddress : Java.Lang.Object
    {
        public InetSocketAddress(string hostname, int port)
        {
            HostString = hostname;
            Port = port;
        }

        public string HostString { get; }

        public int Port { get; }

        public override string ToString() => HostString + ":" + Port;
    }

    public partial class SocketException : Java.IO.IOException
    {
        public SocketException(string message)
            : base(message)
        {
        }
    }

    public partial class ConnectException : SocketException
    {
        public ConnectException(string message)
            : base(message)
        {
        }
    }

    public partial class SocketTimeoutException : Java.IO.IOException
    {
        public SocketTimeoutException(string message)
            : base(message)
        {
        }
    }
}
