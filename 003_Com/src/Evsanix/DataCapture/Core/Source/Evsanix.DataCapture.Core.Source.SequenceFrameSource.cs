/*
 * Exposes a Java frame source class to managed code, where each call turns into a JNI invocation
 * on the Java object this peer wraps. Every member resolves its Java method through the shared
 * _members table, using a signature string, and passes arguments in a stack-allocated
 * JniArgumentValue array. Managed reference arguments are passed as their Java handles, and null
 * becomes IntPtr.Zero. Returned Java references are wrapped again as managed peers. Instances come
 * from the public constructor or from the Create factories, which exist both as statics and on the
 * nested Companion.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/SequenceFrameSource", DoNotGenerateAcw=true)]
	public sealed class SequenceFrameSource : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.Source.IFrameSource {
		/// <summary>
		/// Caches the JNI class and method lookups for the Java class named here, keyed to this
		/// managed type, so every property and method below resolves its Java member through this
		/// one table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/SequenceFrameSource", typeof (SequenceFrameSource));

		/// <summary>
		/// Raw JNI handle of the bound Java class, taken from the same peer table as every other
		/// member.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime the member table above, so base-class machinery resolves methods
		/// against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the bound Java class handle to the Java.Lang.Object base, paired with
		/// ThresholdType below.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type that _members was registered with, reported alongside ThresholdClass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object; transfer says
		/// whether this peer takes over the passed reference or leaves it to the caller.
		/// </summary>
		internal SequenceFrameSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']/constructor[@name='SequenceFrameSource' and count(parameter)=4 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeFrameDataGeneratorFrameSource'] and parameter[2][@type='com.evsanix.datacapture.core.source.CameraPosition'] and parameter[3][@type='int'] and parameter[4][@type='kotlin.jvm.functions.Function1']]"
		[Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataGeneratorFrameSource;Lcom/evsanix/datacapture/core/source/CameraPosition;ILkotlin/jvm/functions/Function1;)V", "")]
		public unsafe SequenceFrameSource (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource impl, global::Evsanix.DataCapture.Core.Source.CameraPosition? captureDevicePosition, int captureDeviceOrientation, global::Kotlin.Jvm.Functions.IFunction1? bufferProcessingFinished)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves Handle zero, so a nonzero value means this peer is already
			// bound to a Java object and no second one must be created.
			if (Handle != IntPtr.Zero)
				return;

			// The Java signature must match the four arguments in order: an object, an object, an
			// int and an object. A mismatch makes the method lookup or the call fail at run time.
			try {
				// Four slots, one per constructor parameter, allocated on the stack and used only
				// during this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
				__args [1] = new JniArgumentValue ((captureDevicePosition == null) ? IntPtr.Zero : ((global::Java.Lang.Object) captureDevicePosition).Handle);
				// The int is passed by value; no range check is made here, so any orientation
				// number reaches Java unchanged.
				__args [2] = new JniArgumentValue (captureDeviceOrientation);
				__args [3] = new JniArgumentValue ((bufferProcessingFinished == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bufferProcessingFinished).Handle);
				// Construction takes three steps in a fixed order. StartCreateInstance produces
				// the Java instance, SetHandle binds this peer to it, and FinishCreateInstance
				// completes construction with the same signature and arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataGeneratorFrameSource;Lcom/evsanix/datacapture/core/source/CameraPosition;ILkotlin/jvm/functions/Function1;)V", ((object) this).GetType (), __args);
				// TransferLocalRef lets the peer take over the local reference returned by the
				// start step, so no separate release is needed here.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataGeneratorFrameSource;Lcom/evsanix/datacapture/core/source/CameraPosition;ILkotlin/jvm/functions/Function1;)V", this, __args);
			} finally {
				// Keeps the managed wrappers reachable until the JNI call has returned, because
				// __args holds only their raw handles and the collector cannot see those.
				global::System.GC.KeepAlive (impl);
				global::System.GC.KeepAlive (captureDevicePosition);
				global::System.GC.KeepAlive (bufferProcessingFinished);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']/method[@name='getCurrentState' and count(parameter)=0]"
		public unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState CurrentState {
			[Register ("getCurrentState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "")]
			get {
				// The id joins the Java method name and its JNI signature, which is the key
				// _members uses to find and cache the method.
				const string __id = "getCurrentState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
			try {
				// Invoked with dispatch on the Java object's runtime class and with no arguments,
				// hence the null array.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Wraps the returned local reference as a managed FrameSourceState, and the
				// wrapper takes over that reference.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']/method[@name='getDesiredState' and count(parameter)=0]"
		public unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState DesiredState {
			[Register ("getDesiredState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "")]
			get {
				// Same lookup pattern as CurrentState, but for the state the source has been asked
				// to reach rather than the one it is in.
				const string __id = "getDesiredState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
			try {
				// No arguments are passed; the result is wrapped exactly as in CurrentState.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']/method[@name='addFrame' and count(parameter)=1 and parameter[1][@type='android.media.Image']]"
		[Register ("addFrame", "(Landroid/media/Image;)V", "")]
		public unsafe void AddFrame (global::Android.Media.Image? frame)
		{
			// This overload takes an Android Image; the int, int, byte[] overload below has a
			// different JNI signature, and the id is what tells the two apart.
			const string __id = "addFrame.(Landroid/media/Image;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((frame == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frame).Handle);
				// Nonvirtual invocation calls this class's own addFrame directly, skipping
				// dispatch on the Java object's runtime class.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds the Image wrapper alive until the Java call is done with its handle.
				global::System.GC.KeepAlive (frame);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']/method[@name='addFrame' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='byte[]']]"
		[Register ("addFrame", "(II[B)V", "")]
		public unsafe void AddFrame (int width, int height, byte[]? buffer)
		{
			// The JNI signature (II[B)V means two ints and a byte array, returning nothing.
			const string __id = "addFrame.(II[B)V";
			// Copies the managed bytes into a new Java byte array before the call. Both the Java
			// array and the copy back below cost time in proportion to the buffer length.
			IntPtr native_buffer = global::Android.Runtime.JNIEnv.NewArray (buffer);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Width and height go through unchecked, and nothing here compares them with the
				// buffer length.
				__args [0] = new JniArgumentValue (width);
				__args [1] = new JniArgumentValue (height);
				__args [2] = new JniArgumentValue (native_buffer);
				// Sends the Java array's reference, not the managed array, so Java sees only the
				// copy made above.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Only a non-null buffer produced a Java array, so only then is there data to copy
				// back and a reference to free.
				if (buffer != null) {
					// Copies the Java array back into the caller's buffer, so any change Java made
					// is visible afterwards. For example, with width 2, height 2 and 4 bytes, 4
					// bytes go to Java and the same 4 come back.
					global::Android.Runtime.JNIEnv.CopyArray (native_buffer, buffer);
					// Frees the local reference to the temporary Java array; without this,
					// repeated frame calls keep adding local references.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_buffer);
				}
				global::System.GC.KeepAlive (buffer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceListener']]"
		[Register ("addListener", "(Lcom/evsanix/datacapture/core/source/FrameSourceListener;)V", "")]
		public unsafe void AddListener (global::Evsanix.DataCapture.Core.Source.IFrameSourceListener? listener)
		{
			// Registers a listener through a call dispatched on the Java object's runtime class; a
			// null listener is sent to Java as a null reference.
			const string __id = "addListener.(Lcom/evsanix/datacapture/core/source/FrameSourceListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// Uses the same dispatch style as RemoveListener below, so one listener object can
				// be added and later removed.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']/method[@name='create' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.CameraPosition']]"
		[Register ("create", "(Lcom/evsanix/datacapture/core/source/CameraPosition;)Lcom/evsanix/datacapture/core/source/SequenceFrameSource;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Source.SequenceFrameSource Create (global::Evsanix.DataCapture.Core.Source.CameraPosition cameraPosition)
		{
			// Static factory that builds the Java object from a camera position alone.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null position is sent as IntPtr.Zero, which is Java null, despite the
				// non-nullable parameter type.
				__args [0] = new JniArgumentValue ((cameraPosition == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraPosition).Handle);
				// Static call on the Java class itself, so no instance handle is passed.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Lcom/evsanix/datacapture/core/source/CameraPosition;)Lcom/evsanix/datacapture/core/source/SequenceFrameSource;", __args);
				// Wraps the new Java object, taking over its local reference, so the caller gets a
				// managed SequenceFrameSource.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.SequenceFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::System.GC.KeepAlive (cameraPosition);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']/method[@name='create' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.source.CameraPosition'] and parameter[2][@type='int'] and parameter[3][@type='com.evsanix.datacapture.core.source.SequenceFrameSourceProcessListener']]"
		[Register ("create", "(Lcom/evsanix/datacapture/core/source/CameraPosition;ILcom/evsanix/datacapture/core/source/SequenceFrameSourceProcessListener;)Lcom/evsanix/datacapture/core/source/SequenceFrameSource;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Source.SequenceFrameSource Create (global::Evsanix.DataCapture.Core.Source.CameraPosition cameraPosition, int captureDeviceOrientation, global::Evsanix.DataCapture.Core.Source.ISequenceFrameSourceProcessListener? sequenceFrameSourceProcess)
		{
			// Three-argument factory: position, orientation int and an optional process listener,
			// in the order the signature string requires.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((cameraPosition == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraPosition).Handle);
				__args [1] = new JniArgumentValue (captureDeviceOrientation);
				__args [2] = new JniArgumentValue ((sequenceFrameSourceProcess == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sequenceFrameSourceProcess).Handle);
				// Called statically on the Java class; the result is wrapped as in the
				// one-argument Create.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Lcom/evsanix/datacapture/core/source/CameraPosition;ILcom/evsanix/datacapture/core/source/SequenceFrameSourceProcessListener;)Lcom/evsanix/datacapture/core/source/SequenceFrameSource;", __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.SequenceFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Both reference arguments stay reachable until Java has finished the call.
				global::System.GC.KeepAlive (cameraPosition);
				global::System.GC.KeepAlive (sequenceFrameSourceProcess);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']/method[@name='removeListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceListener']]"
		[Register ("removeListener", "(Lcom/evsanix/datacapture/core/source/FrameSourceListener;)V", "")]
		public unsafe void RemoveListener (global::Evsanix.DataCapture.Core.Source.IFrameSourceListener? listener)
		{
			// Undoes AddListener. Which listener is removed is decided on the Java side, using the
			// handle passed here.
			const string __id = "removeListener.(Lcom/evsanix/datacapture/core/source/FrameSourceListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// Dispatched the same way as AddListener.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource']/method[@name='switchToDesiredState' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceState'] and parameter[2][@type='com.evsanix.datacapture.core.common.async.Callback']]"
		[Register ("switchToDesiredState", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;Lcom/evsanix/datacapture/core/common/async/Callback;)V", "")]
		public unsafe void SwitchToDesiredState (global::Evsanix.DataCapture.Core.Source.FrameSourceState desiredState, global::Evsanix.DataCapture.Core.Common.Async.ICallback? whenDone)
		{
			// Asks Java to move to desiredState and passes whenDone so Java can report when it is
			// done; this method only starts the request.
			const string __id = "switchToDesiredState.(Lcom/evsanix/datacapture/core/source/FrameSourceState;Lcom/evsanix/datacapture/core/common/async/Callback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The state and the callback are passed as handles, null becoming IntPtr.Zero.
				__args [0] = new JniArgumentValue ((desiredState == null) ? IntPtr.Zero : ((global::Java.Lang.Object) desiredState).Handle);
				__args [1] = new JniArgumentValue ((whenDone == null) ? IntPtr.Zero : ((global::Java.Lang.Object) whenDone).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// The state and callback wrappers stay alive until the JNI call returns; Java can
				// still use the callback after that.
				global::System.GC.KeepAlive (desiredState);
				global::System.GC.KeepAlive (whenDone);
			}
		}

		/// <summary>
		/// Builds an IFrameSourceListenerImplementor bound to this instance.
		/// </summary>
		private IFrameSourceListenerImplementor __CreateIFrameSourceListenerImplementor ()
		{
			return new IFrameSourceListenerImplementor (this);
		}

		/// <summary>
		/// Peer for the nested Java class SequenceFrameSource$Companion, whose instance methods
		/// offer the same Create factories as the statics above.
		/// </summary>
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/SequenceFrameSource$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {
			/// <summary>
			/// A member table separate from the outer class's, because the Companion methods belong
			/// to a different Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/SequenceFrameSource$Companion", typeof (Companion));

			/// <summary>
			/// JNI handle of the Companion's Java class, not the outer class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns the Companion's own member table.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the Companion's Java class handle to the base.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type registered for the Companion's table.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Companion reference with the given ownership transfer.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource.Companion']/constructor[@name='SequenceFrameSource.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// An already bound peer returns at once, so no second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// Same three-step construction as the outer constructor, with a single argument.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The marker argument is usually null and is then sent as IntPtr.Zero.
					__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					// Begins creating the Java Companion object with the one-argument signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", ((object) this).GetType (), __args);
					// Binds this peer to the new Java object before construction completes.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Must use the same signature and arguments that StartCreateInstance received.
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					// Keeps the marker wrapper reachable through the JNI call.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource.Companion']/method[@name='create' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.CameraPosition']]"
			[Register ("create", "(Lcom/evsanix/datacapture/core/source/CameraPosition;)Lcom/evsanix/datacapture/core/source/SequenceFrameSource;", "")]
			public unsafe global::Evsanix.DataCapture.Core.Source.SequenceFrameSource Create (global::Evsanix.DataCapture.Core.Source.CameraPosition cameraPosition)
			{
				// Instance version of the one-argument Create, invoked on this Companion object
				// instead of statically.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((cameraPosition == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraPosition).Handle);
					// Nonvirtual instance call that passes this Companion's handle as the
					// receiver.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("create.(Lcom/evsanix/datacapture/core/source/CameraPosition;)Lcom/evsanix/datacapture/core/source/SequenceFrameSource;", this, __args);
					// Wraps the returned object, taking over its local reference, as the static
					// factory does.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.SequenceFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Keeps the camera position alive until Java returns.
					global::System.GC.KeepAlive (cameraPosition);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='SequenceFrameSource.Companion']/method[@name='create' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.source.CameraPosition'] and parameter[2][@type='int'] and parameter[3][@type='com.evsanix.datacapture.core.source.SequenceFrameSourceProcessListener']]"
			[Register ("create", "(Lcom/evsanix/datacapture/core/source/CameraPosition;ILcom/evsanix/datacapture/core/source/SequenceFrameSourceProcessListener;)Lcom/evsanix/datacapture/core/source/SequenceFrameSource;", "")]
			public unsafe global::Evsanix.DataCapture.Core.Source.SequenceFrameSource Create (global::Evsanix.DataCapture.Core.Source.CameraPosition cameraPosition, int captureDeviceOrientation, global::Evsanix.DataCapture.Core.Source.ISequenceFrameSourceProcessListener? sequenceFrameSourceProcess)
			{
				// Three-argument instance factory; the argument order matches the static version.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((cameraPosition == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraPosition).Handle);
					__args [1] = new JniArgumentValue (captureDeviceOrientation);
					__args [2] = new JniArgumentValue ((sequenceFrameSourceProcess == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sequenceFrameSourceProcess).Handle);
					// Invoked nonvirtually on this Companion with the three arguments above.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("create.(Lcom/evsanix/datacapture/core/source/CameraPosition;ILcom/evsanix/datacapture/core/source/SequenceFrameSourceProcessListener;)Lcom/evsanix/datacapture/core/source/SequenceFrameSource;", this, __args);
					// Wraps the resulting Java object as a managed SequenceFrameSource.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.SequenceFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Both reference arguments are held until the call is complete.
					global::System.GC.KeepAlive (cameraPosition);
					global::System.GC.KeepAlive (sequenceFrameSourceProcess);
				}
			}
		}
	}
}
