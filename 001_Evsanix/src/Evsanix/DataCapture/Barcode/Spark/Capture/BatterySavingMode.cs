/*
 * Exposes a Java enum to .NET through JNI bindings. The Auto, Off and On properties read the
 * enum's constants from the Java class's static fields, and ValueOf and Values call the Java
 * static methods of the same names. Each Java reference that comes back is wrapped as a managed
 * BatterySavingMode. Every lookup goes through the single shared _members table, which is keyed by
 * the JNI class name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Spark.Capture
{
    [Register("com/evsanix/datacapture/barcode/spark/capture/BatterySavingMode", DoNotGenerateAcw = true)]
    public sealed class BatterySavingMode : Java.Lang.Enum
    {
        /// <summary>
        /// Member table tying this type to its Java class. Every field read, method call and
        /// threshold override below resolves through it, so the class name string must match the
        /// Java class exactly.
        /// </summary>
        private static readonly JniPeerMembers _members =
            new XAPeerMembers("com/evsanix/datacapture/barcode/spark/capture/BatterySavingMode", typeof(BatterySavingMode));

        [Register("AUTO")]
        public static BatterySavingMode Auto
        {
            get
            {
                // Each access fetches the static field again rather than caching it.
                // TransferLocalRef hands the returned local reference to the managed wrapper to
                // release. The field key is the constant's name followed by its JNI type
                // descriptor.
                return Java.Lang.Object.GetObject<BatterySavingMode>(
                    _members.StaticFields.GetObjectValue("AUTO.Lcom/evsanix/datacapture/barcode/spark/capture/BatterySavingMode;").Handle,
                    JniHandleOwnership.TransferLocalRef);
            }
        }

        [Register("OFF")]
        public static BatterySavingMode Off
        {
            get
            {
                return Java.Lang.Object.GetObject<BatterySavingMode>(
                    _members.StaticFields.GetObjectValue("OFF.Lcom/evsanix/datacapture/barcode/spark/capture/BatterySavingMode;").Handle,
                    JniHandleOwnership.TransferLocalRef);
            }
        }

        [Register("ON")]
        public static BatterySavingMode On
        {
            get
            {
                return Java.Lang.Object.GetObject<BatterySavingMode>(
                    _members.StaticFields.GetObjectValue("ON.Lcom/evsanix/datacapture/barcode/spark/capture/BatterySavingMode;").Handle,
                    JniHandleOwnership.TransferLocalRef);
            }
        }

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Both thresholds point at this binding's own Java class and managed type, taken from
        /// _members.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java object; transfer states who owns
        /// javaReference.
        /// </summary>
        internal BatterySavingMode(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/spark/capture/BatterySavingMode;", "")]
        public static unsafe BatterySavingMode ValueOf(string value)
        {
            // A Java string is created here as a local reference, and the finally block deletes it
            // whether or not the call throws.
            IntPtr nativeValue = JNIEnv.NewString(value);
            try
            {
                // One-slot argument buffer on the stack; slot 0 carries the string handle as
                // valueOf's only parameter.
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeValue);
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod(
                    "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/spark/capture/BatterySavingMode;", args);
                // Java's valueOf matches constant names exactly, so "AUTO" resolves but "auto"
                // does not.
                return Java.Lang.Object.GetObject<BatterySavingMode>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeValue);
            }
        }

        [Register("values", "()[Lcom/evsanix/datacapture/barcode/spark/capture/BatterySavingMode;", "")]
        public static unsafe BatterySavingMode[] Values()
        {
            JniObjectReference result = _members.StaticMethods.InvokeObjectMethod(
                "values.()[Lcom/evsanix/datacapture/barcode/spark/capture/BatterySavingMode;", null);
            // GetArray turns the returned Java array into a managed array of wrapped elements and
            // takes over the array's local reference.
            return (BatterySavingMode[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(BatterySavingMode));
        }
    }
}
