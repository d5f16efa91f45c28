/*
 * Lets managed code call a Java object that implements BarcodeFindTransformer through the
 * IBarcodeFindTransformer interface. Construction first checks that the handle really is an
 * instance of that interface, then keeps a global reference to the object's runtime class for
 * method lookup. TransformBarcodeData runs from managed to Java. The static n_ callback runs the
 * other way: a Java call is forwarded to a managed implementation, with strings converted at each
 * boundary.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Find.Capture.Platform.Android
{
    [global::Android.Runtime.RegisterAttribute ("com/evsanix/datacapture/barcode/find/capture/BarcodeFindTransformer", DoNotGenerateAcw=true)]
    internal class IBarcodeFindTransformerInvoker : global::Java.Lang.Object, IBarcodeFindTransformer {
        /// <summary>
        /// Global reference to the wrapped object's actual runtime class, set in the constructor;
        /// it serves as ThresholdClass and as the class for the method ID lookup.
        /// </summary>
        IntPtr class_ref;

        static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        public static new IBarcodeFindTransformer GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IBarcodeFindTransformer> (handle, transfer);
        }

        /// <summary>
        /// Runs before the base constructor, so a wrong handle is rejected before any wrapper is
        /// built; the error message names the object's real Java class.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.barcode.find.capture.BarcodeFindTransformer"));
            return handle;
        }

        public IBarcodeFindTransformerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference; it is promoted to a global reference so
            // that class_ref stays valid after this JNI frame ends, and the local one is then
            // deleted.
            var __type = JNIEnv.GetObjectClass (Handle);
            class_ref = JNIEnv.NewGlobalRef (__type);
            JNIEnv.DeleteLocalRef (__type);
        }

        static Delegate cb_transformBarcodeData_Ljava_lang_String_;
        #pragma warning disable 0169
        /// <summary>
        /// Builds the JNI-callable delegate only on the first request and caches it in the static
        /// field, so later registrations reuse the same delegate.
        /// </summary>
        static Delegate GetTransformBarcodeData_Ljava_lang_String_Handler ()
        {
            if (cb_transformBarcodeData_Ljava_lang_String_ == null)
                cb_transformBarcodeData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_TransformBarcodeData_Ljava_lang_String_);
            return cb_transformBarcodeData_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point when Java calls transformBarcodeData on a managed implementation: it finds
        /// the managed object and copies the Java string to a managed one without taking ownership,
        /// then returns the result as a new Java string.
        /// </summary>
        static IntPtr n_TransformBarcodeData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Find.Capture.Platform.Android.IBarcodeFindTransformer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var data = JNIEnv.GetString (native_data, JniHandleOwnership.DoNotTransfer);
            var __ret = JNIEnv.NewString (__this.TransformBarcodeData (data));
            return __ret;
        }
        #pragma warning restore 0169

        IntPtr id_transformBarcodeData_Ljava_lang_String_;
        public unsafe string TransformBarcodeData (string data)
        {
            // The method ID is looked up against class_ref on the first call and cached per
            // instance, so later calls skip GetMethodID.
            if (id_transformBarcodeData_Ljava_lang_String_ == IntPtr.Zero)
                id_transformBarcodeData_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "transformBarcodeData", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_data = JNIEnv.NewString (data);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_data);
            // TransferLocalRef lets GetString free the returned Java string's local reference once
            // it has been read.
            var __rm = JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_transformBarcodeData_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            // The argument's local reference is freed only after the call has returned, because
            // Java reads it during the call.
            JNIEnv.DeleteLocalRef (native_data);
            return __rm;
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/find/capture/BarcodeFindTransformer", typeof (IBarcodeFindTransformerInvoker));
    }
}
