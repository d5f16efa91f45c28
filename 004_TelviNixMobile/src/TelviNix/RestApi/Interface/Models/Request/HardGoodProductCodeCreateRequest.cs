/*
 * Data for creating a hard-good product code: identifiers, description, lot-number requirements
 * for each operation and alternate tags. Each requirement flag is nullable, so unset differs from
 * false, and the constructor starts AlternateTags as an empty array rather than null.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.Request;

public class HardGoodProductCodeCreateRequest : IResourceIdAlternatives
{
    public HardGoodProductCodeCreateRequest()
    {
        AlternateTags = new string[0];
    }
    
    public int TId { get; set; }

    public string MId { get; set; }

    public string Description { get; set; }

    public bool? IsLotNumberRequired { get; set; }

    public bool? IsLotNumberRequiredDuringLoad { get; set; }

    public bool? IsLotNumberRequiredDuringUnload { get; set; }

    public bool? IsLotNumberRequiredDuringPick { get; set; }
    
    public bool? IsLotNumberRequiredDuringMaintenanceWorkOrder { get; set; }

    public string[] AlternateTags { get; set; }
}
