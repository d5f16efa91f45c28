/*
 * Declares the managed side of a Java automatic selection strategy class. It has two abstract
 * members, AsSelectionStrategy and ToJson, and a static Create that calls Java's factory and wraps
 * the result. When Java calls either member on an object whose peer is a managed subclass, the
 * connector named in that member's Register attribute returns a lazily cached delegate. That
 * delegate's n_ method finds the managed peer and forwards the call. Every Java lookup goes
 * through _members, declared at the end of the class.
 */
using System;
using Android.Runtime;
using Java.Interop;
namespace Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeAutoSelectionStrategy']"
    [Register("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAutoSelectionStrategy", DoNotGenerateAcw = true)]
    internal abstract class NativeAutoSelectionStrategy : Java.Lang.Object
    {
        /// <summary>
        /// The new modifier hides the inherited class_ref; this property returns this Java class's
        /// handle from _members.
        /// </summary>
        internal static new nint class_ref
        {
            get
            {
                return Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAutoSelectionStrategy._members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Unlike the invoker's Advanced setting, these runtime-facing overrides are marked Never,
        /// so editors hide them entirely.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAutoSelectionStrategy._members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass
        {
            get
            {
                return Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAutoSelectionStrategy._members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// The runtime calls this when wrapping an existing Java object, passing on the reference
        /// and its ownership mode.
        /// </summary>
        protected NativeAutoSelectionStrategy(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Cached delegate for asSelectionStrategy, filled on first request by the connector below.
        /// </summary>
        static Delegate? cb_asSelectionStrategy;
#pragma warning disable 0169
        static Delegate GetAsSelectionStrategyHandler()
        {
            if (cb_asSelectionStrategy == null)
                cb_asSelectionStrategy = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_AsSelectionStrategy);
            return cb_asSelectionStrategy;
        }

        static IntPtr n_AsSelectionStrategy(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer leaves the caller's reference alone, and ! asserts that the managed
            // peer exists.
            var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAutoSelectionStrategy>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The returned strategy is handed back to Java as a new local reference.
            return JNIEnv.ToLocalJniHandle(__this.AsSelectionStrategy());
        }
#pragma warning restore 0169

        [Register("asSelectionStrategy", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;", "GetAsSelectionStrategyHandler")]
        public abstract Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy AsSelectionStrategy();

        [Register("create", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAutoSelectionStrategy;", "")]
        public static unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAutoSelectionStrategy Create()
        {
            const string __id = "create.()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAutoSelectionStrategy;";
            // Static Java factory call with no arguments, looked up by name and signature.
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            // TransferLocalRef gives the wrapper ownership of the returned reference, and !
            // declares the result non-null to callers.
            return global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAutoSelectionStrategy>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// Cached delegate for toJson, created by GetToJsonHandler on first use.
        /// </summary>
        static Delegate? cb_toJson;
#pragma warning disable 0169
        static Delegate GetToJsonHandler()
        {
            if (cb_toJson == null)
                cb_toJson = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_ToJson);
            return cb_toJson;
        }

        static IntPtr n_ToJson(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAutoSelectionStrategy>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The managed JSON string is copied into a new Java string whose handle is returned to
            // Java.
            return JNIEnv.NewString(__this.ToJson());
        }
#pragma warning restore 0169

        [Register("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
        public abstract string ToJson();

        /// <summary>
        /// Although _members is declared last, every member above reads it only at call time, so
        /// its position in the class does not matter.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAutoSelectionStrategy", typeof(global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAutoSelectionStrategy));
    }
}
