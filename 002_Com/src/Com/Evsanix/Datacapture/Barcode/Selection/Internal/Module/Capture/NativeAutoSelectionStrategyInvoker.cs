/*
 * Concrete NativeAutoSelectionStrategy that the runtime uses to wrap a Java object with no managed
 * subclass. Each override sends its call to Java by method name and JNI signature through this
 * type's own _members. The returned local reference is then turned into a managed wrapper or
 * string that takes ownership of it.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAutoSelectionStrategy']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAutoSelectionStrategy", DoNotGenerateAcw=true)]
	internal class NativeAutoSelectionStrategyInvoker : NativeAutoSelectionStrategy {
		/// <summary>
		/// Peer metadata for the same Java class as the base, tied to the invoker type so that
		/// ThresholdType reports NativeAutoSelectionStrategyInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAutoSelectionStrategy", typeof (NativeAutoSelectionStrategyInvoker));

		/// <summary>
		/// The handle and ownership flag pass straight to the base constructor.
		/// </summary>
		public NativeAutoSelectionStrategyInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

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

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAutoSelectionStrategy']/method[@name='asSelectionStrategy' and count(parameter)=0]"
		[Register ("asSelectionStrategy", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;", "GetAsSelectionStrategyHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy? AsSelectionStrategy ()
		{
			const string __id = "asSelectionStrategy.()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;";
			try {
				// Virtual JNI call to asSelectionStrategy on the wrapped Java object.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The result becomes a NativeSelectionStrategy wrapper that owns the local
				// reference, or null if Java returned null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAutoSelectionStrategy']/method[@name='toJson' and count(parameter)=0]"
		[Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
		public override unsafe string? ToJson ()
		{
			const string __id = "toJson.()Ljava/lang/String;";
			try {
				// Virtual JNI call to toJson; the result is a java.lang.String local reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// GetString copies the Java string into managed memory and, because of
				// TransferLocalRef, deletes the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
