/*
 * Managed binding for the Java manual selection strategy class. It lets managed code call the
 * static Java factory, and it lets Java call managed overrides of the two abstract members. When
 * the Java peer's methods are registered, the runtime calls the Get...Handler named in each
 * Register attribute to obtain a delegate around an n_ method. That method finds the managed
 * instance behind the Java handle and converts its result back into a JNI handle.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture {
	/// <summary>
	///  <para>Native counterpart of the manual selection strategy.</para>   
	/// </summary>
	/// <java-name>
	/// com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeManualSelectionStrategy
	/// </java-name>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeManualSelectionStrategy", DoNotGenerateAcw=true)]
	internal abstract class NativeManualSelectionStrategy : global::Java.Lang.Object {

		/// <summary>
		/// Holds the marshaling delegate after it is first created, so later requests for the
		/// handler return the same instance.
		/// </summary>
		static Delegate? cb_asSelectionStrategy;
#pragma warning disable 0169
		static Delegate GetAsSelectionStrategyHandler ()
		{
			if (cb_asSelectionStrategy is null)
				cb_asSelectionStrategy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsSelectionStrategy);
			return cb_asSelectionStrategy;
		}

		static IntPtr n_AsSelectionStrategy (IntPtr jnienv, IntPtr native__this)
		{
			// Uses DoNotTransfer because the reference belongs to the JNI caller. The trailing !
			// asserts that a managed wrapper exists for it.
			var __this = global::Java.Lang.Object.GetObject<NativeManualSelectionStrategy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a new local reference to the returned strategy, which
			// Java then owns.
			return JNIEnv.ToLocalJniHandle (__this.AsSelectionStrategy ());
		}
#pragma warning restore 0169

		static Delegate? cb_toJson;
#pragma warning disable 0169
		static Delegate GetToJsonHandler ()
		{
			if (cb_toJson is null)
				cb_toJson = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToJson);
			return cb_toJson;
		}

		static IntPtr n_ToJson (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<NativeManualSelectionStrategy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed JSON text is copied into a new Java string, and that string is returned
			// to the caller as a local reference.
			return JNIEnv.NewString (__this.ToJson ());
		}
#pragma warning restore 0169

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeManualSelectionStrategy", typeof (NativeManualSelectionStrategy));
		/// <summary>
		/// Hides the inherited class_ref so that it returns this type's JNI class from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected NativeManualSelectionStrategy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The connector name in this attribute must match the static handler method's name
		/// exactly; renaming one without the other breaks registration of the Java callback.
		/// </summary>
		[Register ("asSelectionStrategy", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;", "GetAsSelectionStrategyHandler")]
		public abstract global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy AsSelectionStrategy ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeManualSelectionStrategy']/method[@name='create' and count(parameter)=0]"
		[Register ("create", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeManualSelectionStrategy;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeManualSelectionStrategy Create ()
		{
			const string __id = "create.()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeManualSelectionStrategy;";
			try {
				// A static call with no arguments, so the argument list is null, matching the
				// empty () in the signature.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// The class is abstract, so GetObject needs a concrete managed type registered for
				// the Java class to wrap the factory result. The wrapper takes over the local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeManualSelectionStrategy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Java calls to toJson reach a managed override through GetToJsonHandler and n_ToJson
		/// above.
		/// </summary>
		[Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
		public abstract string ToJson ();
	}
}
