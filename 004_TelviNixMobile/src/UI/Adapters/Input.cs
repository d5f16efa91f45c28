/*
 * Keeps a value of T, lets subclasses correct it in AfterValueChanged, and then pushes the result
 * to the view.
 */
using TelviNix.Mobile.UI.Constants;

namespace TelviNix.Mobile.UI.Adapters
{
    public class Input<T>(T initialValue, Action<T>? afterValueChanged = null, DecimalPrecision? precision = null)
    {
        private readonly Action<T>? afterValueChanged = afterValueChanged;
        private T value = initialValue;

        public T Value
        {
            get => value;
            set
            {
                this.value = value;
                AfterValueChanged(value);
                // Passes the field rather than the assigned value, so the view shows any
                // correction that AfterValueChanged made.
                SetTextOnView?.Invoke(this.value);
            }
        }

        public Action<T>? SetTextOnView
        {
            private get;
            set;
        }

        public DecimalPrecision? Precision { get; } = precision;

        /// <summary>
        /// Overrides call this with the corrected value, so it is stored before the callback runs.
        /// </summary>
        public virtual void AfterValueChanged(T newValue)
        {
            value = newValue;
            afterValueChanged?.Invoke(newValue);
        }
    }
}
