/*
 * Disposable socket with connect, close, input and output streams, and a connected flag.
 */
using System;
using System.IO;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public interface ISocket : IDisposable
    {
        void Connect();
        void Close();
        Stream OutputStream { get; }
        Stream InputStream { get; }
        bool IsConnected { get; }
    }
}
