/*
 * Abstract managed binding for the Java tap selection class. It exposes freeze behavior,
 * double-tap freezing and tap behavior as properties, plus a conversion to the selection type, a
 * JSON form and a static factory. Each abstract accessor and method names a static Get...Handler
 * in its Register attribute, which the runtime calls to build and cache a delegate around an n_
 * method. Each n_ method receives raw JNI environment and object handles, looks up the managed
 * instance and calls the abstract member. Object results become local JNI handles and strings
 * become new Java strings. Create goes the other way, calling the Java factory.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture
{

    // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeTapSelection']"
    [global::Android.Runtime.RegisterAttribute("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeTapSelection", DoNotGenerateAcw=true)]
    internal abstract class NativeTapSelection : global::Java.Lang.Object {
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeTapSelection']/method[@name='getFreezeBehavior' and count(parameter)=0]"
        public abstract global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionFreezeBehavior FreezeBehavior {
            // The getter and setter are registered separately, each with its own JNI signature and
            // its own handler method below.
            [Register ("getFreezeBehavior", "()Lcom/evsanix/datacapture/barcode/selection/capture/BarcodeSelectionFreezeBehavior;", "GetGetFreezeBehaviorHandler")] get;
            // The connector name must match GetSetFreezeBehavior_..._Handler exactly, or the Java
            // setter has no managed target.
            [Register ("setFreezeBehavior", "(Lcom/evsanix/datacapture/barcode/selection/capture/BarcodeSelectionFreezeBehavior;)V", "GetSetFreezeBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionFreezeBehavior_Handler")] set;
        }

        /// <summary>
        /// Holds the getter's delegate after its first creation; later handler calls return it
        /// unchanged.
        /// </summary>
        static Delegate cb_getFreezeBehavior;
#pragma warning disable 0169
        static Delegate GetGetFreezeBehaviorHandler ()
        {
            if (cb_getFreezeBehavior == null)
                cb_getFreezeBehavior = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFreezeBehavior);
            return cb_getFreezeBehavior;
        }

        static IntPtr n_GetFreezeBehavior (IntPtr jnienv, IntPtr native__this)
        {
            // Uses DoNotTransfer because the JNI caller keeps ownership of native__this; the
            // wrapper must not release it.
            global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns a new local reference to the behavior object, which Java then owns.
            return JNIEnv.ToLocalJniHandle (__this.FreezeBehavior);
        }
#pragma warning restore 0169

        static Delegate cb_setFreezeBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionFreezeBehavior_;
#pragma warning disable 0169
        static Delegate GetSetFreezeBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionFreezeBehavior_Handler ()
        {
            if (cb_setFreezeBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionFreezeBehavior_ == null)
                cb_setFreezeBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionFreezeBehavior_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFreezeBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionFreezeBehavior_);
            return cb_setFreezeBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionFreezeBehavior_;
        }

        /// <summary>
        /// native_p0 is the raw handle of the behavior Java passed in; it stays owned by the
        /// caller.
        /// </summary>
        static void n_SetFreezeBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionFreezeBehavior_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wraps the argument without taking its reference. GetObject gives null for a null
            // handle, so a Java null reaches the managed setter as null.
            global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionFreezeBehavior p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionFreezeBehavior> (native_p0, JniHandleOwnership.DoNotTransfer);
            // Assigns through the abstract property, so the managed subclass's setter decides what
            // is stored.
            __this.FreezeBehavior = p0;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeTapSelection']/method[@name='getShouldFreezeOnDoubleTap' and count(parameter)=0]"
        public abstract bool ShouldFreezeOnDoubleTap {
            // A boolean property: values cross JNI as plain bools, so neither accessor deals with
            // references.
            [Register ("getShouldFreezeOnDoubleTap", "()Z", "GetGetShouldFreezeOnDoubleTapHandler")] get;
            [Register ("setShouldFreezeOnDoubleTap", "(Z)V", "GetSetShouldFreezeOnDoubleTap_ZHandler")] set;
        }

        static Delegate cb_getShouldFreezeOnDoubleTap;
#pragma warning disable 0169
        static Delegate GetGetShouldFreezeOnDoubleTapHandler ()
        {
            // Built on first request and cached; the cast to _JniMarshal_PP_Z fixes the native
            // shape as two handles in and a bool out.
            if (cb_getShouldFreezeOnDoubleTap == null)
                cb_getShouldFreezeOnDoubleTap = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetShouldFreezeOnDoubleTap);
            return cb_getShouldFreezeOnDoubleTap;
        }

        static bool n_GetShouldFreezeOnDoubleTap (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the subclass's value directly, since a bool needs no conversion for JNI.
            return __this.ShouldFreezeOnDoubleTap;
        }
#pragma warning restore 0169

        static Delegate cb_setShouldFreezeOnDoubleTap_Z;
#pragma warning disable 0169
        static Delegate GetSetShouldFreezeOnDoubleTap_ZHandler ()
        {
            if (cb_setShouldFreezeOnDoubleTap_Z == null)
                cb_setShouldFreezeOnDoubleTap_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetShouldFreezeOnDoubleTap_Z);
            return cb_setShouldFreezeOnDoubleTap_Z;
        }

        static void n_SetShouldFreezeOnDoubleTap_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards Java's bool straight to the managed setter.
            __this.ShouldFreezeOnDoubleTap = p0;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeTapSelection']/method[@name='getTapBehavior' and count(parameter)=0]"
        public abstract global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionTapBehavior TapBehavior {
            // Mirrors FreezeBehavior: an object-valued property whose values cross as JNI handles
            // in both directions.
            [Register ("getTapBehavior", "()Lcom/evsanix/datacapture/barcode/selection/capture/BarcodeSelectionTapBehavior;", "GetGetTapBehaviorHandler")] get;
            [Register ("setTapBehavior", "(Lcom/evsanix/datacapture/barcode/selection/capture/BarcodeSelectionTapBehavior;)V", "GetSetTapBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionTapBehavior_Handler")] set;
        }

        static Delegate cb_getTapBehavior;
#pragma warning disable 0169
        static Delegate GetGetTapBehaviorHandler ()
        {
            if (cb_getTapBehavior == null)
                cb_getTapBehavior = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTapBehavior);
            return cb_getTapBehavior;
        }

        static IntPtr n_GetTapBehavior (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the managed tap behavior to a new local reference that Java takes ownership
            // of.
            return JNIEnv.ToLocalJniHandle (__this.TapBehavior);
        }
#pragma warning restore 0169

        static Delegate cb_setTapBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionTapBehavior_;
#pragma warning disable 0169
        static Delegate GetSetTapBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionTapBehavior_Handler ()
        {
            if (cb_setTapBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionTapBehavior_ == null)
                cb_setTapBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionTapBehavior_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetTapBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionTapBehavior_);
            return cb_setTapBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionTapBehavior_;
        }

        static void n_SetTapBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionTapBehavior_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The incoming handle is wrapped without taking ownership, the same as in the freeze
            // behavior setter.
            global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionTapBehavior p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionTapBehavior> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.TapBehavior = p0;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeTapSelection']/method[@name='asSelectionType' and count(parameter)=0]"
        [Register ("asSelectionType", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionType;", "GetAsSelectionTypeHandler")]
        public abstract global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionType AsSelectionType ();

        /// <summary>
        /// Cache for the AsSelectionType delegate, filled on the first call to its handler.
        /// </summary>
        static Delegate cb_asSelectionType;
#pragma warning disable 0169
        static Delegate GetAsSelectionTypeHandler ()
        {
            if (cb_asSelectionType == null)
                cb_asSelectionType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsSelectionType);
            return cb_asSelectionType;
        }

        static IntPtr n_AsSelectionType (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the managed conversion and hands Java a new local reference to the resulting
            // selection type.
            return JNIEnv.ToLocalJniHandle (__this.AsSelectionType ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeTapSelection']/method[@name='create' and count(parameter)=0]"
        [Register ("create", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeTapSelection;", "")]
        public static unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection Create ()
        {
            // The key names the static Java factory and its signature: no arguments, returning a
            // NativeTapSelection.
            const string __id = "create.()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeTapSelection;";
            try {
                // A static call with no arguments, so the argument list is null.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // The class is abstract, so GetObject needs a concrete managed type registered for
                // the Java class; the wrapper takes over the returned local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeTapSelection']/method[@name='toJson' and count(parameter)=0]"
        [Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
        public abstract string ToJson ();

        /// <summary>
        /// Cache for the toJson delegate; it is separate from the identically named field in the
        /// manual strategy class because static fields belong to each class.
        /// </summary>
        static Delegate cb_toJson;
#pragma warning disable 0169
        static Delegate GetToJsonHandler ()
        {
            if (cb_toJson == null)
                cb_toJson = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToJson);
            return cb_toJson;
        }

        static IntPtr n_ToJson (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeTapSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed JSON is copied into a new Java string, and the caller receives ownership
            // of that local reference.
            return JNIEnv.NewString (__this.ToJson ());
        }
#pragma warning restore 0169

        /// <summary>
        /// The JNI class handle held by _members, shared by all instances.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Returns the static table, so every instance shares the same cache of resolved method
            // IDs.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            // Reports the Java class of this binding from _members.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            // Reports this abstract type as the managed peer type recorded in _members.
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Subclasses pass an existing Java reference here; transfer decides who releases a local
        /// reference.
        /// </summary>
        protected NativeTapSelection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Keyed by the Java class name in the Register attribute above; Create and class_ref both
        /// resolve through this table.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeTapSelection", typeof (NativeTapSelection));
    }
}
