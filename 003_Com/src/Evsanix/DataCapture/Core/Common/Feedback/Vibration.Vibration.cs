/*
 * Binds the Java Vibration class so managed code can create vibrations, read and set the
 * amplitude, read the duration and fetch the default vibration. Every member goes through one
 * static peer-member table. Instance members call Java methods on this class without virtual
 * lookup, and DefaultVibrationInternal calls a static Java method. The internal duration getters
 * return Java TimeInterval objects, which the other part of this partial class turns into TimeSpan
 * values through AsSeconds, so the Duration and VibrateTime properties depend on them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;

namespace Evsanix.DataCapture.Core.Common.Feedback {
    [Register ("com/evsanix/datacapture/core/common/feedback/Vibration", DoNotGenerateAcw=true)]
    public sealed partial class Vibration : global::Java.Lang.Object {

        /// <summary>
        /// Holds the class binding and method lookups shared by all members of this partial class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/feedback/Vibration", typeof (Vibration));

        internal static IntPtr class_ref {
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

        /// <summary>
        /// Wraps an existing Java Vibration reference; transfer decides whether this wrapper
        /// releases it.
        /// </summary>
        protected Vibration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [Register (".ctor", "()V", "")]
        public unsafe Vibration ()
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Leaves an already attached Java object in place.
            if (Handle != IntPtr.Zero)
                return;

            const string __id = "()V";
            // The Java constructor takes no arguments, so null is passed for the argument array.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
            // The handle must be attached before FinishCreateInstance, which is given this
            // wrapper.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance (__id, this, null);
        }

        /// <summary>
        /// Each get and each set is a separate Java call, and this wrapper caches no value.
        /// </summary>
        public unsafe int Amplitude {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.feedback']/class[@name='Vibration']/method[@name='getAmplitude' and count(parameter)=0]"
            [Register ("getAmplitude", "()I", "")]
            get {
                const string __id = "getAmplitude.()I";
                return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.feedback']/class[@name='Vibration']/method[@name='setAmplitude' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("setAmplitude", "(I)V", "")]
            set {
                const string __id = "setAmplitude.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The new amplitude travels as a plain JNI int, so there is no reference to free.
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Read by the public Duration property, which converts the result with AsSeconds into a
        /// TimeSpan; for example, 1.5 seconds becomes a TimeSpan of 1500 milliseconds.
        /// </summary>
        internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Time.TimeInterval DurationInternal {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.feedback']/class[@name='Vibration']/method[@name='getDuration' and count(parameter)=0]"
            [Register ("getDuration", "()Lcom/evsanix/datacapture/core/time/TimeInterval;", "")]
            get {
                const string __id = "getDuration.()Lcom/evsanix/datacapture/core/time/TimeInterval;";

                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // The wrapper takes over the returned local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Time.TimeInterval> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Hide conversion of deprecated method
        [global::System.ObsoleteAttribute (@"deprecated")]
        internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Time.TimeInterval VibrateTimeInternal {
            // Backs the obsolete VibrateTime property, which converts the result to a TimeSpan the
            // same way Duration does.
            [Register ("getVibrateTime", "()Lcom/evsanix/datacapture/core/time/TimeInterval;", "")]
            get {
                const string __id = "getVibrateTime.()Lcom/evsanix/datacapture/core/time/TimeInterval;";

                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Time.TimeInterval> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        [Register ("defaultVibration", "()Lcom/evsanix/datacapture/core/common/feedback/Vibration;", "")]
        internal static unsafe global::Evsanix.DataCapture.Core.Common.Feedback.Vibration DefaultVibrationInternal ()
        {
            const string __id = "defaultVibration.()Lcom/evsanix/datacapture/core/common/feedback/Vibration;";
            // Called on the Vibration class itself, so no instance or companion object is needed;
            // the public DefaultVibration property calls this on every read, so each read is a new
            // Java call.
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
            return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Feedback.Vibration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register ("setDuration", "(Lcom/evsanix/datacapture/core/time/TimeInterval;)V", "")]
        public unsafe void SetDuration (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Time.TimeInterval? _set___)
        {
            const string __id = "setDuration.(Lcom/evsanix/datacapture/core/time/TimeInterval;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null interval is passed to Java as a null reference.
                __args [0] = new JniArgumentValue ((_set___ == null) ? IntPtr.Zero : _set___.Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the interval wrapper alive until the Java call returns, so its handle is
                // not released while the call runs.
                GC.KeepAlive (_set___);
            }
        }
    }
}
