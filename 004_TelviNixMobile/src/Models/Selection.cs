/*
 * The result of a user selection, either canceled or holding the chosen item, built only through
 * the two factory methods; a canceled selection leaves Item at its default.
 */
namespace TelviNix.Mobile.Models
{
    public class Selection<T>
    {
        public bool Canceled { get; }
        public T Item { get; }

        private Selection(bool canceled)
        {
            Canceled = canceled;
        }

        private Selection(T item)
        {
            Item = item;
        }

        public static Selection<T> SelectionCanceled()
        {
            return new Selection<T>(true);
        }

        public static Selection<T> SelectionMade(T item)
        {
            return new Selection<T>(item);
        }
    }
}
