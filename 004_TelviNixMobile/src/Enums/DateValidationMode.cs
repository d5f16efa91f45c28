/*
 * The date checks a field can require; Disabled is the zero default value.
 */
namespace TelviNix.Mobile.Enums;

public enum DateValidationMode
{
    Disabled,
    DateMustBeInThePast,
    DateMustBeInTheFuture,
    DateMustBeInRange
}
