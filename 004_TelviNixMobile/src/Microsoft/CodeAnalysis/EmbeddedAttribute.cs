/*
 * Declares the memberless marker attribute Microsoft.CodeAnalysis.EmbeddedAttribute as an internal
 * type.
 */
using System;

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
