/*
 * Wraps a Java toast-settings object through JNI so managed code can read and change its fields:
 * whether toasts are shown, two optional colors, and five optional messages. Every property
 * accessor, constructor and Copy goes through the shared _members table: it turns managed
 * arguments into JNI values, calls the Java getter, setter or constructor by its signature string,
 * and releases any temporary local references afterwards. The Java colors are boxed Integer
 * objects, so the public int? properties convert to and from the internal Java.Lang.Integer
 * properties. A Java object exists only after a constructor has called SetHandle.
 */
#nullable enable
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Spark.UI
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']"
    [Register("com/evsanix/datacapture/barcode/spark/ui/SparkScanToastSettings", DoNotGenerateAcw = true)]
    public sealed class SparkScanToastSettings : global::Java.Lang.Object
    {
        /// <summary>
        /// Per-type table of the Java class and its method IDs, shared by every instance; each call
        /// below finds its target by the "name.signature" or signature string it passes.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/ui/SparkScanToastSettings", typeof (SparkScanToastSettings));

        /// <summary>
        /// Public entry point that accepts plain nullable ints and boxes each non-null color into a
        /// Java Integer before chaining to the internal eight-argument constructor; a null color
        /// stays null so the Java side receives a null reference.
        /// </summary>
        public SparkScanToastSettings(
            bool toastEnabled,
            int? toastBackgroundColor,
            int? toastTextColor,
            string? targetModeEnabledMessage,
            string? targetModeDisabledMessage,
            string? continuousModeEnabledMessage,
            string? continuousModeDisabledMessage,
            string? cameraTimeoutMessage
        ) : this(
                toastEnabled,
                toastBackgroundColor != null ? new global::Java.Lang.Integer(toastBackgroundColor.Value) : null,
                toastTextColor != null ? new global::Java.Lang.Integer(toastTextColor.Value) : null,
                targetModeEnabledMessage,
                targetModeDisabledMessage,
                continuousModeEnabledMessage,
                continuousModeDisabledMessage,
                cameraTimeoutMessage
                ) {
        }

        /// <summary>
        /// Managed view of the background color; reads and writes go through
        /// ToastBackgroundColorInternal, so each access crosses into Java.
        /// </summary>
        public int? ToastBackgroundColor
        {
            // A null Java Integer short-circuits to null through ?.; otherwise IntValue unboxes
            // it, so a stored Integer of 255 reads back as 255.
            get => ((global::Java.Lang.Number?)ToastBackgroundColorInternal)?.IntValue();
            // Boxes the value on every set; assigning null clears the Java field rather than
            // leaving the old color.
            set => ToastBackgroundColorInternal = value != null ? new global::Java.Lang.Integer(value.Value) : null;
        }

        /// <summary>
        /// Same conversion as ToastBackgroundColor, applied to ToastTextColorInternal.
        /// </summary>
        public Int32? ToastTextColor
        {
            // Null on the Java side becomes null here; any other Integer is unboxed with IntValue.
            get => ((global::Java.Lang.Number?)ToastTextColorInternal)?.IntValue();
            // Each non-null assignment creates a new Java Integer, which the internal setter hands
            // to Java by its handle.
            set => ToastTextColorInternal = value != null ? new global::Java.Lang.Integer(value.Value) : null;
        }

        /// <summary>
        /// Handle of the Java class looked up by _members, for code that needs the class reference
        /// itself.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }
        /// <summary>
        /// Lets the Java.Lang.Object base route its own calls through this type's member table
        /// instead of a table for a base class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }
        /// <summary>
        /// Java class the base uses to tell this bound type apart from managed subclasses when it
        /// dispatches calls.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed counterpart of ThresholdClass; both come from the same _members entry, so they
        /// stay consistent.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object instead of creating one; GetObject uses this path, for
        /// example when Copy returns a new instance, and transfer says who owns the passed
        /// reference.
        /// </summary>
        internal SparkScanToastSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {}


        /// <summary>
        /// Calls the Java no-argument constructor; the base call starts the wrapper with no handle
        /// so the body can attach a new Java object.
        /// </summary>
        [Register (".ctor", "()V", "")]
        public unsafe SparkScanToastSettings () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Signature of the Java constructor to invoke; it must match the registered "()V" or
            // the lookup fails.
            const string __id = "()V";
            // A non-zero handle means a Java object is already attached to this wrapper, so
            // creating another would leave one of them orphaned; return without doing anything.
            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;

            // Starts the Java construction for the runtime type of this, so a managed subclass
            // gets its own Java counterpart and not a plain instance.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
            // Takes ownership of the returned local reference; the base keeps its own reference,
            // so the local one must not be deleted here.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Completes construction only after SetHandle, because the Java constructor is run on
            // the handle that is now attached.
            _members.InstanceMethods.FinishCreateInstance (__id, this, null);
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/constructor[@name='SparkScanToastSettings' and count(parameter)=8 and parameter[1][@type='boolean'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='java.lang.Integer'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.lang.String']]"
        [Register (".ctor", "(ZLjava/lang/Integer;Ljava/lang/Integer;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
        internal unsafe SparkScanToastSettings (bool toastEnabled, global::Java.Lang.Integer? toastBackgroundColor, global::Java.Lang.Integer? toastTextColor, string? targetModeEnabledMessage, string? targetModeDisabledMessage, string? continuousModeEnabledMessage, string? continuousModeDisabledMessage, string? cameraTimeoutMessage) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Descriptor for the eight-argument Java constructor: a boolean, two Integer objects,
            // then five String objects, in the same order as the __args slots below.
            const string __id = "(ZLjava/lang/Integer;Ljava/lang/Integer;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
            // Skips creation when a handle is already set, as in the no-argument constructor.
            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;

            // Each message becomes a Java string local reference before the try block, so the
            // finally block can release all five even if the constructor call throws.
            IntPtr native_targetModeEnabledMessage = JNIEnv.NewString (targetModeEnabledMessage);
            IntPtr native_targetModeDisabledMessage = JNIEnv.NewString (targetModeDisabledMessage);
            IntPtr native_continuousModeEnabledMessage = JNIEnv.NewString (continuousModeEnabledMessage);
            IntPtr native_continuousModeDisabledMessage = JNIEnv.NewString (continuousModeDisabledMessage);
            IntPtr native_cameraTimeoutMessage = JNIEnv.NewString (cameraTimeoutMessage);
            try {
                // Eight slots on the stack, one per Java parameter; the order must match the
                // descriptor exactly, since JNI matches arguments by position.
                JniArgumentValue* __args = stackalloc JniArgumentValue [8];
                __args [0] = new JniArgumentValue (toastEnabled);
                // A null color is passed as a zero handle, which Java sees as null; otherwise the
                // handle of the Integer wrapper is passed.
                __args [1] = new JniArgumentValue ((toastBackgroundColor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) toastBackgroundColor).Handle);
                __args [2] = new JniArgumentValue ((toastTextColor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) toastTextColor).Handle);
                __args [3] = new JniArgumentValue (native_targetModeEnabledMessage);
                __args [4] = new JniArgumentValue (native_targetModeDisabledMessage);
                __args [5] = new JniArgumentValue (native_continuousModeEnabledMessage);
                __args [6] = new JniArgumentValue (native_continuousModeDisabledMessage);
                __args [7] = new JniArgumentValue (native_cameraTimeoutMessage);
                // Creates the Java object with the filled argument array; the same array is passed
                // again to FinishCreateInstance.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
                // Attaches the new object before FinishCreateInstance, which needs the handle in
                // place.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                // Local references are deleted only for messages that were non-null, so a null
                // message never has its zero handle passed to DeleteLocalRef; without this
                // cleanup, repeated construction would pile up local references.
                if (targetModeEnabledMessage != null) {
                    JNIEnv.DeleteLocalRef (native_targetModeEnabledMessage);
                }
                if (targetModeDisabledMessage != null) {
                    JNIEnv.DeleteLocalRef (native_targetModeDisabledMessage);
                }
                if (continuousModeEnabledMessage != null) {
                    JNIEnv.DeleteLocalRef (native_continuousModeEnabledMessage);
                }
                if (continuousModeDisabledMessage != null) {
                    JNIEnv.DeleteLocalRef (native_continuousModeDisabledMessage);
                }
                if (cameraTimeoutMessage != null) {
                    JNIEnv.DeleteLocalRef (native_cameraTimeoutMessage);
                }
                // Keeps the Integer wrappers reachable until the Java call has returned; otherwise
                // the garbage collector could release them while Java is still reading their
                // handles.
                System.GC.KeepAlive (toastBackgroundColor);
                System.GC.KeepAlive (toastTextColor);
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/constructor[@name='SparkScanToastSettings' and count(parameter)=10 and parameter[1][@type='boolean'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='java.lang.Integer'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.lang.String'] and parameter[9][@type='int'] and parameter[10][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
        [Register (".ctor", "(ZLjava/lang/Integer;Ljava/lang/Integer;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ILkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
        internal unsafe SparkScanToastSettings (bool p0, global::Java.Lang.Integer? p1, global::Java.Lang.Integer? p2, string? p3, string? p4, string? p5, string? p6, string? p7, int p8, global::Kotlin.Jvm.Internal.DefaultConstructorMarker? p9) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Descriptor for the ten-argument constructor, which adds an int and a Kotlin
            // DefaultConstructorMarker after the eight fields.
            const string __id = "(ZLjava/lang/Integer;Ljava/lang/Integer;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ILkotlin/jvm/internal/DefaultConstructorMarker;)V";
            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;

            // Same string conversion as the eight-argument constructor, for p3 to p7.
            IntPtr native_p3 = JNIEnv.NewString (p3);
            IntPtr native_p4 = JNIEnv.NewString (p4);
            IntPtr native_p5 = JNIEnv.NewString (p5);
            IntPtr native_p6 = JNIEnv.NewString (p6);
            IntPtr native_p7 = JNIEnv.NewString (p7);
            try {
                // Ten slots, one per Java parameter, in descriptor order.
                JniArgumentValue* __args = stackalloc JniArgumentValue [10];
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                __args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                __args [3] = new JniArgumentValue (native_p3);
                __args [4] = new JniArgumentValue (native_p4);
                __args [5] = new JniArgumentValue (native_p5);
                __args [6] = new JniArgumentValue (native_p6);
                __args [7] = new JniArgumentValue (native_p7);
                // p8 is passed to Java unchanged; in Kotlin's defaults-constructor convention, its
                // bits choose which parameters are replaced by their default values.
                __args [8] = new JniArgumentValue (p8);
                // The marker is passed by handle, or as a zero handle when p9 is null.
                __args [9] = new JniArgumentValue ((p9 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p9).Handle);
                var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                // Only non-null p3 to p7 have local references to release.
                if (p3 != null) {
                    JNIEnv.DeleteLocalRef (native_p3);
                }
                if (p4 != null) {
                    JNIEnv.DeleteLocalRef (native_p4);
                }
                if (p5 != null) {
                    JNIEnv.DeleteLocalRef (native_p5);
                }
                if (p6 != null) {
                    JNIEnv.DeleteLocalRef (native_p6);
                }
                if (p7 != null) {
                    JNIEnv.DeleteLocalRef (native_p7);
                }
                // Keeps the three reference-type arguments alive until after the call that used
                // their handles.
                System.GC.KeepAlive (p1);
                System.GC.KeepAlive (p2);
                System.GC.KeepAlive (p9);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='getCameraTimeoutMessage' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='setCameraTimeoutMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        public unsafe string? CameraTimeoutMessage {
            [Register ("getCameraTimeoutMessage", "()Ljava/lang/String;", "")]
            get {
                // Calls the Java getter directly without virtual dispatch; GetString takes over
                // the returned local reference, converts it to a managed string and releases it,
                // and a null Java string comes back as null.
                return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getCameraTimeoutMessage.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setCameraTimeoutMessage", "(Ljava/lang/String;)V", "")]
            set {
                // The value is turned into a Java string first, so the try/finally around the
                // setter call always covers its release.
                IntPtr native_message = JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_message);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod ("setCameraTimeoutMessage.(Ljava/lang/String;)V", this, __args);
                } finally {
                    // Releases the temporary string only when one was made for a non-null value.
                    if (value != null) {
                        JNIEnv.DeleteLocalRef (native_message);
                    }
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='getContinuousModeDisabledMessage' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='setContinuousModeDisabledMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        public unsafe string? ContinuousModeDisabledMessage {
            [Register ("getContinuousModeDisabledMessage", "()Ljava/lang/String;", "")]
            get {
                // Same read path as CameraTimeoutMessage, using the getter for this message.
                return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getContinuousModeDisabledMessage.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setContinuousModeDisabledMessage", "(Ljava/lang/String;)V", "")]
            set {
                // Same conversion, call and release pattern as the CameraTimeoutMessage setter.
                IntPtr native_message = JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_message);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod ("setContinuousModeDisabledMessage.(Ljava/lang/String;)V", this, __args);
                } finally {
                    if (value != null) {
                        JNIEnv.DeleteLocalRef (native_message);
                    }
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='getContinuousModeEnabledMessage' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='setContinuousModeEnabledMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        public unsafe string? ContinuousModeEnabledMessage {
            [Register ("getContinuousModeEnabledMessage", "()Ljava/lang/String;", "")]
            get {
                // Reads the message through the Java getter; a null Java string becomes null.
                return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getContinuousModeEnabledMessage.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setContinuousModeEnabledMessage", "(Ljava/lang/String;)V", "")]
            set {
                // The temporary Java string for the value is released in finally after the setter
                // call.
                IntPtr native_message = JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_message);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod ("setContinuousModeEnabledMessage.(Ljava/lang/String;)V", this, __args);
                } finally {
                    if (value != null) {
                        JNIEnv.DeleteLocalRef (native_message);
                    }
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='getTargetModeDisabledMessage' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='setTargetModeDisabledMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        public unsafe string? TargetModeDisabledMessage {
            [Register ("getTargetModeDisabledMessage", "()Ljava/lang/String;", "")]
            get {
                // Reads the message through the Java getter, and GetString releases the local
                // reference.
                return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getTargetModeDisabledMessage.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setTargetModeDisabledMessage", "(Ljava/lang/String;)V", "")]
            set {
                // Converts the value, calls the Java setter, then releases the temporary string if
                // the value was non-null.
                IntPtr native_message = JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_message);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod ("setTargetModeDisabledMessage.(Ljava/lang/String;)V", this, __args);
                } finally {
                    if (value != null) {
                        JNIEnv.DeleteLocalRef (native_message);
                    }
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='getTargetModeEnabledMessage' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='setTargetModeEnabledMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        public unsafe string? TargetModeEnabledMessage {
            [Register ("getTargetModeEnabledMessage", "()Ljava/lang/String;", "")]
            get {
                // Reads the message through the Java getter in the same way as the other message
                // getters.
                return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getTargetModeEnabledMessage.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setTargetModeEnabledMessage", "(Ljava/lang/String;)V", "")]
            set {
                // Same set pattern: convert, invoke the setter non-virtually, release in finally.
                IntPtr native_message = JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_message);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod ("setTargetModeEnabledMessage.(Ljava/lang/String;)V", this, __args);
                } finally {
                    if (value != null) {
                        JNIEnv.DeleteLocalRef (native_message);
                    }
                }
            }
        }

        /// <summary>
        /// Raw Java Integer form of the background color, used by ToastBackgroundColor to convert
        /// between int? and the boxed Java type.
        /// </summary>
        internal unsafe global::Java.Lang.Integer? ToastBackgroundColorInternal {
            [Register ("getToastBackgroundColor", "()Ljava/lang/Integer;", "")]
            get {
                // GetObject wraps the returned local reference as a Java.Lang.Integer and takes
                // ownership of it; a null result gives null.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getToastBackgroundColor.()Ljava/lang/Integer;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setToastBackgroundColor", "(Ljava/lang/Integer;)V", "")]
            set {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null value clears the Java field by passing a zero handle.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod ("setToastBackgroundColor.(Ljava/lang/Integer;)V", this, __args);
                } finally {
                    // Keeps the Integer wrapper alive until the setter has returned.
                    System.GC.KeepAlive (value);
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='getToastEnabled' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='setToastEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
        public unsafe bool ToastEnabled {
            // A primitive boolean, so no boxing or reference cleanup is needed in either accessor.
            [Register ("getToastEnabled", "()Z", "")]
            get {
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getToastEnabled.()Z", this, null);
            }
            [Register ("setToastEnabled", "(Z)V", "")]
            set {
                // The setter has no try/finally because a bool argument holds no JNI reference to
                // release.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod ("setToastEnabled.(Z)V", this, __args);
            }
        }

        /// <summary>
        /// Raw Java Integer form of the text color, used by ToastTextColor.
        /// </summary>
        internal unsafe global::Java.Lang.Integer? ToastTextColorInternal {
            [Register ("getToastTextColor", "()Ljava/lang/Integer;", "")]
            get {
                // Wraps the returned Integer, or gives null when Java returns null.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getToastTextColor.()Ljava/lang/Integer;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setToastTextColor", "(Ljava/lang/Integer;)V", "")]
            set {
                // Same pattern as ToastBackgroundColorInternal: pass the handle or zero, then keep
                // the wrapper alive until the call returns.
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod ("setToastTextColor.(Ljava/lang/Integer;)V", this, __args);
                } finally {
                    System.GC.KeepAlive (value);
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanToastSettings']/method[@name='copy' and count(parameter)=8 and parameter[1][@type='boolean'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='java.lang.Integer'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.lang.String']]"
        [Register ("copy", "(ZLjava/lang/Integer;Ljava/lang/Integer;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanToastSettings;", "")]
        internal unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanToastSettings Copy (bool toastEnabled, global::Java.Lang.Integer? toastBackgroundColor, global::Java.Lang.Integer? toastTextColor, string? targetModeEnabledMessage, string? targetModeDisabledMessage, string? continuousModeEnabledMessage, string? continuousModeDisabledMessage, string? cameraTimeoutMessage)
        {
            // Descriptor matching the eight-argument constructor's parameters, with a return type
            // of this class; Java builds a separate object from the given values.
            const string __id = "copy.(ZLjava/lang/Integer;Ljava/lang/Integer;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanToastSettings;";
            // The five messages become local references before the try block, so that finally can
            // release them however the call ends.
            IntPtr native_targetModeEnabledMessage = JNIEnv.NewString (targetModeEnabledMessage);
            IntPtr native_targetModeDisabledMessage = JNIEnv.NewString (targetModeDisabledMessage);
            IntPtr native_continuousModeEnabledMessage = JNIEnv.NewString (continuousModeEnabledMessage);
            IntPtr native_continuousModeDisabledMessage = JNIEnv.NewString (continuousModeDisabledMessage);
            IntPtr native_cameraTimeoutMessage = JNIEnv.NewString (cameraTimeoutMessage);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [8];
                __args [0] = new JniArgumentValue (toastEnabled);
                __args [1] = new JniArgumentValue ((toastBackgroundColor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) toastBackgroundColor).Handle);
                __args [2] = new JniArgumentValue ((toastTextColor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) toastTextColor).Handle);
                __args [3] = new JniArgumentValue (native_targetModeEnabledMessage);
                __args [4] = new JniArgumentValue (native_targetModeDisabledMessage);
                __args [5] = new JniArgumentValue (native_continuousModeEnabledMessage);
                __args [6] = new JniArgumentValue (native_continuousModeDisabledMessage);
                __args [7] = new JniArgumentValue (native_cameraTimeoutMessage);
                // A non-virtual call on this instance; the result is a local reference to the
                // object Java returns.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
                // GetObject takes ownership of the returned reference and gives back a managed
                // wrapper, built through the handle constructor when none exists yet; the
                // null-forgiving operator assumes Java never returns null here.
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanToastSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            } finally {
                // Cleanup runs after the return value has been wrapped, so releasing the argument
                // strings does not affect the returned object.
                if (targetModeEnabledMessage != null) {
                    JNIEnv.DeleteLocalRef (native_targetModeEnabledMessage);
                }
                if (targetModeDisabledMessage != null) {
                    JNIEnv.DeleteLocalRef (native_targetModeDisabledMessage);
                }
                if (continuousModeEnabledMessage != null) {
                    JNIEnv.DeleteLocalRef (native_continuousModeEnabledMessage);
                }
                if (continuousModeDisabledMessage != null) {
                    JNIEnv.DeleteLocalRef (native_continuousModeDisabledMessage);
                }
                if (cameraTimeoutMessage != null) {
                    JNIEnv.DeleteLocalRef (native_cameraTimeoutMessage);
                }
                // Keeps the passed Integer wrappers alive until Java has finished copying from
                // them.
                System.GC.KeepAlive (toastBackgroundColor);
                System.GC.KeepAlive (toastTextColor);
            }
        }
    }
}
