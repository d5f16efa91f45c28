/*
 * Defines the option sets for named-resolution fallback, duplicate registrations, and resolving
 * unregistered types.
 */
namespace TinyIoC {
  public enum NamedResolutionFailureActions {
    AttemptUnnamedResolution = 0,
    Fail = 1,
  }

  public enum DuplicateImplementationActions {
    RegisterSingle = 0,
    RegisterMultiple = 1,
    Fail = 2,
  }

  public enum UnregisteredResolutionActions {
    AttemptResolve = 0,
    Fail = 1,
    GenericsOnly = 2,
  }
}
