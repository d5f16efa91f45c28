// A plain stand-in of the Android host (Android.Runtime.JNIEnv) for the members the binding parts call.
// There is no Java VM: a call that needs one does nothing and gives the default value (a zero handle, null,
// false); what the host itself knows (its managed peers, its class names) it answers from its own tables.
using Java.Interop;

namespace Android.Runtime
{
	/// <summary>The JNI functions that the bindings call directly.</summary>
	public static unsafe partial class JNIEnv
	{
		public static IntPtr FindClass (string classname) => JniType.GetClassHandle (classname);

		/// <summary>Looks the class up once and keeps its handle in <paramref name="cachedJniClassHandle"/>.</summary>
		public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (classname);
			return cachedJniClassHandle;
		}

		/// <summary>The class of a wrapped object: the Java class its managed peer is bound to.</summary>
		public static IntPtr GetObjectClass (IntPtr jobject)
		{
			var peer = Java.Lang.Object.PeekObject (jobject);
			return peer == null ? IntPtr.Zero : JniType.GetClassHandle (Java.Lang.Object.GetJniTypeName (peer));
		}

		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			var peer = Java.Lang.Object.PeekObject (jobject);
			return peer == null ? null : Java.Lang.Object.GetJniTypeName (peer)?.Replace ('/', '.');
		}

		/// <summary>
		/// Java null is an instance of every class. An object with a managed peer is checked against the Java
		/// names its managed type and the types it derives from are bound to; an object this host has no peer
		/// for cannot be checked and is taken as it is.
		/// </summary>
		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz)
		{
			if (obj == IntPtr.Zero)
				return true;
			var peer = Java.Lang.Object.PeekObject (obj);
			if (peer == null)
				return true;
			return Java.Lang.Object.IsBoundTo (peer.GetType (), JniType.GetClassName (clazz));
		}

		/// <summary>With no VM a reference is the object's handle itself, whatever its kind.</summary>
		public static IntPtr NewGlobalRef (IntPtr jobject) => jobject;

		public static void DeleteGlobalRef (IntPtr jobject)
		{
		}

		public static void DeleteLocalRef (IntPtr jobject)
		{
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

		/// <summary>A Java string needs the VM: there is none, so the reference is null.</summary>
		public static IntPtr NewString (string text) => IntPtr.Zero;

		/// <summary>The text of a Java string; a null reference gives null.</summary>
		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			return (Java.Lang.Object.PeekObject (value) as Java.Lang.String)?.ToString ();
		}

		/// <summary>A Java array needs the VM: there is none, so the reference is null.</summary>
		public static IntPtr NewArray<T> (T [] array) => IntPtr.Zero;

		/// <summary>The elements of a Java array; a null reference gives null.</summary>
		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;

		public static void CopyArray<T> (IntPtr src, T [] dest)
		{
		}

		public static void CopyArray<T> (T [] src, IntPtr dest)
		{
		}

		public static IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, params JValue [] constructorParameters) => IntPtr.Zero;

		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue [] constructorParameters)
		{
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => IntPtr.Zero;

		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature) => IntPtr.Zero;

		public static IntPtr GetStaticFieldID (IntPtr kls, string name, string signature) => IntPtr.Zero;

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod)
		{
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JniArgumentValue* parms)
		{
		}

		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod) => default;

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) => IntPtr.Zero;

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => IntPtr.Zero;

		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => IntPtr.Zero;

		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID) => IntPtr.Zero;

		public static void SetStaticField (IntPtr jclass, IntPtr jfieldID, IntPtr val)
		{
		}
	}
}
