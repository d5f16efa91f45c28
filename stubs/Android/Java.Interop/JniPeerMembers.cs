// A plain stand-in of the Android host (Java.Interop) for the members the binding parts call: there is no Java VM behind it.
// Every call into Java that needs the VM does nothing and gives the default value (0, false, a null reference).
namespace Java.Interop
{
	/// <summary>The members of one bound Java class, looked up by their encoded name ("name.(signature)").</summary>
	public partial class JniPeerMembers
	{
		JniType jniPeerType;

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			InstanceMethods = new JniInstanceMethods ();
			StaticMethods = new JniStaticMethods ();
			StaticFields = new JniStaticFields ();
		}

		public string JniPeerTypeName { get; }

		public Type ManagedPeerType { get; }

		public JniType JniPeerType => jniPeerType ??= new JniType (JniPeerTypeName);

		public JniInstanceMethods InstanceMethods { get; }

		public JniStaticMethods StaticMethods { get; }

		public JniStaticFields StaticFields { get; }

		/// <summary>Constructors and instance methods.</summary>
		public sealed unsafe partial class JniInstanceMethods
		{
			internal JniInstanceMethods ()
			{
			}

			/// <summary>Creates the Java object of a constructor; with no VM there is none, so the reference is null.</summary>
			public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;

			public void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
			{
			}

			public void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
			}

			public void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
			}

			public void InvokeNonvirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
			}

			public bool InvokeAbstractBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public bool InvokeNonvirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public int InvokeAbstractInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public int InvokeNonvirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public long InvokeAbstractInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public long InvokeNonvirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public float InvokeAbstractSingleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public float InvokeNonvirtualSingleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public double InvokeAbstractDoubleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public JniObjectReference InvokeNonvirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
		}

		/// <summary>Static methods.</summary>
		public sealed unsafe partial class JniStaticMethods
		{
			internal JniStaticMethods ()
			{
			}

			public void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters)
			{
			}

			public bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters) => default;

			public int InvokeInt32Method (string encodedMember, JniArgumentValue* parameters) => default;

			public float InvokeSingleMethod (string encodedMember, JniArgumentValue* parameters) => default;

			public JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => default;
		}

		/// <summary>Static fields, by their encoded name ("NAME.Ltype;").</summary>
		public sealed partial class JniStaticFields
		{
			internal JniStaticFields ()
			{
			}

			public int GetInt32Value (string encodedMember) => default;

			public JniObjectReference GetObjectValue (string encodedMember) => default;
		}
	}
}
