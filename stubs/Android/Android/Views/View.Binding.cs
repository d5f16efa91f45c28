// A plain stand-in of the Android host (Android.Views.View) for the callbacks that the binding parts override.
// The host raises none of them by itself; the base versions do nothing.
namespace Android.Views
{
	public partial class View
	{
		protected virtual void OnSizeChanged (int w, int h, int oldw, int oldh)
		{
		}

		/// <summary>The base view does not handle touches.</summary>
		public virtual bool OnTouchEvent (MotionEvent e) => false;

		protected virtual void OnWindowVisibilityChanged (ViewStates visibility)
		{
		}
	}
}
