// A plain stand-in of the Android host (Android.Runtime) for the members the binding parts call: there is no Java VM behind it.
namespace Android.Runtime
{
	/// <summary>Ties a managed type or member to its Java name (and, for a member, its JNI signature and connector).</summary>
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public sealed partial class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector) : this (name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }

		public string Signature { get; set; }

		public string Connector { get; set; }

		public bool DoNotGenerateAcw { get; set; }
	}
}
