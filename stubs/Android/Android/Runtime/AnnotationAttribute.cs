// A plain stand-in of the Android host (Android.Runtime) for the members the binding parts call: there is no Java VM behind it.
namespace Android.Runtime
{
	/// <summary>Names the Java annotation type that a managed attribute binds.</summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false)]
	public sealed partial class AnnotationAttribute : Attribute
	{
		public AnnotationAttribute (string javaName)
		{
			JavaName = javaName;
		}

		public string JavaName { get; }
	}
}
