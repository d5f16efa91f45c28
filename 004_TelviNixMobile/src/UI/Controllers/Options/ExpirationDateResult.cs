namespace TelviNix.Mobile.UI.Controllers.Options
{
    /// <summary>
    /// What the expiration date screen hands back: the date in UTC and whether it differs from the
    /// date it was opened with.
    /// </summary>
    public class ExpirationDateResult
    {
        public DateTime ExpirationDateUtc { get; set; }

        public bool WasUpdated { get; set; }
    }
}
