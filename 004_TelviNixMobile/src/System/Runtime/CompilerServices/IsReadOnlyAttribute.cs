/*
 * Declares System.Runtime.CompilerServices.IsReadOnlyAttribute internally, as a marker with only a
 * parameterless constructor.
 */
namespace System.Runtime.CompilerServices
{
    internal sealed class IsReadOnlyAttribute : Attribute
    {
        public IsReadOnlyAttribute()
        { }
    }
}
