// Stand-in for Mono.Android's Stream.IsDataAvailable extension, which tells whether a read from a
// socket's input stream would return at once.
using System.IO;

namespace Android.Bluetooth
{
    public static partial class StreamExtensions
    {
        public static bool IsDataAvailable(this Stream stream) => stream switch
        {
            System.Net.Sockets.NetworkStream network => network.DataAvailable,
            { CanSeek: true } seekable => seekable.Position < seekable.Length,
            _ => false
        };
    }
}
