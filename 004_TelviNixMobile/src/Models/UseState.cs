/*
 * A use state record; StoppedUseStates is a static id list shared by all code.
 */
namespace TelviNix.Mobile.Models
{
    public class UseState
    {
        public static int[] StoppedUseStates = { 118, 119, 120, 128 };
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsEmpty { get; set; }
    }
}
