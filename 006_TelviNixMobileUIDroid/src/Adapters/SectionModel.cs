/*
 * Row record that is a header when Model is null, otherwise an item.
 */
namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class SectionModel<T>
    {
        public bool IsSection => Model == null;
        public T Model { get; set; }
        public string SectionTitle { get; set; }
    }
}
