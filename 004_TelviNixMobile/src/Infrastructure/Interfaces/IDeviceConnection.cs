/*
 * A disposable, byte-level connection to a remote device. It opens, writes, reads with a timeout
 * that defaults to 1000 ms, flushes input and closes.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IDeviceConnection : IDisposable
{
    bool Open();
    bool Write(byte[] pageBytes);
    void Close();
    bool IsNotConnected { get; }
    byte[] Read(int maxLength, int timeoutMs = 1000);
    void FlushInputStream();
}
