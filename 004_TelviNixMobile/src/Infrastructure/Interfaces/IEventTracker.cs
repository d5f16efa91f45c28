/*
 * Analytics and diagnostics contract covering setup, user and environment tagging, sampling-rate
 * updates, named events with one optional property, exceptions with diagnostic data, and
 * transaction traces.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Infrastructure.Interfaces;


public interface IEventTracker
{
    void Initialize();
    void SetUsername(string username);
    void SetEnvironment(string environment);
    void UpdateSamplingRate();
    void TrackEvent(string eventName, string propertyKey = null, string propertyValue = null);
    void TrackException(Exception ex, Dictionary<string, string> diagnosticData = null);
    void StartTransactionTrace(string transactionName, string operationName, Dictionary<string, string> diagnosticData = null);
    void FinishTransactionTrace();
    /// <summary>
    /// Returns an opaque handle that the caller must pass back to FinishChildTransactionEvent to
    /// close that same child event.
    /// </summary>
    object StartChildTransactionEvent(string eventName);
    void FinishChildTransactionEvent(object transactionEvent);
}
