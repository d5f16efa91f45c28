/*
 * Persistent notification channels; the value 1000 differs from every
 * TransientNotificationChannels value.
 */
using Microsoft.Maui.Platform;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public enum PersistNotificationChannels
{
    UnpushedRecords = 1000,
}
