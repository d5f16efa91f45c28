/*
 * Named sound cues for scan, save, sync, device discovery and prompt events; values follow
 * declaration order from zero, so reordering members changes them.
 */
namespace TelviNix.Mobile.Enums;

public enum Sound
{
    ClassificationNeeded,
    LookupStarted,
    RecordSaveSucceeded,
    ScanFailed,
    ScanSuccess,
    ScanSuccessReturn,
    SyncFailed,
    SyncSuccess,
    OperationCompleted,
    OperationFailed,
    DeviceDiscoveryCompleted,
    SelectionNeeded,
    ActionNeeded,
}
