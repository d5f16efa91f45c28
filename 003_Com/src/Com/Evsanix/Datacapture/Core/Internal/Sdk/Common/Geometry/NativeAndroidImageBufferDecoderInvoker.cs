/*
 * Gives the runtime a concrete managed class for wrapping objects of the Java class registered
 * here when a handle arrives without a more specific managed type. The constructor passes the JNI
 * handle and its ownership mode to the base. The static member table is keyed to the same Java
 * class name, and JniPeerMembers and ThresholdType return it, so inherited calls resolve against
 * that Java class.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry {
    [global::Android.Runtime.RegisterAttribute("com/evsanix/datacapture/core/internal/sdk/common/geometry/NativeAndroidImageBufferDecoder", DoNotGenerateAcw=true)]
    internal class NativeAndroidImageBufferDecoderInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeAndroidImageBufferDecoder {

        public NativeAndroidImageBufferDecoderInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/geometry/NativeAndroidImageBufferDecoder", typeof (NativeAndroidImageBufferDecoderInvoker));

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

    }
}
