/*
 * Four-level logging contract in which only Error takes an Exception.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface ILogger
{
    void Verbose(string message);
    void Info(string message);
    void Warn(string message);
    void Error(string message, Exception ex);
}
