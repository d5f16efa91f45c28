/*
 * Wraps the Java SpotlightViewfinder for managed code, using the same JNI binding pattern as the
 * rectangular viewfinder. Its constructors create the Java object and attach its handle. Each
 * member resolves a Java method through the static _members table and calls it with arguments
 * packed on the stack. The whole class is marked obsolete, so any use raises a compiler warning.
 * It offers background and border colours and size setters, but no style, line style, animation or
 * dimming members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Viewfinder
{
    /// <summary>
    /// Binds to the Java class by JNI name with no generated callable wrapper. The Obsolete
    /// attribute below applies to every member, including Create.
    /// </summary>
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/ui/viewfinder/SpotlightViewfinder", DoNotGenerateAcw = true)]
    [global::System.Obsolete("This class is obsoleted in this android platform")]
    public sealed class SpotlightViewfinder : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder
    {



        /// <summary>
        /// The only factory, going through the no-argument Java constructor.
        /// </summary>
        public static global::Evsanix.DataCapture.Core.UI.Viewfinder.SpotlightViewfinder Create()
        {
            return new SpotlightViewfinder();
        }


        /// <summary>
        /// Java class handle from the cached peer type, identical to what ThresholdClass returns.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            // With ThresholdType, names the Java class and managed type this binding represents,
            // for the base class's use.
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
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
        /// Used by the runtime to wrap an existing Java object. The transfer argument decides
        /// whether this wrapper owns the reference it receives.
        /// </summary>
        internal SpotlightViewfinder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "()V", "")]
        internal unsafe SpotlightViewfinder() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early if a handle is already attached, so no second Java object is created
            // for this wrapper.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                // Allocates the Java object for the runtime type returned by GetType(), with the
                // no-argument "()V" constructor signature.
                JniObjectReference __result = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                // Sets the handle before FinishCreateInstance runs the Java constructor on this
                // instance, and takes ownership of the local reference.
                SetHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }
            finally
            {
            }
        }

        [global::Android.Runtime.Register(".ctor", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeSpotlightViewfinder;)V", "")]
        internal unsafe SpotlightViewfinder(global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeSpotlightViewfinder impl) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;


            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null impl is sent as a Java null reference.
                __args[0] = new JniArgumentValue((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object)impl).Handle);
                JniObjectReference __result = _members.InstanceMethods.StartCreateInstance("(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeSpotlightViewfinder;)V", GetType(), __args);
                SetHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeSpotlightViewfinder;)V", this, __args);
            }
            finally
            {
                // Keeps impl's wrapper alive until the Java constructor has run, so the handle
                // copied into __args stays valid.
                GC.KeepAlive(impl);
            }
        }

        /// <summary>
        /// Static table, one per class, that locates the Java class by name and caches method IDs
        /// under the __id keys used below.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/evsanix/datacapture/core/ui/viewfinder/SpotlightViewfinder", typeof(SpotlightViewfinder));

        /// <summary>
        /// Forwarded to Java on every access; the wrapper stores no copy of the colour.
        /// </summary>
        public unsafe int BackgroundColor
        {
            [global::Android.Runtime.Register("getBackgroundColor", "()I", "")]
            get
            {
                const string __id = "getBackgroundColor.()I";
                try
                {

                    var __rm = _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }

            [global::Android.Runtime.Register("setBackgroundColor", "(I)V", "")]
            set
            {
                // Method name plus JNI signature: one int parameter (I) and a void return (V).
                const string __id = "setBackgroundColor.(I)V";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // Copied by value, so there is no KeepAlive in the finally block.
                    __args[0] = new JniArgumentValue(value);
                    _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Int colour forwarded through getDisabledBorderColor and setDisabledBorderColor, with no
        /// checks on the value.
        /// </summary>
        public unsafe int DisabledBorderColor
        {
            [global::Android.Runtime.Register("getDisabledBorderColor", "()I", "")]
            get
            {
                const string __id = "getDisabledBorderColor.()I";
                try
                {

                    var __rm = _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }

            [global::Android.Runtime.Register("setDisabledBorderColor", "(I)V", "")]
            set
            {
                const string __id = "setDisabledBorderColor.(I)V";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(value);
                    _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Same marshalling as DisabledBorderColor, but through getEnabledBorderColor and
        /// setEnabledBorderColor.
        /// </summary>
        public unsafe int EnabledBorderColor
        {
            [global::Android.Runtime.Register("getEnabledBorderColor", "()I", "")]
            get
            {
                const string __id = "getEnabledBorderColor.()I";
                try
                {

                    var __rm = _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }

            [global::Android.Runtime.Register("setEnabledBorderColor", "(I)V", "")]
            set
            {
                const string __id = "setEnabledBorderColor.(I)V";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(value);
                    _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Called nonvirtually, so this Java class's own getSizeWithUnitAndAspect runs even if a
        /// subclass overrides it. A null result yields null.
        /// </summary>
        public unsafe global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnitAndAspect SizeWithUnitAndAspect
        {
            [global::Android.Runtime.Register("getSizeWithUnitAndAspect", "()Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnitAndAspect;", "")]
            get
            {
                const string __id = "getSizeWithUnitAndAspect.()Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnitAndAspect;";
                try
                {

                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnitAndAspect>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Internal accessor for the NativeSpotlightViewfinder returned by the Java _impl method.
        /// </summary>
        [global::Android.Runtime.Register("_impl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeSpotlightViewfinder;", "")]
        internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeSpotlightViewfinder _impl()
        {
            const string __id = "_impl.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeSpotlightViewfinder;";
            try
            {

                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeSpotlightViewfinder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Public accessor returning the same kind of object typed as the general NativeViewfinder.
        /// </summary>
        [global::Android.Runtime.Register("_viewfinderImpl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;", "")]
        public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder _viewfinderImpl()
        {
            const string __id = "_viewfinderImpl.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;";
            try
            {

                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Height is passed by handle and kept alive, while the width-to-height ratio is copied as
        /// a float. Both reach Java in one call.
        /// </summary>
        [global::Android.Runtime.Register("setHeightAndAspectRatio", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)V", "")]
        public unsafe void SetHeightAndAspectRatio(global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit height, float widthToHeightAspectRatio)
        {
            const string __id = "setHeightAndAspectRatio.(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((height == null) ? IntPtr.Zero : ((global::Java.Lang.Object)height).Handle);
                __args[1] = new JniArgumentValue(widthToHeightAspectRatio);
                _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(height);
            }
        }

        /// <summary>
        /// Nonvirtual call to this Java class's setSize. A null size is sent as Java null.
        /// </summary>
        [global::Android.Runtime.Register("setSize", "(Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnit;)V", "")]
        public unsafe void SetSize(global::Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnit size)
        {
            const string __id = "setSize.(Lcom/evsanix/datacapture/core/common/geometry/SizeWithUnit;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object)size).Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(size);
            }
        }

        /// <summary>
        /// Mirrors SetHeightAndAspectRatio with a width and a height-to-width ratio, the inverse
        /// orientation of that method's ratio.
        /// </summary>
        [global::Android.Runtime.Register("setWidthAndAspectRatio", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)V", "")]
        public unsafe void SetWidthAndAspectRatio(global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit width, float heightToWidthAspectRatio)
        {
            const string __id = "setWidthAndAspectRatio.(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;F)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((width == null) ? IntPtr.Zero : ((global::Java.Lang.Object)width).Handle);
                __args[1] = new JniArgumentValue(heightToWidthAspectRatio);
                _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(width);
            }
        }

    }
}
