/*
 * Exposes a Java zoom-switch control to C# as a managed peer object: each property and method
 * packs its arguments into a JNI argument array, forwards the call to the Java object behind
 * Handle, and wraps any returned reference in a managed object. Every class keeps one static
 * _members table that looks up Java members by "name.signature" strings, so each string must match
 * the Java side exactly. Constructors create the Java object first, bind its handle to this
 * instance, then complete construction. Bitmap, resource-ID and object-argument calls all pass
 * through four private helpers. The nested Companion exposes fromJson, and ZoomState with its
 * singleton cases ZoomedIn and ZoomedOut mirrors a Java state type, while ZoomStateInvoker is a
 * concrete class that can wrap a ZoomState reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Evsanix.DataCapture.Core.Source;
using Evsanix.DataCapture.Core.Capture;
using Evsanix.DataCapture.Core.UI.Gesture;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Java.Interop;
using Evsanix.DataCapture.Core.UI;

namespace Evsanix.DataCapture.Core.UI.Control
{
    /// <summary>
    /// Binds this managed type to the named Java class; DoNotGenerateAcw means no Java wrapper
    /// class is produced for it, so the Java class must already exist at run time.
    /// </summary>
    [Register("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl", DoNotGenerateAcw = true)]
    public sealed class ZoomSwitchControl : Java.Lang.Object, IControl
    {
        /// <summary>
        /// Shared by all instances: caches JNI class, method and field lookups for this Java class,
        /// keyed by "name.signature" strings such as
        /// "getZoomedInImage.()Landroid/graphics/Bitmap;".
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl", typeof(ZoomSwitchControl));

        /// <summary>
        /// Raw JNI handle of the Java class, read through the shared member table.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Returning this class's own table makes every lookup in this file resolve against
        /// ZoomSwitchControl's Java class rather than a base class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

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
        /// Used when an existing Java object is wrapped; transfer tells the peer whether it takes
        /// over the given reference or leaves it with the caller.
        /// </summary>
        internal ZoomSwitchControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe ZoomSwitchControl(Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means a Java object is already bound to this instance, so creating
            // a second one here would orphan it.
            if (Handle != IntPtr.Zero)
            {
                return;
            }
            const string signature = "(Landroid/content/Context;)V";
            try
            {
                // One JNI argument slot on the stack; a null context is passed to Java as a null
                // reference.
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : context.Handle);
                // Order matters: the Java object is created for this runtime type, SetHandle binds
                // it and takes over the local reference, and only then FinishCreateInstance
                // completes construction using this peer.
                JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                // Keeps the context wrapper reachable until the JNI call has returned, so its
                // handle cannot be released while Java is still using it.
                GC.KeepAlive(context);
            }
        }

        /// <summary>
        /// Builds the control from an existing icons handler and toggle button; each argument is
        /// passed by handle, with null sent as a null reference.
        /// </summary>
        [Register(".ctor", "(Lcom/evsanix/datacapture/core/internal/module/ui/control/zoom/ZoomControlIconsHandler;Lcom/evsanix/datacapture/core/internal/module/ui/control/ToggleImageButton;)V", "")]
        public unsafe ZoomSwitchControl(Com.Evsanix.Datacapture.Core.Internal.Module.UI.Control.Zoom.ZoomControlIconsHandler iconsHandler, Com.Evsanix.Datacapture.Core.Internal.Module.UI.Control.ToggleImageButton view) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
            {
                return;
            }
            const string signature = "(Lcom/evsanix/datacapture/core/internal/module/ui/control/zoom/ZoomControlIconsHandler;Lcom/evsanix/datacapture/core/internal/module/ui/control/ToggleImageButton;)V";
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(iconsHandler == null ? IntPtr.Zero : iconsHandler.Handle);
                args[1] = new JniArgumentValue(view == null ? IntPtr.Zero : view.Handle);
                JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                // Both wrappers are kept alive until construction has finished on the Java side.
                GC.KeepAlive(iconsHandler);
                GC.KeepAlive(view);
            }
        }

        /// <summary>
        /// Nothing is cached on the managed side: each get and set crosses JNI through GetBitmap or
        /// SetBitmap, so reads reflect whatever the Java object currently holds.
        /// </summary>
        public Bitmap ZoomedInImage
        {
            [Register("getZoomedInImage", "()Landroid/graphics/Bitmap;", "")]
            get { return GetBitmap("getZoomedInImage.()Landroid/graphics/Bitmap;"); }
            [Register("setZoomedInImage", "(Landroid/graphics/Bitmap;)V", "")]
            set { SetBitmap("setZoomedInImage.(Landroid/graphics/Bitmap;)V", value); }
        }

        /// <summary>
        /// Same pattern as ZoomedInImage; only the Java accessor names differ.
        /// </summary>
        public Bitmap ZoomedInPressedImage
        {
            [Register("getZoomedInPressedImage", "()Landroid/graphics/Bitmap;", "")]
            get { return GetBitmap("getZoomedInPressedImage.()Landroid/graphics/Bitmap;"); }
            [Register("setZoomedInPressedImage", "(Landroid/graphics/Bitmap;)V", "")]
            set { SetBitmap("setZoomedInPressedImage.(Landroid/graphics/Bitmap;)V", value); }
        }

        public Bitmap ZoomedOutImage
        {
            [Register("getZoomedOutImage", "()Landroid/graphics/Bitmap;", "")]
            get { return GetBitmap("getZoomedOutImage.()Landroid/graphics/Bitmap;"); }
            [Register("setZoomedOutImage", "(Landroid/graphics/Bitmap;)V", "")]
            set { SetBitmap("setZoomedOutImage.(Landroid/graphics/Bitmap;)V", value); }
        }

        public Bitmap ZoomedOutPressedImage
        {
            [Register("getZoomedOutPressedImage", "()Landroid/graphics/Bitmap;", "")]
            get { return GetBitmap("getZoomedOutPressedImage.()Landroid/graphics/Bitmap;"); }
            [Register("setZoomedOutPressedImage", "(Landroid/graphics/Bitmap;)V", "")]
            set { SetBitmap("setZoomedOutPressedImage.(Landroid/graphics/Bitmap;)V", value); }
        }

        /// <summary>
        /// Each of these IControl callbacks forwards its single object argument through
        /// InvokeAbstractWithPeer, so the call reaches the Java object's own implementation.
        /// </summary>
        [Register("_onDataCaptureContextChanged", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)V", "")]
        public void _onDataCaptureContextChanged(DataCaptureContext dataCaptureContext)
        {
            InvokeAbstractWithPeer("_onDataCaptureContextChanged.(Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)V", dataCaptureContext);
        }

        [Register("_onDataCaptureViewChanged", "(Lcom/evsanix/datacapture/core/ui/DataCaptureView;)V", "")]
        public void _onDataCaptureViewChanged(DataCaptureView dataCaptureView)
        {
            InvokeAbstractWithPeer("_onDataCaptureViewChanged.(Lcom/evsanix/datacapture/core/ui/DataCaptureView;)V", dataCaptureView);
        }

        /// <summary>
        /// The frame source is an interface type; only its Java handle crosses JNI, with null sent
        /// as a null reference.
        /// </summary>
        [Register("_onFrameSourceChanged", "(Lcom/evsanix/datacapture/core/source/FrameSource;)V", "")]
        public void _onFrameSourceChanged(IFrameSource frameSource)
        {
            InvokeAbstractWithPeer("_onFrameSourceChanged.(Lcom/evsanix/datacapture/core/source/FrameSource;)V", frameSource);
        }

        [Register("_onZoomGestureChanged", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", "")]
        public void _onZoomGestureChanged(IZoomGesture zoomGesture)
        {
            InvokeAbstractWithPeer("_onZoomGestureChanged.(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", zoomGesture);
        }

        /// <summary>
        /// Two overloads share one Java name; the signature part of the member string ("Control"
        /// versus "Class") decides which Java method is called.
        /// </summary>
        [Register("_removeChildControl", "(Lcom/evsanix/datacapture/core/ui/control/Control;)V", "")]
        public void _removeChildControl(IControl control)
        {
            InvokeAbstractWithPeer("_removeChildControl.(Lcom/evsanix/datacapture/core/ui/control/Control;)V", control);
        }

        /// <summary>
        /// The type parameter attribute records the Java bound on the class argument; C# does not
        /// enforce it, so callers must pass the Class of a Control subtype themselves.
        /// </summary>
        [Register("_removeChildControl", "(Ljava/lang/Class;)V", "")]
        [JavaTypeParameters(new string[] { "T extends com.evsanix.datacapture.core.ui.control.Control" })]
        public void _removeChildControl(Java.Lang.Class type)
        {
            InvokeAbstractWithPeer("_removeChildControl.(Ljava/lang/Class;)V", type);
        }

        [Register("get_childControls", "()Ljava/util/List;", "")]
        public unsafe IList<IControl> Get_childControls()
        {
            // Passing null as the argument pointer is how a zero-argument call is made.
            JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("get_childControls.()Ljava/util/List;", this, null);
            // The returned java.util.List is wrapped as an IList<IControl>; TransferLocalRef hands
            // the local reference to the wrapper, which then owns it.
            return JavaList<IControl>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("get_isControlGroup", "()Z", "")]
        public unsafe bool Get_isControlGroup()
        {
            // A boolean comes back by value, so there is no reference to take over or release.
            return _members.InstanceMethods.InvokeAbstractBooleanMethod("get_isControlGroup.()Z", this, null);
        }

        [Register("get_view", "()Landroid/view/View;", "")]
        public unsafe View Get_view()
        {
            JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("get_view.()Landroid/view/View;", this, null);
            // The returned local reference is handed to the View wrapper; a null handle yields
            // null.
            return GetObject<View>(result.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// These int overloads take an Android resource ID and share their Java names with the
        /// Bitmap property setters; only the "(I)V" signature tells them apart.
        /// </summary>
        [Register("setZoomedInImage", "(I)V", "")]
        public void SetZoomedInImage(int resId)
        {
            SetResource("setZoomedInImage.(I)V", resId);
        }

        [Register("setZoomedInPressedImage", "(I)V", "")]
        public void SetZoomedInPressedImage(int resId)
        {
            SetResource("setZoomedInPressedImage.(I)V", resId);
        }

        [Register("setZoomedOutImage", "(I)V", "")]
        public void SetZoomedOutImage(int resId)
        {
            SetResource("setZoomedOutImage.(I)V", resId);
        }

        [Register("setZoomedOutPressedImage", "(I)V", "")]
        public void SetZoomedOutPressedImage(int resId)
        {
            SetResource("setZoomedOutPressedImage.(I)V", resId);
        }

        /// <summary>
        /// Uses a nonvirtual call, so this class's Java implementation runs directly; the result's
        /// local reference is handed to the Bitmap wrapper, and a null handle yields null.
        /// </summary>
        private unsafe Bitmap GetBitmap(string member)
        {
            JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod(member, this, null);
            return GetObject<Bitmap>(result.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Shared setter for the four Bitmap properties; member selects which Java setter runs, and
        /// a null value is sent as a null reference.
        /// </summary>
        private unsafe void SetBitmap(string member, Bitmap value)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod(member, this, args);
            }
            finally
            {
                // Keeps the Bitmap wrapper alive until Java has received its handle.
                GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// An int is passed by value, so unlike the other helpers no wrapper has to be kept alive
        /// here.
        /// </summary>
        private unsafe void SetResource(string member, int resId)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(resId);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(member, this, args);
        }

        /// <summary>
        /// Taking IJavaObject lets one helper serve every object-argument callback above, whatever
        /// the argument's managed type.
        /// </summary>
        private unsafe void InvokeAbstractWithPeer(string member, IJavaObject argument)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(argument == null ? IntPtr.Zero : argument.Handle);
                // Abstract dispatch lets the Java object's own override of the method run.
                _members.InstanceMethods.InvokeAbstractVoidMethod(member, this, args);
            }
            finally
            {
                GC.KeepAlive(argument);
            }
        }

        /// <summary>
        /// Managed peer for the Java Companion class, which carries fromJson.
        /// </summary>
        [Register("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl$Companion", DoNotGenerateAcw = true)]
        public sealed class Companion : Java.Lang.Object
        {
            private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl$Companion", typeof(ZoomSwitchControl.Companion));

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

            internal Companion(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Accepts the Kotlin constructor marker only to select the matching Java constructor;
            /// it follows the same create, bind, finish order as the control's constructors.
            /// </summary>
            [Register(".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
            public unsafe Companion(Kotlin.Jvm.Internal.DefaultConstructorMarker _constructor_marker) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                {
                    return;
                }
                const string signature = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(_constructor_marker == null ? IntPtr.Zero : _constructor_marker.Handle);
                    JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    GC.KeepAlive(_constructor_marker);
                }
            }

            /// <summary>
            /// Builds a control on the Java side from a context and a JSON string and returns its
            /// managed wrapper.
            /// </summary>
            [Register("fromJson", "(Landroid/content/Context;Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/control/ZoomSwitchControl;", "")]
            public unsafe ZoomSwitchControl FromJson(Context context, string json)
            {
                // The managed string is copied into a new Java string whose local reference this
                // method owns.
                IntPtr jsonHandle = JNIEnv.NewString(json);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[2];
                    args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : context.Handle);
                    args[1] = new JniArgumentValue(jsonHandle);
                    JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("fromJson.(Landroid/content/Context;Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/control/ZoomSwitchControl;", this, args);
                    // The returned control's local reference is handed to its wrapper; a null
                    // handle yields null.
                    return GetObject<ZoomSwitchControl>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Runs even when the call throws, so the Java string's local reference is
                    // always released and the context stays alive until the call is over.
                    JNIEnv.DeleteLocalRef(jsonHandle);
                    GC.KeepAlive(context);
                }
            }
        }

        /// <summary>
        /// Abstract peer for the Java zoom state type; its states are the nested ZoomedIn and
        /// ZoomedOut singletons.
        /// </summary>
        [Register("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState", DoNotGenerateAcw = true)]
        public abstract class ZoomState : Java.Lang.Object
        {
            private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState", typeof(ZoomSwitchControl.ZoomState));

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
            /// Protected, so only subclasses such as ZoomedIn, ZoomedOut and ZoomStateInvoker can
            /// wrap an existing handle.
            /// </summary>
            protected ZoomState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [Register(".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
            public unsafe ZoomState(Kotlin.Jvm.Internal.DefaultConstructorMarker _constructor_marker) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                {
                    return;
                }
                const string signature = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(_constructor_marker == null ? IntPtr.Zero : _constructor_marker.Handle);
                    JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    GC.KeepAlive(_constructor_marker);
                }
            }

            /// <summary>
            /// Zoomed-in state; its single Java object is reached only through Instance.
            /// </summary>
            [Register("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState$ZoomedIn", DoNotGenerateAcw = true)]
            public sealed class ZoomedIn : ZoomSwitchControl.ZoomState
            {
                private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState$ZoomedIn", typeof(ZoomSwitchControl.ZoomState.ZoomedIn));

                [Register("INSTANCE")]
                public static ZoomSwitchControl.ZoomState.ZoomedIn Instance
                {
                    get
                    {
                        // The static Java field INSTANCE is read through JNI on every access;
                        // nothing is cached in C#.
                        JniObjectReference value = _members.StaticFields.GetObjectValue("INSTANCE.Lcom/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState$ZoomedIn;");
                        return GetObject<ZoomSwitchControl.ZoomState.ZoomedIn>(value.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                /// <summary>
                /// "new" hides the base class_ref so this member reports the ZoomedIn Java class,
                /// not ZoomState.
                /// </summary>
                internal static new IntPtr class_ref
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [EditorBrowsable(EditorBrowsableState.Never)]
                public override JniPeerMembers JniPeerMembers
                {
                    get { return _members; }
                }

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

                internal ZoomedIn(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }
            }

            /// <summary>
            /// Zoomed-out state, built the same way as ZoomedIn.
            /// </summary>
            [Register("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState$ZoomedOut", DoNotGenerateAcw = true)]
            public sealed class ZoomedOut : ZoomSwitchControl.ZoomState
            {
                private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState$ZoomedOut", typeof(ZoomSwitchControl.ZoomState.ZoomedOut));

                [Register("INSTANCE")]
                public static ZoomSwitchControl.ZoomState.ZoomedOut Instance
                {
                    get
                    {
                        // Like ZoomedIn.Instance, this reads the Java INSTANCE field on each
                        // access.
                        JniObjectReference value = _members.StaticFields.GetObjectValue("INSTANCE.Lcom/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState$ZoomedOut;");
                        return GetObject<ZoomSwitchControl.ZoomState.ZoomedOut>(value.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                internal static new IntPtr class_ref
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [EditorBrowsable(EditorBrowsableState.Never)]
                public override JniPeerMembers JniPeerMembers
                {
                    get { return _members; }
                }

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

                internal ZoomedOut(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }
            }
        }

        /// <summary>
        /// Registered under the same Java name as ZoomState; because ZoomState is abstract, this
        /// concrete class can wrap a ZoomState handle whose exact managed type is not known.
        /// </summary>
        [Register("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState", DoNotGenerateAcw = true)]
        internal class ZoomStateInvoker : ZoomSwitchControl.ZoomState
        {
            /// <summary>
            /// Same Java class as ZoomState, but the table is keyed to the invoker's managed type
            /// so the handle constructor can build it.
            /// </summary>
            private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState", typeof(ZoomSwitchControl.ZoomStateInvoker));

            public ZoomStateInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
            {
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }
        }
    }
}
