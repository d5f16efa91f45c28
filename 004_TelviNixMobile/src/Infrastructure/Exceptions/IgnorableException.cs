namespace TelviNix.Mobile.Infrastructure.Exceptions
{
    /// <summary>
    /// An exception that the crash and event reporting leave out.
    /// </summary>
    public class IgnorableException : Exception
    {
    }
}
