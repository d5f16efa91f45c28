namespace Evsanix.DataCapture.Core.Common.Feedback
{
	public sealed partial class Vibration
	{

		/// <summary>
		/// <para>Default vibration amplitude constant.</para>
		/// </summary>
		[global::Android.Runtime.Register ("DEFAULT_AMPLITUDE")]
		public const int DefaultAmplitude = -1;

		/// <summary>
		/// <para>Get the default vibration.</para>
		/// </summary>
		public static Vibration DefaultVibration {
			// Each read makes a fresh call into the Java library, so two reads may return
			// different managed wrappers rather than one cached instance.
			get {
				return DefaultVibrationInternal ();
			}
		}

		/// <summary>
		/// <para>Get the duration of vibration using standard .NET interface <see cref="System.TimeSpan" /></para>
		/// </summary>
		public global::System.TimeSpan Duration {
			// AsSeconds is turned into a TimeSpan through FromSeconds, so the result follows
			// whatever second value the Java TimeInterval reports.
			get {
				return System.TimeSpan.FromSeconds(DurationInternal.AsSeconds());
			}
		}

		/// <summary>
		/// <para>This property is used to get the duration of vibration through standard .NET interface.</para>
		/// <para>If you need to get the duration, use the new property Duration </para>
		/// </summary>
		[global::System.Obsolete(@"Replaced by property Duration")]
		public global::System.TimeSpan VibrateTime {
			get {
				return System.TimeSpan.FromSeconds(VibrateTimeInternal.AsSeconds());
			}
		}
	}
}
