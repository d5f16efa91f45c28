/*
 * Binds an abstract Java configuration class that exposes no methods or fields to .NET in this
 * binding. The abstract class only lets a managed subclass create a Java instance through its
 * parameterless constructor, while the invoker wraps Java instances of the class that arrive from
 * Java. Both keep their own peer table keyed to the same Java class name, and each property below
 * just hands out data from that table.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Framesave
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBurstFrameSaveConfiguration']"
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/internal/module/framesave/NativeBurstFrameSaveConfiguration", DoNotGenerateAcw = true)]
    public abstract class NativeBurstFrameSaveConfiguration : global::Java.Lang.Object
    {
        /// <summary>
        /// The runtime looks up the Java class and its ()V constructor by this name, so the string
        /// must match the Java class exactly.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/framesave/NativeBurstFrameSaveConfiguration", typeof(NativeBurstFrameSaveConfiguration));

        internal static new IntPtr class_ref
        {
            // Handle of the bound Java class; it hides the base class's member of the same name.
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the Java.Lang.Object base this class's peer table, so member lookups go to this
        /// Java class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType report the bound Java class and managed type to the
        /// Java.Lang.Object base, letting it tell this type apart from managed subclasses.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Used when an existing Java object is wrapped; no Java constructor runs.
        /// </summary>
        protected NativeBurstFrameSaveConfiguration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBurstFrameSaveConfiguration']/constructor[@name='NativeBurstFrameSaveConfiguration' and count(parameter)=0]"
        [Register(".ctor", "()V", "")]
        public unsafe NativeBurstFrameSaveConfiguration() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when a Java object is already attached to this peer, so no second one
            // is created.
            if (Handle != IntPtr.Zero)
                return;

            // Allocates the Java object for the runtime type, so a subclass gets its own Java
            // class. It then binds the handle while taking over the local reference, and only
            // after that runs the Java constructor.
            var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBurstFrameSaveConfiguration']"
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/internal/module/framesave/NativeBurstFrameSaveConfiguration", DoNotGenerateAcw = true)]
    internal class NativeBurstFrameSaveConfigurationInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.Framesave.NativeBurstFrameSaveConfiguration
    {

        /// <summary>
        /// Only wraps an existing handle. With no methods to forward, the invoker adds nothing
        /// beyond its own peer table and threshold type.
        /// </summary>
        public NativeBurstFrameSaveConfigurationInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/framesave/NativeBurstFrameSaveConfiguration", typeof(NativeBurstFrameSaveConfigurationInvoker));

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

    }
}
