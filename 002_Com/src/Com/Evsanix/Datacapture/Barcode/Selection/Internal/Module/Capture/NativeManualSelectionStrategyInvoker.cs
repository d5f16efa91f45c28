/*
 * Concrete wrapper used when a Java manual selection strategy object has no managed subclass. It
 * forwards AsSelectionStrategy and ToJson to the Java object through its own member table, then
 * converts the results back into managed objects. Both calls dispatch virtually, so Java-side
 * overrides run.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture
{

    // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeManualSelectionStrategy']"
    [global::Android.Runtime.RegisterAttribute("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeManualSelectionStrategy", DoNotGenerateAcw=true)]
    internal class NativeManualSelectionStrategyInvoker : global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeManualSelectionStrategy {

        /// <summary>
        /// Returns this invoker's static table, so method IDs are cached once for all invoker
        /// instances.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java reference; transfer decides whether the wrapper takes over
        /// releasing a local reference.
        /// </summary>
        public NativeManualSelectionStrategyInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        /// <summary>
        /// Uses the same Java class name as the abstract base but records this invoker as the
        /// managed type.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeManualSelectionStrategy", typeof (NativeManualSelectionStrategyInvoker));

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeManualSelectionStrategy']/method[@name='asSelectionStrategy' and count(parameter)=0]"
        [Register ("asSelectionStrategy", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;", "GetAsSelectionStrategyHandler")]
        public override unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy AsSelectionStrategy ()
        {
            const string __id = "asSelectionStrategy.()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;";
            try {
                // Calls the Java method on the wrapped object with no arguments; virtual dispatch
                // picks up any Java override.
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                // TransferLocalRef hands the returned local reference to the wrapper, which then
                // owns and releases it.
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeManualSelectionStrategy']/method[@name='toJson' and count(parameter)=0]"
        [Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
        public override unsafe string ToJson ()
        {
            const string __id = "toJson.()Ljava/lang/String;";
            try {
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                // GetString copies the Java string into a .NET string and, under TransferLocalRef,
                // deletes the local reference; a null Java string yields null.
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

    }
}
