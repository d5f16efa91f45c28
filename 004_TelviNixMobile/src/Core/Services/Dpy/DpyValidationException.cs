/*
 * Wraps a ValidationResult in an exception and uses the result's Summary text as the message.
 */
using System;

namespace TelviNix.Mobile.Core.Services.Dpy;

public sealed class DpyValidationException : Exception
{
    public DpyValidationException(ValidationResult validation) : base(validation.Summary())
    {
        Validation = validation;
    }

    public ValidationResult Validation { get; }
}
