namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Mobile action ids that the action prerequisite checks name.
    /// </summary>
    public static class LegacyActionIds
    {
        public const int Add = 0;
        public const int Fill = 24;
        public const int Load = 55;
        public const int Transfer = 56;
        public const int PrintLotLabels = 10003;
    }
}
