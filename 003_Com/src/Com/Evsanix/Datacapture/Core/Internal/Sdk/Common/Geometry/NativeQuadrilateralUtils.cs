/*
 * Exposes five static Java helpers of NativeQuadrilateralUtils to managed code: QuadContains
 * returns a bool and QuadDistance a float for a Quadrilateral and a Point, and QuadGetCenter,
 * QuadGetHeight and QuadGetWidth take a Quadrilateral alone. Each helper packs its arguments into
 * stack-allocated JNI slots and calls the Java static method by name and JNI signature through a
 * shared JniPeerMembers table. It then converts the result, from Z to bool, from F to float, or
 * from an object reference to a managed Point. GC.KeepAlive in each finally block keeps the
 * argument wrappers alive until the call returns. The abstract class, its constructors and its
 * invoker let Java instances be created or wrapped, although the helpers need no instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry {
    /// <summary>
    /// Abstract with a public constructor, so it can be subclassed, but all five helpers are static
    /// and are called without an instance.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/evsanix/datacapture/core/internal/sdk/common/geometry/NativeQuadrilateralUtils", DoNotGenerateAcw=true)]
    public abstract class NativeQuadrilateralUtils : global::Java.Lang.Object {
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common.geometry']/class[@name='NativeQuadrilateralUtils']/method[@name='quadContains' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Quadrilateral'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
        [Register ("quadContains", "(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;Lcom/evsanix/datacapture/core/common/geometry/Point;)Z", "")]
        public static unsafe bool QuadContains (global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral quad, global::Evsanix.DataCapture.Core.Common.Geometry.Point point)
        {
            // The try block spans the Java call so the finally block keeps both wrappers alive
            // even when the Java method throws.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null argument becomes a null JNI reference (IntPtr.Zero) and is passed on
                // without a managed check.
                __args [0] = new JniArgumentValue ((quad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) quad).Handle);
                __args [1] = new JniArgumentValue ((point == null) ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
                // The key is the name followed by the signature: a Quadrilateral and a Point as
                // object parameters and a Z (boolean) result, returned as a bool.
                var __rm = _members.StaticMethods.InvokeBooleanMethod ("quadContains.(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;Lcom/evsanix/datacapture/core/common/geometry/Point;)Z", __args);
                return __rm;
            } finally {
                GC.KeepAlive (quad);
                GC.KeepAlive (point);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common.geometry']/class[@name='NativeQuadrilateralUtils']/method[@name='quadDistance' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Quadrilateral'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
        [Register ("quadDistance", "(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;Lcom/evsanix/datacapture/core/common/geometry/Point;)F", "")]
        public static unsafe float QuadDistance (global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral quad, global::Evsanix.DataCapture.Core.Common.Geometry.Point point)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((quad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) quad).Handle);
                __args [1] = new JniArgumentValue ((point == null) ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
                // Same argument layout as QuadContains, but the signature ends in F, so
                // InvokeSingleMethod returns the Java float as a float.
                var __rm = _members.StaticMethods.InvokeSingleMethod ("quadDistance.(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;Lcom/evsanix/datacapture/core/common/geometry/Point;)F", __args);
                return __rm;
            } finally {
                GC.KeepAlive (quad);
                GC.KeepAlive (point);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common.geometry']/class[@name='NativeQuadrilateralUtils']/method[@name='quadGetCenter' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Quadrilateral']]"
        [Register ("quadGetCenter", "(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)Lcom/evsanix/datacapture/core/common/geometry/Point;", "")]
        public static unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Point QuadGetCenter (global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral quad)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // One slot is enough because the signature takes only the Quadrilateral.
                __args [0] = new JniArgumentValue ((quad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) quad).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("quadGetCenter.(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)Lcom/evsanix/datacapture/core/common/geometry/Point;", __args);
                // Wraps the returned reference as a managed Point, which takes ownership of the
                // local reference.
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                GC.KeepAlive (quad);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common.geometry']/class[@name='NativeQuadrilateralUtils']/method[@name='quadGetHeight' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Quadrilateral']]"
        [Register ("quadGetHeight", "(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)F", "")]
        public static unsafe float QuadGetHeight (global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral quad)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((quad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) quad).Handle);
                // Returns the Java float from quadGetHeight unchanged; QuadGetWidth below follows
                // the same pattern for quadGetWidth.
                var __rm = _members.StaticMethods.InvokeSingleMethod ("quadGetHeight.(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)F", __args);
                return __rm;
            } finally {
                GC.KeepAlive (quad);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common.geometry']/class[@name='NativeQuadrilateralUtils']/method[@name='quadGetWidth' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Quadrilateral']]"
        [Register ("quadGetWidth", "(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)F", "")]
        public static unsafe float QuadGetWidth (global::Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral quad)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((quad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) quad).Handle);
                var __rm = _members.StaticMethods.InvokeSingleMethod ("quadGetWidth.(Lcom/evsanix/datacapture/core/common/geometry/Quadrilateral;)F", __args);
                return __rm;
            } finally {
                GC.KeepAlive (quad);
            }
        }

        /// <summary>
        /// Hides the inherited class_ref and returns the JNI class handle for
        /// NativeQuadrilateralUtils from the member table.
        /// </summary>
        internal new static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

		/// <summary>
		/// Member table shared by the static helpers and the constructor; it resolves method IDs
		/// from the name-plus-signature keys used above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/geometry/NativeQuadrilateralUtils", typeof (NativeQuadrilateralUtils));

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType give the base Java.Lang.Object this binding's Java
        /// class handle and its managed type.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when wrapping an existing Java object; it attaches the handle with the given
        /// ownership and does not create a new Java instance.
        /// </summary>
        protected NativeQuadrilateralUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common.geometry']/class[@name='NativeQuadrilateralUtils']/constructor[@name='NativeQuadrilateralUtils' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe NativeQuadrilateralUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means this object is already bound to a Java instance, so no
            // second Java object is created.
            if (Handle != IntPtr.Zero)
                return;

            // Allocates a Java instance for the runtime type, then SetHandle binds it to this
            // object before FinishCreateInstance runs the ()V constructor.
            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

    }

    /// <summary>
    /// Concrete class the runtime can instantiate to wrap a Java NativeQuadrilateralUtils object
    /// that has no managed subclass; it adds no methods of its own.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/evsanix/datacapture/core/internal/sdk/common/geometry/NativeQuadrilateralUtils", DoNotGenerateAcw=true)]
    internal class NativeQuadrilateralUtilsInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeQuadrilateralUtils {

        public NativeQuadrilateralUtilsInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        /// <summary>
        /// Separate member table for the same Java class, keyed to the invoker type and returned by
        /// the two overrides below.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/geometry/NativeQuadrilateralUtils", typeof (NativeQuadrilateralUtilsInvoker));

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

     }
}
