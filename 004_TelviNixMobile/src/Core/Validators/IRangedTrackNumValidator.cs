/*
 * Checks a tag string against ranged track number constraints and returns validity with an error
 * message.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Validators;

public interface IRangedTrackNumValidator
{
    (bool Valid, string ErrorMessage) Validate(string tag, RangedTrackNumConstraints constraints);
}
