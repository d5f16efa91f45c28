/*
 * Name and creation time pair, saved as JSON under the last-audit preference.
 */
using System;

namespace TelviNix.Mobile.Infrastructure;

public class AuditPreference
{
    public string Name { get; set; }
    public DateTime Created { get; set; }
}
