/*
 * Wraps a Java RectangularViewfinder object so managed code can create and configure it through
 * JNI. Each Create overload calls one internal constructor, which allocates the Java object,
 * attaches its handle to this wrapper, and then runs the matching Java constructor. After that,
 * every property and method looks up its Java method in the shared static _members table by a
 * "name.signature" key, packs any arguments into a stack buffer, and calls into Java. Returned
 * objects come back as managed wrappers built from the Java local reference. The wrapper keeps no
 * values of its own beyond the Java handle, so colours, dimming, style and size are all read from
 * and written to the Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Viewfinder
{
    /// <summary>
    /// Binds this type to the Java class of that JNI name. DoNotGenerateAcw = true means no Android
    /// callable wrapper is generated for it, so the Java class must already exist in the app.
    /// </summary>
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinder", DoNotGenerateAcw = true)]
    public sealed class RectangularViewfinder : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder
    {



        /// <summary>
        /// Creates the Java object through the no-argument constructor, which is marked deprecated
        /// below.
        /// </summary>
        public static global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinder Create()
        {
            return new RectangularViewfinder();
        }

        /// <summary>
        /// A null style is passed to Java as a null reference. Whether that is accepted is decided
        /// on the Java side.
        /// </summary>
        public static global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinder Create(global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderStyle style)
        {
            return new RectangularViewfinder(style);
        }

        /// <summary>
        /// Either argument may be null and reaches Java as null. This and its constructor are the
        /// only members shown that set a line style.
        /// </summary>
        public static global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinder Create(global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderStyle style, global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle lineStyle)
        {
            return new RectangularViewfinder(style, lineStyle);
        }

        /// <summary>
        /// Handle of the Java class itself, not of an instance, taken from the peer type cached in
        /// _members. ThresholdClass returns the same handle.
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
            // Together with ThresholdType, tells the base class which Java class and which managed
            // type this binding stands for.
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
        /// Runtime constructor that wraps an existing Java object from a raw reference, as when
        /// GetObject needs a wrapper for a returned handle. The transfer argument says whether this
        /// wrapper takes ownership of that reference.
        /// </summary>
        internal RectangularViewfinder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "()V", "")]
        [global::System.Obsolete("deprecated")]
        internal unsafe RectangularViewfinder() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a Java handle is already attached to this instance, so no second
            // Java object is made for the same wrapper.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                // StartCreateInstance allocates the Java object for GetType(), the actual runtime
                // type, with constructor signature "()V": no arguments, void return.
                JniObjectReference __result = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                // The handle must be set before FinishCreateInstance, which runs the Java
                // constructor on this instance. TransferLocalRef gives the local reference to the
                // wrapper, so it is neither leaked nor released twice.
                SetHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }
            finally
            {
            }
        }

        [global::Android.Runtime.Register(".ctor", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinder;)V", "")]
        internal unsafe RectangularViewfinder(global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeRectangularViewfinder impl) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;


            try
            {
                // Reserves one JNI argument slot on the stack. It lives until the method returns,
                // which is long enough because the JNI call finishes before then.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null impl becomes a Java null reference rather than an exception here.
                __args[0] = new JniArgumentValue((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object)impl).Handle);
                JniObjectReference __result = _members.InstanceMethods.StartCreateInstance("(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinder;)V", GetType(), __args);
                SetHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinder;)V", this, __args);
            }
            finally
            {
                // Keeps impl reachable until the JNI call has finished, so its finalizer cannot
                // release the Java reference whose raw handle sits in __args.
                GC.KeepAlive(impl);
            }
        }

        [global::Android.Runtime.Register(".ctor", "(Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderStyle;)V", "")]
        internal unsafe RectangularViewfinder(global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderStyle style) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;


            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // Only the raw handle is copied into the slot. The style wrapper itself must stay
                // alive, which the finally block ensures.
                __args[0] = new JniArgumentValue((style == null) ? IntPtr.Zero : ((global::Java.Lang.Object)style).Handle);
                JniObjectReference __result = _members.InstanceMethods.StartCreateInstance("(Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderStyle;)V", GetType(), __args);
                SetHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderStyle;)V", this, __args);
            }
            finally
            {
                GC.KeepAlive(style);
            }
        }

        [global::Android.Runtime.Register(".ctor", "(Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderStyle;Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;)V", "")]
        internal unsafe RectangularViewfinder(global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderStyle style, global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle lineStyle) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;


            try
            {
                // Two slots, in the order of the Java signature: style first, then lineStyle.
                // Swapping them would pass objects of the wrong Java class.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((style == null) ? IntPtr.Zero : ((global::Java.Lang.Object)style).Handle);
                __args[1] = new JniArgumentValue((lineStyle == null) ? IntPtr.Zero : ((global::Java.Lang.Object)lineStyle).Handle);
                JniObjectReference __result = _members.InstanceMethods.StartCreateInstance("(Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderStyle;Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;)V", GetType(), __args);
                SetHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderStyle;Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;)V", this, __args);
            }
            finally
            {
                // Both wrappers are kept alive, because both of their raw handles were handed to
                // Java.
                GC.KeepAlive(style);
                GC.KeepAlive(lineStyle);
            }
        }

        /// <summary>
        /// Static per-class table that finds the Java class by this JNI name and caches constructor
        /// and method IDs by the __id strings used below. Every member in this class goes through
        /// it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinder", typeof(RectangularViewfinder));

        public unsafe global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderAnimation Animation
        {
            [global::Android.Runtime.Register("getAnimation", "()Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderAnimation;", "")]
            get
            {
                // The key is the Java method name, a dot, and its JNI signature. Here that is no
                // arguments, returning a RectangularViewfinderAnimation object.
                const string __id = "getAnimation.()Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderAnimation;";
                try
                {

                    // InvokeAbstractObjectMethod dispatches virtually on the Java object, so a
                    // Java subclass override would be the one that runs.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    // GetObject wraps the returned local reference and takes ownership of it. A
                    // null Java result yields null.
                    return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderAnimation>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            [global::Android.Runtime.Register("setAnimation", "(Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderAnimation;)V", "")]
            set
            {
                const string __id = "setAnimation.(Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderAnimation;)V";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // A null value reaches Java as null.
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
                }
                finally
                {
                    // Holds value alive until setAnimation has returned, since only its raw handle
                    // was passed.
                    GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Each read and write crosses JNI and nothing is cached. Two reads can therefore differ if
        /// Java code changes the colour between them.
        /// </summary>
        public unsafe int Color
        {
            [global::Android.Runtime.Register("getColor", "()I", "")]
            get
            {
                const string __id = "getColor.()I";
                try
                {

                    var __rm = _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }

            [global::Android.Runtime.Register("setColor", "(I)V", "")]
            set
            {
                const string __id = "setColor.(I)V";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // The int is copied by value into the slot, so no KeepAlive is needed, unlike
                    // for object arguments.
                    __args[0] = new JniArgumentValue(value);
                    _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// F in the signatures is a Java float. No range check is made here, and any value,
        /// including NaN or a negative one, is forwarded to Java unchanged.
        /// </summary>
        public unsafe float Dimming
        {
            [global::Android.Runtime.Register("getDimming", "()F", "")]
            get
            {
                const string __id = "getDimming.()F";
                try
                {

                    var __rm = _members.InstanceMethods.InvokeAbstractSingleMethod(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }

            [global::Android.Runtime.Register("setDimming", "(F)V", "")]
            set
            {
                const string __id = "setDimming.(F)V";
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
        /// Int property with the same pass-through marshalling as Color, backed by the
        /// getDisabledColor and setDisabledColor Java methods.
        /// </summary>
        public unsafe int DisabledColor
        {
            [global::Android.Runtime.Register("getDisabledColor", "()I", "")]
            get
            {
                const string __id = "getDisabledColor.()I";
                try
                {

                    var __rm = _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }

            [global::Android.Runtime.Register("setDisabledColor", "(I)V", "")]
            set
            {
                const string __id = "setDisabledColor.(I)V";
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
        /// Float property forwarded like Dimming, through getDisabledDimming and
        /// setDisabledDimming.
        /// </summary>
        public unsafe float DisabledDimming
        {
            [global::Android.Runtime.Register("getDisabledDimming", "()F", "")]
            get
            {
                const string __id = "getDisabledDimming.()F";
                try
                {

                    var __rm = _members.InstanceMethods.InvokeAbstractSingleMethod(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }

            [global::Android.Runtime.Register("setDisabledDimming", "(F)V", "")]
            set
            {
                const string __id = "setDisabledDimming.(F)V";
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
        /// There is no setter, so in this wrapper a line style can only be chosen through the
        /// two-argument Create or constructor.
        /// </summary>
        public unsafe global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle LineStyle
        {
            [global::Android.Runtime.Register("getLineStyle", "()Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;", "")]
            get
            {
                const string __id = "getLineStyle.()Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;";
                try
                {

                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Unlike most members, this uses InvokeNonvirtualObjectMethod, which calls the
        /// implementation declared on this Java class even if a subclass overrides it.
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
        /// Also read-only here. The style is fixed by the Create overload used, or left to the Java
        /// side when none is given.
        /// </summary>
        public unsafe global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderStyle Style
        {
            [global::Android.Runtime.Register("getStyle", "()Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderStyle;", "")]
            get
            {
                const string __id = "getStyle.()Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderStyle;";
                try
                {

                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderStyle>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Returns the NativeRectangularViewfinder object reported by the Java _impl method. It is
        /// internal, so only this assembly can reach it.
        /// </summary>
        [global::Android.Runtime.Register("_impl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinder;", "")]
        internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeRectangularViewfinder _impl()
        {
            const string __id = "_impl.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinder;";
            try
            {

                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeRectangularViewfinder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Unlike _impl, this is public and typed as the more general NativeViewfinder.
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
        /// Sends a height with its unit and a width-to-height ratio to Java in a single call. Only
        /// height is an object that needs KeepAlive; the ratio is copied into the second slot.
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
        /// Both arguments are plain floats, so nothing has to be kept alive. Neither fraction nor
        /// aspectRatio is range-checked before reaching Java.
        /// </summary>
        [global::Android.Runtime.Register("setShorterDimensionAndAspectRatio", "(FF)V", "")]
        public unsafe void SetShorterDimensionAndAspectRatio(float fraction, float aspectRatio)
        {
            const string __id = "setShorterDimensionAndAspectRatio.(FF)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(fraction);
                __args[1] = new JniArgumentValue(aspectRatio);
                _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Like the SizeWithUnitAndAspect getter, this uses a nonvirtual call, so this Java class's
        /// own setSize runs.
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
        /// Mirrors SetHeightAndAspectRatio, but here the ratio is height-to-width, the inverse of
        /// that method's width-to-height.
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
