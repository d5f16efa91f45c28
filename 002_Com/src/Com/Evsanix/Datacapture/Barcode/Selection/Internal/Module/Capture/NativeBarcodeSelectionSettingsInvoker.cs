/*
 * Wraps a Java object of the native barcode selection settings class so managed code can read and
 * change it. Each property accessor and method builds a key from the JNI method name and
 * signature. It resolves that key through the shared static _members table and invokes the Java
 * method on the wrapped instance, with arguments packed into a stack buffer. Object arguments
 * travel as raw JNI handles, and the managed wrapper is kept alive until the call returns. String
 * arguments are copied into temporary Java strings that are deleted afterwards. The settings cover
 * the duplicate filter time, enabled symbologies, selection type, gesture flags and named int,
 * float and string properties.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Util;
using Evsanix.DataCapture.Barcode.Data.Platform.Android;

namespace Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture
{
    /// <summary>
    /// The Java class name in this attribute must match the one given to _members. DoNotGenerateAcw
    /// means no Java callable wrapper is emitted for this type, so it only wraps Java instances
    /// that already exist and is never itself created from the Java side.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelectionSettings", DoNotGenerateAcw = true)]
    internal class NativeBarcodeSelectionSettingsInvoker : NativeBarcodeSelectionSettings
    {
        /// <summary>
        /// Returns the single static member table, so every instance shares one cache of resolved
        /// JNI method IDs, keyed by the __id strings used below.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Reports the managed type recorded in _members, which is this invoker class rather than
        /// the settings type it derives from.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Adopts an existing Java reference and creates no Java object. transfer tells the base
        /// constructor whether to take over and later release a local reference, or to leave it
        /// with the caller.
        /// </summary>
        public NativeBarcodeSelectionSettingsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        /// <summary>
        /// Resolves method IDs by JNI class name on first use. The Type argument is this invoker,
        /// and it is what ThresholdType reports back.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelectionSettings", typeof (NativeBarcodeSelectionSettingsInvoker));
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='getCodeDuplicateFilterMilliseconds' and count(parameter)=0]"
        public override unsafe int CodeDuplicateFilterMilliseconds {
            [Register ("getCodeDuplicateFilterMilliseconds", "()I", "GetGetCodeDuplicateFilterMillisecondsHandler")]
            get {
                const string __id = "getCodeDuplicateFilterMilliseconds.()I";
                		// InvokeAbstractInt32Method dispatches virtually on the Java object, so an
                		// override in a Java subclass is the one that runs; no argument buffer is
                		// needed, hence null.
                		var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
                		return __rm;
            }
            [Register ("setCodeDuplicateFilterMilliseconds", "(I)V", "GetSetCodeDuplicateFilterMilliseconds_IHandler")]
            set {
                const string __id = "setCodeDuplicateFilterMilliseconds.(I)V";
                		// A one-slot argument buffer on the stack, which is why the accessor is
                		// unsafe. It avoids a heap allocation per call and only lives until the
                		// accessor returns.
                		var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                		// An int is passed by value, so no reference handling or KeepAlive is
                		// needed here, unlike the object-typed setters.
                		__args [0] = new global::Java.Interop.JniArgumentValue (value);
                		_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            }
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='getEnabledSymbologies' and count(parameter)=0]"
        public override unsafe global::Java.Util.HashSet EnabledSymbologies {
            [Register ("getEnabledSymbologies", "()Ljava/util/HashSet;", "GetGetEnabledSymbologiesHandler")]
            get {
                const string __id = "getEnabledSymbologies.()Ljava/util/HashSet;";
                		// The returned local reference goes to GetObject with TransferLocalRef, so
                		// the resulting wrapper owns it and the caller must not delete it. A null
                		// Java result yields null.
                		return global::Java.Lang.Object.GetObject<global::Java.Util.HashSet> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='getSelectionType' and count(parameter)=0]"
        public override unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionType SelectionType {
            [Register ("getSelectionType", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionType;", "GetGetSelectionTypeHandler")]
            get {
                const string __id = "getSelectionType.()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionType;";
                		// Uses the same ownership transfer as EnabledSymbologies. GetObject can
                		// hand back a managed wrapper that already exists for the same Java object
                		// instead of building a new one.
                		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionType> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setSelectionType", "(Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionType;)V", "GetSetSelectionType_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionType_Handler")]
            set {
                const string __id = "setSelectionType.(Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionType;)V";
                	try {
                		var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                		// A null value is sent as IntPtr.Zero, which Java receives as null.
                		// Otherwise the raw handle of the wrapper is passed without adding a new
                		// reference.
                		__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                		_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
                	} finally {
                		// Only the raw handle goes into the buffer. Without this, the wrapper
                		// could be collected and its Java reference released before the Java call
                		// finishes.
                		global::System.GC.KeepAlive (value);
                	}
            }
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='getSingleBarcodeAutoDetectionEnabled' and count(parameter)=0]"
        public override unsafe bool SingleBarcodeAutoDetectionEnabled {
            [Register ("getSingleBarcodeAutoDetectionEnabled", "()Z", "GetGetSingleBarcodeAutoDetectionEnabledHandler")]
            get {
                const string __id = "getSingleBarcodeAutoDetectionEnabled.()Z";
                		// The boolean comes back as a managed bool directly, with no handle
                		// involved, so no ownership rules apply to the result.
                		var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
                		return __rm;
            }
            [Register ("setSingleBarcodeAutoDetectionEnabled", "(Z)V", "GetSetSingleBarcodeAutoDetectionEnabled_ZHandler")]
            set {
                // (Z)V means one boolean argument and no result; the same pattern repeats for the
                // two gesture flags below.
                const string __id = "setSingleBarcodeAutoDetectionEnabled.(Z)V";
                		var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                		__args [0] = new global::Java.Interop.JniArgumentValue (value);
                		_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            }
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='getSwipeGesturesEnabled' and count(parameter)=0]"
        public override unsafe bool SwipeGesturesEnabled {
            [Register ("getSwipeGesturesEnabled", "()Z", "GetGetSwipeGesturesEnabledHandler")]
            get {
                const string __id = "getSwipeGesturesEnabled.()Z";
                		// Reads the swipe flag from the Java object each time; nothing is cached
                		// on the managed side, so a change made from Java is seen on the next
                		// read.
                		var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
                		return __rm;
            }
            [Register ("setSwipeGesturesEnabled", "(Z)V", "GetSetSwipeGesturesEnabled_ZHandler")]
            set {
                const string __id = "setSwipeGesturesEnabled.(Z)V";
                		var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                		__args [0] = new global::Java.Interop.JniArgumentValue (value);
                		_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            }
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='getTapGestureForSelectionEnabled' and count(parameter)=0]"
        public override unsafe bool TapGestureForSelectionEnabled {
            [Register ("getTapGestureForSelectionEnabled", "()Z", "GetGetTapGestureForSelectionEnabledHandler")]
            get {
                const string __id = "getTapGestureForSelectionEnabled.()Z";
                		// Like the other flags, the value is fetched live through JNI on every
                		// access.
                		var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
                		return __rm;
            }
            [Register ("setTapGestureForSelectionEnabled", "(Z)V", "GetSetTapGestureForSelectionEnabled_ZHandler")]
            set {
                const string __id = "setTapGestureForSelectionEnabled.(Z)V";
                		var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                		__args [0] = new global::Java.Interop.JniArgumentValue (value);
                		_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            }
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='enableSymbologies' and count(parameter)=1 and parameter[1][@type='java.util.HashSet&lt;com.evsanix.datacapture.barcode.data.Symbology&gt;']]"
        [Register ("enableSymbologies", "(Ljava/util/HashSet;)V", "GetEnableSymbologies_Ljava_util_HashSet_Handler")]
        public override unsafe void EnableSymbologies (global::Java.Util.HashSet p0)
        {
            // The set is passed as a plain handle. The managed parameter is a non-generic HashSet,
            // so nothing here checks that its elements are symbologies.
            const string __id = "enableSymbologies.(Ljava/util/HashSet;)V";
            	try {
            		var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            		__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            		_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            	} finally {
            		// p0 is kept alive for the same reason as in the selection type setter: only
            		// its raw handle went into the buffer.
            		global::System.GC.KeepAlive (p0);
            	}
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='getProperty' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("getProperty", "(Ljava/lang/String;)I", "GetGetProperty_Ljava_lang_String_Handler")]
        public override unsafe int GetProperty (string p0)
        {
            const string __id = "getProperty.(Ljava/lang/String;)I";

            // Copies the managed key into a new Java string local reference before the call. The
            // finally block deletes it even if the Java method throws, so repeated calls do not
            // fill the JNI local reference table.
            var native_p0 = JNIEnv.NewString (p0);
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
                // The int comes straight from Java; no default or range check is applied here for
                // an unknown property name.
                var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
                return __rm;
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='setFloatProperty' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
        [Register ("setFloatProperty", "(Ljava/lang/String;F)V", "GetSetFloatProperty_Ljava_lang_String_FHandler")]
        public override unsafe void SetFloatProperty (string p0, float p1)
        {
            const string __id = "setFloatProperty.(Ljava/lang/String;F)V";

            // The key is converted to a Java string exactly as in GetProperty, and it is freed in
            // the finally block below.
            var native_p0 = JNIEnv.NewString (p0);
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                __args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
                // The float goes by value in the second slot. Buffer slots follow JNI parameter
                // order, matching (Ljava/lang/String;F)V: the string first, then the float.
                __args [1] = new global::Java.Interop.JniArgumentValue (p1);
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='setProperty' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
        [Register ("setProperty", "(Ljava/lang/String;I)V", "GetSetProperty_Ljava_lang_String_IHandler")]
        public override unsafe void SetProperty (string p0, int p1)
        {
            const string __id = "setProperty.(Ljava/lang/String;I)V";

            var native_p0 = JNIEnv.NewString (p0);
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                __args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
                __args [1] = new global::Java.Interop.JniArgumentValue (p1);
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='setStringProperty' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Register ("setStringProperty", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetStringProperty_Ljava_lang_String_Ljava_lang_String_Handler")]
        public override unsafe void SetStringProperty (string p0, string p1)
        {
            const string __id = "setStringProperty.(Ljava/lang/String;Ljava/lang/String;)V";

            // Key and value each become a separate Java string local reference, and both are
            // deleted in the finally block after the call.
            var native_p0 = JNIEnv.NewString (p0);
            var native_p1 = JNIEnv.NewString (p1);
            try {
                var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                __args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
                __args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                // Deletes both temporary strings whatever the outcome of the call, since neither
                // is owned by any wrapper.
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/class[@name='NativeBarcodeSelectionSettings']/method[@name='setSymbologyEnabled' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.data.Symbology'] and parameter[2][@type='boolean']]"
        [Register ("setSymbologyEnabled", "(Lcom/evsanix/datacapture/barcode/data/Symbology;Z)V", "GetSetSymbologyEnabled_Lcom_evsanix_datacapture_barcode_data_Symbology_ZHandler")]
        public override unsafe void SetSymbologyEnabled (global::Evsanix.DataCapture.Barcode.Data.Platform.Android.Symbology p0, bool p1)
        {
            const string __id = "setSymbologyEnabled.(Lcom/evsanix/datacapture/barcode/data/Symbology;Z)V";
            	try {
            		var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
            		// The symbology is a Java object wrapper, so it goes as a handle, with null
            		// sent as IntPtr.Zero. The bool follows as the second argument.
            		__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            		__args [1] = new global::Java.Interop.JniArgumentValue (p1);
            		_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            	} finally {
            		// Only p0 needs KeepAlive, because p1 is a plain bool copied into the buffer.
            		global::System.GC.KeepAlive (p0);
            	}
        }
    }
}
