/*
 * Wraps the outcome of a lookup for valve type options: either a success carrying the options or a
 * failure carrying an error message, each built by a static factory.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TelviNix.Mobile.Models;

public class ValidValveTypesQueryResult
{
    public ValidValveTypesQueryResult()
    {
        // Starts empty so that a result made by FailureFor still holds a sequence rather than null
        // for ValidValveTypes.
        ValidValveTypes = new CustomAssetInfoOption[0];
    }

    public bool Success { get; set; }

    /// <summary>
    /// Kept out of JSON because it is only the inverse of Success.
    /// </summary>
    [JsonIgnore]
    public bool Failure => !Success;

    public string ErrorMessage { get; set; }

    public IEnumerable<CustomAssetInfoOption> ValidValveTypes { get; set; }

    public static ValidValveTypesQueryResult SuccessFor(IEnumerable<CustomAssetInfoOption> options)
    {
        return new ValidValveTypesQueryResult
        {
            Success = true,
            ValidValveTypes = options
        };
    }

    public static ValidValveTypesQueryResult FailureFor(string errorMessage)
    {
        return new ValidValveTypesQueryResult
        {
            Success = false,
            ErrorMessage = errorMessage
        };
    }
}
