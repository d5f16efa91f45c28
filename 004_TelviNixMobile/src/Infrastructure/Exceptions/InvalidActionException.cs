namespace TelviNix.Mobile.Infrastructure.Exceptions
{
    /// <summary>
    /// Thrown when an action or its workflow is not configured in a way the app can run.
    /// </summary>
    public class InvalidActionException : Exception
    {
        public InvalidActionException(string message)
            : base(message)
        {
        }
    }
}
