#define TINYIOC_INTERNAL

using System.Linq.Expressions;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace TinyIoC
{
    /// <summary>
    /// Defines the action that should be taken when attempting to register a
    /// type and there is an existing registration.
    /// </summary>
    public enum DuplicateImplementationActions
    {
        /// <summary>
        /// Replace the existing registration.
        /// </summary>
        RegisterSingle,

        /// <summary>
        /// Add an additional registration, keeping the existing one.
        /// </summary>
        RegisterMultiple,

        /// <summary>
        /// Raise an exception.
        /// </summary>
        Fail,
    }

    /// <summary>
    /// Defines the action that should be taken when a named resolution is
    /// requested, but it cannot be resolved.
    /// </summary>
    public enum NamedResolutionFailureActions
    {
        /// <summary>
        /// Attempt an unnamed resolution rather than failing.
        /// </summary>
        AttemptUnnamedResolution,

        /// <summary>
        /// Fail.
        /// </summary>
        Fail,
    }

    /// <summary>
    /// Defines the action that should be taken when attempting to resolve a type that has
    /// not been registered.
    /// </summary>
    public enum UnregisteredResolutionActions
    {
        /// <summary>
        /// Attempt to resolve the type, even if the type has not been registered.
        /// 
        /// Throw an exception if the type cannot be resolved.
        /// </summary>
        AttemptResolve,

        /// <summary>
        /// Throw an exception.
        /// </summary>
        Fail,

        /// <summary>
        /// Only attempt to resolved unregistered if the type is generic
        /// </summary>
        GenericsOnly,
    }
}
