/*
 * Identifies an existing location through its TId and MId.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.References;

public class ExistingLocationIdentity : IResourceIdAlternatives
{
    public int TId { get; set; }

    public string MId { get; set; }
}
