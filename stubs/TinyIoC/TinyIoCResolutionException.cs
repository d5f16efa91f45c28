// Stand-in of the TinyIoC container (outside code, not served as a package): the members that the parts call.
namespace TinyIoC
{
    /// <summary>
    /// Thrown when a type has no registration and cannot be built, or when building it fails.
    /// </summary>
    public class TinyIoCResolutionException : Exception
    {
        private const string ErrorText = "Unable to resolve type: {0}";

        public TinyIoCResolutionException(Type type)
            : base(string.Format(ErrorText, type.FullName))
        {
        }

        public TinyIoCResolutionException(Type type, Exception innerException)
            : base(string.Format(ErrorText, type.FullName), innerException)
        {
        }
    }
}
