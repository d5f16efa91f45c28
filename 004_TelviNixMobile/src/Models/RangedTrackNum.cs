/*
 * Splits an input string into fixed-width parts: the first three characters, the next three, and
 * an integer parsed from the remainder. Any part whose characters are missing, or that fails to
 * parse, stays null.
 */
using TelviNix.Mobile.Extensions;
namespace TelviNix.Mobile.Models;

public class RangedTrackNum
{
    public string? CountryCode { get; set; }
    public string? IssuerCode { get; set; }
    public int? Number { get; set; }

    public static RangedTrackNum Parse(string trackNum)
    {
        if(trackNum.DoesNotHaveValue())
        {
            return new RangedTrackNum();
        }

        string? countryCode = null;
        string? issuerCode = null;
        int? number = null;

        if (trackNum.Length >= 3)
        {
            countryCode = trackNum.Substring(0, 3);
        }
        // An input of four or five characters fills only CountryCode.
        if (trackNum.Length >= 6)
        {
            issuerCode = trackNum.Substring(3, 3);
        }
        // Number is set only at exactly fourteen characters, so it comes from the last eight. For
        // example, "ABCDEF12345678" yields 12345678, while a thirteen-character input leaves it
        // null.
        if (trackNum.Length == 14 && int.TryParse(trackNum.Substring(6, trackNum.Length-6), out int _number))
        {
            number = _number;
        }
        

        return new RangedTrackNum()
        {
            CountryCode = countryCode,
            IssuerCode = issuerCode,
            Number = number
        };
    }

    public bool AllPropertiesHaveValues
    {
        get
        {
            return CountryCode.HasValue() && IssuerCode.HasValue() && Number.HasValue;
        }
    }
}
