/*
 * Binds the Java class ImageConverterInstance so C# can call it and subclass it. The class has two
 * abstract methods, and each takes a byte array and returns one. A Java object with no C# subclass
 * is wrapped in ImageConverterInstanceInvoker, which copies the array to Java and calls the Java
 * method. Calls from Java into a C# subclass arrive at the static n_ methods, which are reached
 * through the handler getters named in Register. In both directions the argument array is copied
 * back after the call, so the caller sees any in-place changes made on the other side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Internal.Sdk.Bar
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='ImageConverterInstance']"
	[global::Android.Runtime.Register ("com/evsanix/internal/sdk/bar/ImageConverterInstance", DoNotGenerateAcw=true)]
	public abstract partial class ImageConverterInstance : global::Java.Lang.Object {

		/// <summary>
		/// Register ties this method to a Java method with the JNI signature ([B)[B, which takes a
		/// byte array and returns one. It also names the static getter that supplies the callback
		/// used when a C# subclass overrides the method.
		/// </summary>
		[Register ("convertDataToJpeg", "([B)[B", "GetConvertDataToJpeg_arrayBHandler")]
		public abstract byte[] ConvertDataToJpeg (byte[] p0);

		[Register ("convertDataToPng", "([B)[B", "GetConvertDataToPng_arrayBHandler")]
		public abstract byte[] ConvertDataToPng (byte[] p0);

		/// <summary>
		/// Raw JNI class handle taken from the shared member table. ThresholdClass returns the same
		/// handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the base object the Java class and the managed
		/// type of this binding level. The base uses them to tell this class apart from a C#
		/// subclass of it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer argument decides whether this wrapper takes
		/// over the given JNI reference.
		/// </summary>
		protected ImageConverterInstance (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_convertDataToJpeg_arrayB;
#pragma warning disable 0169
		/// <summary>
		/// Builds the JNI-callable delegate on the first request and keeps it in the static field.
		/// Later requests get the same delegate, and it stays referenced while Java may call it.
		/// _JniMarshal_PPL_L takes the environment pointer, the object and one reference, and
		/// returns one reference.
		/// </summary>
		static Delegate GetConvertDataToJpeg_arrayBHandler ()
		{
			if (cb_convertDataToJpeg_arrayB == null)
				cb_convertDataToJpeg_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ConvertDataToJpeg_arrayB);
			return cb_convertDataToJpeg_arrayB;
		}

		/// <summary>
		/// Entry point for Java calls to convertDataToJpeg. It finds the C# object behind
		/// native__this and copies the Java array into a new byte[]. It then calls the override and
		/// returns a new Java array built from the result. DoNotTransfer leaves both incoming
		/// references with Java.
		/// </summary>
		static IntPtr n_ConvertDataToJpeg_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Internal.Sdk.Bar.ImageConverterInstance __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Internal.Sdk.Bar.ImageConverterInstance> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			var __ret = global::Android.Runtime.JNIEnv.NewArray (__this.ConvertDataToJpeg (p0));
			// The override may have changed p0 in place, so its bytes are written back into the
			// Java array. When Java passed null, nothing is copied.
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}

		static Delegate cb_convertDataToPng_arrayB;
#pragma warning restore 0169
		static Delegate GetConvertDataToPng_arrayBHandler ()
		{
			if (cb_convertDataToPng_arrayB == null)
				cb_convertDataToPng_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ConvertDataToPng_arrayB);
			return cb_convertDataToPng_arrayB;
		}

		static IntPtr n_ConvertDataToPng_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Internal.Sdk.Bar.ImageConverterInstance __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Internal.Sdk.Bar.ImageConverterInstance> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			var __ret = global::Android.Runtime.JNIEnv.NewArray (__this.ConvertDataToPng (p0));
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}

		/// <summary>
		/// Member table for this Java class. Every class and method lookup in this type goes
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/internal/sdk/bar/ImageConverterInstance", typeof (ImageConverterInstance));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='ImageConverterInstance']/constructor[@name='ImageConverterInstance' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ImageConverterInstance () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The handle is already set when Java created the object and the runtime is building
			// its C# peer. In that case no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				// GetType() lets a C# subclass be created as its own Java class. The handle must
				// be stored before FinishCreateInstance runs the Java constructor.
				// TransferLocalRef gives the new local reference to this object.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, __args);
			} finally {
			}
		}
	}

	/// <summary>
	/// Concrete wrapper for a Java ImageConverterInstance that has no C# subclass. Its overrides
	/// forward each call to the Java object.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/internal/sdk/bar/ImageConverterInstance", DoNotGenerateAcw=true)]
	internal class ImageConverterInstanceInvoker : ImageConverterInstance {
		public ImageConverterInstanceInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// This member table is keyed to the invoker type, so ManagedPeerType reports
		/// ImageConverterInstanceInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/internal/sdk/bar/ImageConverterInstance", typeof (ImageConverterInstanceInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='ImageConverterInstance']/method[@name='convertDataToJpeg' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("convertDataToJpeg", "([B)[B", "GetConvertDataToJpeg_arrayBHandler")]
		public unsafe override byte[] ConvertDataToJpeg (byte[] p0)
		{
			// p0 is copied into a new Java byte array. The call is virtual, so the Java object's
			// own implementation runs.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("convertDataToJpeg.([B)[B", this, __args);
				// TransferLocalRef lets the conversion release the local reference that Java
				// returned.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Java may have changed the array, so its bytes are copied back into p0 before the
				// local reference is freed. With a null p0, neither step runs.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='ImageConverterInstance']/method[@name='convertDataToPng' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("convertDataToPng", "([B)[B", "GetConvertDataToPng_arrayBHandler")]
		public unsafe override byte[] ConvertDataToPng (byte[] p0)
		{
			// Same steps as ConvertDataToJpeg, using convertDataToPng.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("convertDataToPng.([B)[B", this, __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

	}

}
