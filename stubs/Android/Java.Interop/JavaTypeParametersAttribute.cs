// A plain stand-in of the Android host (Java.Interop) for the members the binding parts call: there is no Java VM behind it.
namespace Java.Interop
{
	/// <summary>Names the Java type parameters of a generic Java method or type.</summary>
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method, AllowMultiple = false)]
	public sealed partial class JavaTypeParametersAttribute : Attribute
	{
		public JavaTypeParametersAttribute (string [] typeParameters)
		{
			TypeParameters = typeParameters;
		}

		public string [] TypeParameters { get; }
	}
}
