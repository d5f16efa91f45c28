/*
 * Refers to an existing unit of measure by TId and MId.
 */
namespace TelviNix.RestApi.Interface.Models.Request;

public class UnitOfMeasureExistsRequest
{
    public int TId { get; set; }
    
    public string MId { get; set; }
}
