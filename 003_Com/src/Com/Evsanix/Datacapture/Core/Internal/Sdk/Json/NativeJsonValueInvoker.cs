/*
 * Lets managed code work with a Java JSON value object by forwarding each property and method to
 * the Java instance this wrapper holds, through JNI calls resolved by a "name.signature" key.
 * Arguments go one way: .NET strings and lists become temporary Java local references, bound
 * objects pass their existing handles, and primitives are copied into a stack-allocated argument
 * array. Results come back one way too: each returned local reference is turned into a .NET
 * string, a list wrapper or a bound object, and that conversion takes over and releases the
 * reference. Every local reference created for an argument is released in a finally block, and
 * every object argument is kept reachable until its Java call has returned. The only state is the
 * static _members table, which all instances share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;


namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Json;

/// <summary>
/// Binds this managed type to the Java class path given here. DoNotGenerateAcw=true tells the
/// Android build not to emit a Java callable wrapper for it, so Java code never creates it; it only
/// wraps Java instances that already exist.
/// </summary>
[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue", DoNotGenerateAcw=true)]
internal class NativeJsonValueInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue {

	/// <summary>
	/// One table shared by every instance, built from the Java class name and this managed type. It
	/// resolves the Java class and looks up method IDs by the __id keys below, caching them so
	/// repeated calls skip the JNI lookup. The managed type given here is the one ThresholdType
	/// reports.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue", typeof (NativeJsonValueInvoker));

	/// <summary>
	/// Returns the shared static table, so any code that asks this instance for its peer members
	/// uses the same Java class and method cache as the calls in this class. The two attributes
	/// only hide the member from the debugger and from editor completion.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Reports the managed peer type recorded when _members was built, which is
	/// NativeJsonValueInvoker itself. It reads the value from the table, so the two cannot drift
	/// apart.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// The only constructor, so an instance is always made around a Java reference that already
	/// exists. transfer tells the base class how to treat handle: borrow it, or take over a local
	/// or global reference and release it. For example, TransferLocalRef means the caller must not
	/// delete handle afterwards.
	/// </summary>
	public NativeJsonValueInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

	/// <summary>
	/// Takes no arguments, so a null argument pointer is passed. The returned java.lang.String
	/// local reference is converted to a .NET string, and TransferLocalRef makes that conversion
	/// release the reference. The result is declared nullable.
	/// </summary>
	public override unsafe string? AbsolutePath {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getAbsolutePath' and count(parameter)=0]"
		[Register ("getAbsolutePath", "()Ljava/lang/String;", "GetGetAbsolutePathHandler")]
		get {
			// Reads as a JNI descriptor: "()" means no parameters and "Ljava/lang/String;" means
			// an object of class java.lang.String is returned. The key must match the Java method
			// exactly, or the lookup fails at call time.
			const string __id = "getAbsolutePath.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Z in the descriptor is Java boolean. Primitive results come back by value, so there is no
	/// reference to convert or release, and no try/finally is needed.
	/// </summary>
	public override unsafe bool IsArray {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='isArray' and count(parameter)=0]"
		[Register ("isArray", "()Z", "GetIsArrayHandler")]
		get {
			const string __id = "isArray.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}
	}

	/// <summary>
	/// Same shape as IsArray: a boolean-returning Java call with no arguments. Each read of the
	/// property is a new JNI call, and nothing is cached in managed code.
	/// </summary>
	public override unsafe bool IsBool {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='isBool' and count(parameter)=0]"
		[Register ("isBool", "()Z", "GetIsBoolHandler")]
		get {
			const string __id = "isBool.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}
	}

	/// <summary>
	/// A separate Java call from IsNumeric. Nothing in this class ties the two answers together, so
	/// a caller that needs both must read both.
	/// </summary>
	public override unsafe bool IsInt {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='isInt' and count(parameter)=0]"
		[Register ("isInt", "()Z", "GetIsIntHandler")]
		get {
			const string __id = "isInt.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}
	}

	/// <summary>
	/// Forwards to isNumeric with no arguments and returns the Java boolean unchanged.
	/// </summary>
	public override unsafe bool IsNumeric {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='isNumeric' and count(parameter)=0]"
		[Register ("isNumeric", "()Z", "GetIsNumericHandler")]
		get {
			const string __id = "isNumeric.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}
	}

	/// <summary>
	/// Forwards to isObject. Like the other Is* getters, it passes null for the argument pointer
	/// because the descriptor "()Z" declares no parameters.
	/// </summary>
	public override unsafe bool IsObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='isObject' and count(parameter)=0]"
		[Register ("isObject", "()Z", "GetIsObjectHandler")]
		get {
			const string __id = "isObject.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}
	}

	/// <summary>
	/// Forwards to isString. The answer comes straight from the Java object each time it is read.
	/// </summary>
	public override unsafe bool IsString {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='isString' and count(parameter)=0]"
		[Register ("isString", "()Z", "GetIsStringHandler")]
		get {
			const string __id = "isString.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}
	}

	/// <summary>
	/// The getter and the setter go to two different Java methods, isUsed and setUsed, each with
	/// its own __id key. So a value written through the setter is seen by the getter only if the
	/// Java side links them.
	/// </summary>
	public override unsafe bool Used {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='isUsed' and count(parameter)=0]"
		[Register ("isUsed", "()Z", "GetIsUsedHandler")]
		get {
			// "()Z" means no parameters and a boolean result, which is returned by value.
			const string __id = "isUsed.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='setUsed' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setUsed", "(Z)V", "GetSetUsed_ZHandler")]
		set {
			const string __id = "setUsed.(Z)V";
			// One slot on the stack holds the single boolean argument. The array lives only in
			// this frame, so nothing needs freeing, but it must not be kept past the call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// value is wrapped as a JNI boolean, which matches the Z in the "(Z)V" descriptor.
			__args [0] = new JniArgumentValue (value);
			// V means the Java method returns nothing, so the void invoke is used and no result is
			// read.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}
	}

	/// <summary>
	/// getWarnings returns a java.util.ArrayList. Its local reference is handed to
	/// JavaList&lt;string?&gt;.FromJniHandle with TransferLocalRef, so the list wrapper takes over
	/// that reference and the caller receives it as an IList&lt;string?&gt;.
	/// </summary>
	public override unsafe global::System.Collections.Generic.IList<string?> Warnings {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getWarnings' and count(parameter)=0]"
		[Register ("getWarnings", "()Ljava/util/ArrayList;", "GetGetWarningsHandler")]
		get {
			const string __id = "getWarnings.()Ljava/util/ArrayList;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Android.Runtime.JavaList<string?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asArray' and count(parameter)=0]"
	[Register ("asArray", "()Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetAsArrayHandler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue AsArray ()
	{
		// The returned Java object is passed to Java.Lang.Object.GetObject<NativeJsonValue>, which
		// finds or creates a managed wrapper of that type for it. TransferLocalRef hands over the
		// local reference, so nothing is left to delete here.
		const string __id = "asArray.()Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asBool' and count(parameter)=0]"
	[Register ("asBool", "()Z", "GetAsBoolHandler")]
	public override unsafe bool AsBool ()
	{
		// Returns the Java boolean result directly. This method converts nothing in managed code;
		// any conversion of the JSON value happens in the Java method.
		const string __id = "asBool.()Z";
		return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asBrush' and count(parameter)=0]"
	[Register ("asBrush", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetAsBrushHandler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush AsBrush ()
	{
		// The return descriptor names the brush class by its full Java path under ui/style. The
		// object result is wrapped through GetObject<NativeBrush> and the local reference is
		// transferred.
		const string __id = "asBrush.()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asColor' and count(parameter)=0]"
	[Register ("asColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetAsColorHandler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor AsColor ()
	{
		// Same pattern as AsBrush, but the result class path is under common/graphics and the
		// wrapper type is NativeColor.
		const string __id = "asColor.()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asDouble' and count(parameter)=0]"
	[Register ("asDouble", "()D", "GetAsDoubleHandler")]
	public override unsafe double AsDouble ()
	{
		// D is Java double. InvokeAbstractDoubleMethod returns the 64-bit floating value
		// unchanged.
		const string __id = "asDouble.()D";
		return _members.InstanceMethods.InvokeAbstractDoubleMethod (__id, this, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asFloat' and count(parameter)=0]"
	[Register ("asFloat", "()F", "GetAsFloatHandler")]
	public override unsafe float AsFloat ()
	{
		// F is Java float, returned through InvokeAbstractSingleMethod as a .NET float with no
		// widening.
		const string __id = "asFloat.()F";
		return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asFloatWithUnit' and count(parameter)=0]"
	[Register ("asFloatWithUnit", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "GetAsFloatWithUnitHandler")]
	public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit AsFloatWithUnit ()
	{
		// The result class lives in the core/common/geometry Java package, outside the JSON
		// package. The descriptor spells that out in full, and the managed type is the matching
		// FloatWithUnit binding.
		const string __id = "asFloatWithUnit.()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asInt' and count(parameter)=0]"
	[Register ("asInt", "()I", "GetAsIntHandler")]
	public override unsafe int AsInt ()
	{
		const string __id = "asInt.()I";
		return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asMarginsWithUnit' and count(parameter)=0]"
	[Register ("asMarginsWithUnit", "()Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;", "GetAsMarginsWithUnitHandler")]
	public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit AsMarginsWithUnit ()
	{
		// Wraps the returned geometry object as MarginsWithUnit. Ownership of the local reference
		// passes to GetObject.
		const string __id = "asMarginsWithUnit.()Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asObject' and count(parameter)=0]"
	[Register ("asObject", "()Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetAsObjectHandler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue AsObject ()
	{
		// Declares the same result type as AsArray and follows the same marshalling. The two
		// differ only in which Java method they call.
		const string __id = "asObject.()Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asPointWithUnit' and count(parameter)=0]"
	[Register ("asPointWithUnit", "()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "GetAsPointWithUnitHandler")]
	public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit AsPointWithUnit ()
	{
		// Wraps the returned object as PointWithUnit, with its class path spelled out in the
		// geometry package.
		const string __id = "asPointWithUnit.()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='asString' and count(parameter)=0]"
	[Register ("asString", "()Ljava/lang/String;", "GetAsStringHandler")]
	public override unsafe string? AsString ()
	{
		// The Java string result becomes a .NET string, and its local reference is released by the
		// conversion. The return type is nullable.
		const string __id = "asString.()Ljava/lang/String;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='contains' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("contains", "(Ljava/lang/String;)Z", "GetContains_Ljava_lang_String_Handler")]
	public override unsafe bool Contains (string? p0)
	{
		// The first member that takes a string, and the pattern every key-based method below
		// follows. Create a Java string from the key, pass its handle in a stack slot, make the
		// call, and delete the Java string in finally.
		const string __id = "contains.(Ljava/lang/String;)Z";
		// NewString makes a new JNI local reference to a Java copy of the key. That reference
		// belongs to this method, which must delete it.
		var native_p0 = JNIEnv.NewString (p0);
		// The try starts only after the reference exists, so the finally block never deletes a
		// handle that was not created.
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			// Returning from inside the try still runs the finally block, but only after the
			// boolean has been read.
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		} finally {
			// JNI keeps only a limited number of local references per thread frame. Without this
			// delete, each call would leave one behind, and a tight loop on a managed thread could
			// exhaust the table.
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getArrayForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getArrayForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetArrayForKey_Ljava_lang_String_Handler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetArrayForKey (string? p0)
	{
		// Combines the two halves of the pattern. The key's local reference is deleted in finally,
		// while the result's local reference is handed to GetObject and must not be deleted here.
		const string __id = "getArrayForKey.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getArrayForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.json.NativeJsonValue']]"
	[Register ("getArrayForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetArrayForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetArrayForKeyOrDefault (string? p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue? p1)
	{
		// Two arguments, a key string and a NativeJsonValue that is passed to the Java method's
		// second parameter. Only the key needs a new local reference.
		const string __id = "getArrayForKeyOrDefault.(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			// A null p1 is sent as IntPtr.Zero, which JNI treats as Java null. Otherwise the
			// wrapper's own existing handle is passed, so no new reference is created and none is
			// deleted for it.
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			// Only p1's raw handle reached JNI, so after .Handle was read the managed wrapper
			// could be collected and its reference released mid-call. KeepAlive keeps it reachable
			// until this point, after the Java call has returned.
			global::System.GC.KeepAlive (p1);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getBoolForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getBoolForKey", "(Ljava/lang/String;)Z", "GetGetBoolForKey_Ljava_lang_String_Handler")]
	public override unsafe bool GetBoolForKey (string? p0)
	{
		// Key string in, Java boolean out. Only the key's local reference needs cleanup.
		const string __id = "getBoolForKey.(Ljava/lang/String;)Z";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getBoolForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
	[Register ("getBoolForKeyOrDefault", "(Ljava/lang/String;Z)Z", "GetGetBoolForKeyOrDefault_Ljava_lang_String_ZHandler")]
	public override unsafe bool GetBoolForKeyOrDefault (string? p0, bool p1)
	{
		// For "(Ljava/lang/String;Z)Z", slot 0 holds the key handle and slot 1 holds p1 as a JNI
		// boolean. A primitive default needs neither a delete nor KeepAlive.
		const string __id = "getBoolForKeyOrDefault.(Ljava/lang/String;Z)Z";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getBrushForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getBrushForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetGetBrushForKey_Ljava_lang_String_Handler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush GetBrushForKey (string? p0)
	{
		// Key-based lookup that returns a brush. The key reference is deleted in finally, and the
		// result is wrapped through GetObject<NativeBrush>.
		const string __id = "getBrushForKey.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getBrushForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.ui.style.NativeBrush']]"
	[Register ("getBrushForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetGetBrushForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush GetBrushForKeyOrDefault (string? p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? p1)
	{
		// Same two-argument shape as GetArrayForKeyOrDefault, with a NativeBrush as the second
		// argument. Null becomes Java null, and p1 is kept alive until the call returns.
		const string __id = "getBrushForKeyOrDefault.(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			global::System.GC.KeepAlive (p1);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getColorForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getColorForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetColorForKey_Ljava_lang_String_Handler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor GetColorForKey (string? p0)
	{
		// Key-based lookup with a NativeColor result. The marshalling matches GetBrushForKey apart
		// from the descriptor and the wrapper type.
		const string __id = "getColorForKey.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getColorForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.common.graphics.NativeColor']]"
	[Register ("getColorForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetColorForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor GetColorForKeyOrDefault (string? p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? p1)
	{
		// The second argument is a NativeColor passed by its existing handle, or as Java null when
		// p1 is null. The finally block deletes the key and keeps p1 reachable.
		const string __id = "getColorForKeyOrDefault.(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			global::System.GC.KeepAlive (p1);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getDoubleForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getDoubleForKey", "(Ljava/lang/String;)D", "GetGetDoubleForKey_Ljava_lang_String_Handler")]
	public override unsafe double GetDoubleForKey (string? p0)
	{
		// Returns a Java double for the key by value. Only the key's local reference is cleaned
		// up.
		const string __id = "getDoubleForKey.(Ljava/lang/String;)D";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			return _members.InstanceMethods.InvokeAbstractDoubleMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getDoubleForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
	[Register ("getDoubleForKeyOrDefault", "(Ljava/lang/String;D)D", "GetGetDoubleForKeyOrDefault_Ljava_lang_String_DHandler")]
	public override unsafe double GetDoubleForKeyOrDefault (string? p0, double p1)
	{
		// p1 is copied into slot 1 as a JNI double, matching the D in the descriptor. The same
		// double type is returned.
		const string __id = "getDoubleForKeyOrDefault.(Ljava/lang/String;D)D";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeAbstractDoubleMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getFloatForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getFloatForKey", "(Ljava/lang/String;)F", "GetGetFloatForKey_Ljava_lang_String_Handler")]
	public override unsafe float GetFloatForKey (string? p0)
	{
		// Float counterpart of GetDoubleForKey, returned through InvokeAbstractSingleMethod.
		const string __id = "getFloatForKey.(Ljava/lang/String;)F";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getFloatForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
	[Register ("getFloatForKeyOrDefault", "(Ljava/lang/String;F)F", "GetGetFloatForKeyOrDefault_Ljava_lang_String_FHandler")]
	public override unsafe float GetFloatForKeyOrDefault (string? p0, float p1)
	{
		// Descriptor "(Ljava/lang/String;F)F": slot 0 holds the key handle and slot 1 holds p1 as
		// a JNI float.
		const string __id = "getFloatForKeyOrDefault.(Ljava/lang/String;F)F";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getFloatWithUnitForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getFloatWithUnitForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "GetGetFloatWithUnitForKey_Ljava_lang_String_Handler")]
	public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit GetFloatWithUnitForKey (string? p0)
	{
		// Returns a FloatWithUnit wrapper for the key. The result's local reference is transferred
		// to GetObject.
		const string __id = "getFloatWithUnitForKey.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getFloatWithUnitForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit']]"
	[Register ("getFloatWithUnitForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "GetGetFloatWithUnitForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_common_geometry_FloatWithUnit_Handler")]
	public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit GetFloatWithUnitForKeyOrDefault (string? p0, global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit p1)
	{
		// p1 is not marked nullable here, yet the code still checks it and sends Java null for a
		// null value. It is kept alive until the call ends.
		const string __id = "getFloatWithUnitForKeyOrDefault.(Ljava/lang/String;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			global::System.GC.KeepAlive (p1);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getForIndex' and count(parameter)=1 and parameter[1][@type='int']]"
	[Register ("getForIndex", "(I)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetForIndex_IHandler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetForIndex (int p0)
	{
		// The index is the only argument and a primitive, so no local reference is created and the
		// method needs no try/finally. p0 goes to Java as a 32-bit int.
		const string __id = "getForIndex.(I)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (p0);
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetForKey_Ljava_lang_String_Handler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetForKey (string? p0)
	{
		// Key string in, NativeJsonValue wrapper out. It declares the same result type as
		// GetArrayForKey and GetObjectForKey but calls a different Java method.
		const string __id = "getForKey.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getIntForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getIntForKey", "(Ljava/lang/String;)I", "GetGetIntForKey_Ljava_lang_String_Handler")]
	public override unsafe int GetIntForKey (string? p0)
	{
		// Returns the Java int for the key. The key reference is deleted even if the Java call
		// throws.
		const string __id = "getIntForKey.(Ljava/lang/String;)I";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getIntForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
	[Register ("getIntForKeyOrDefault", "(Ljava/lang/String;I)I", "GetGetIntForKeyOrDefault_Ljava_lang_String_IHandler")]
	public override unsafe int GetIntForKeyOrDefault (string? p0, int p1)
	{
		// For example, GetIntForKeyOrDefault("k", 5) puts the handle of a new Java "k" in slot 0
		// and 5 in slot 1, returns the Java int result as a .NET int, and then deletes the Java
		// "k" in finally.
		const string __id = "getIntForKeyOrDefault.(Ljava/lang/String;I)I";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getMarginsWithUnitForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getMarginsWithUnitForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;", "GetGetMarginsWithUnitForKey_Ljava_lang_String_Handler")]
	public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit GetMarginsWithUnitForKey (string? p0)
	{
		// Returns a MarginsWithUnit wrapper for the key. The wrapper takes over the returned local
		// reference.
		const string __id = "getMarginsWithUnitForKey.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getMarginsWithUnitForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.MarginsWithUnit']]"
	[Register ("getMarginsWithUnitForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;)Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;", "GetGetMarginsWithUnitForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_Handler")]
	public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit GetMarginsWithUnitForKeyOrDefault (string? p0, global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit p1)
	{
		// The second argument is a MarginsWithUnit passed by handle, or as Java null when p1 is
		// null. The finally block releases the key and keeps p1 reachable.
		const string __id = "getMarginsWithUnitForKeyOrDefault.(Ljava/lang/String;Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;)Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			global::System.GC.KeepAlive (p1);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getObjectForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getObjectForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetObjectForKey_Ljava_lang_String_Handler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetObjectForKey (string? p0)
	{
		// The descriptor returns the JSON value class, so the result is wrapped as
		// NativeJsonValue. Only the key reference is deleted here.
		const string __id = "getObjectForKey.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getObjectForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.json.NativeJsonValue']]"
	[Register ("getObjectForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetObjectForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetObjectForKeyOrDefault (string? p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue? p1)
	{
		// Marshalled exactly like GetArrayForKeyOrDefault: key as a new local reference, p1 by its
		// existing handle or as Java null, then delete the key and keep p1 alive.
		const string __id = "getObjectForKeyOrDefault.(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			global::System.GC.KeepAlive (p1);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getPointWithUnitForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getPointWithUnitForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "GetGetPointWithUnitForKey_Ljava_lang_String_Handler")]
	public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit GetPointWithUnitForKey (string? p0)
	{
		// Returns a PointWithUnit wrapper for the key. The local reference is transferred to
		// GetObject.
		const string __id = "getPointWithUnitForKey.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getPointWithUnitForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
	[Register ("getPointWithUnitForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "GetGetPointWithUnitForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler")]
	public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit GetPointWithUnitForKeyOrDefault (string? p0, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit p1)
	{
		// The default PointWithUnit travels by handle, with a null check even though the parameter
		// is not marked nullable. KeepAlive holds it until the call returns.
		const string __id = "getPointWithUnitForKeyOrDefault.(Ljava/lang/String;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			global::System.GC.KeepAlive (p1);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getStringForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("getStringForKey", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetStringForKey_Ljava_lang_String_Handler")]
	public override unsafe string? GetStringForKey (string? p0)
	{
		// The key and the result are both strings. The key's reference is deleted in finally, and
		// the result's reference is released by GetString.
		const string __id = "getStringForKey.(Ljava/lang/String;)Ljava/lang/String;";
		var native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='getStringForKeyOrDefault' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
	[Register ("getStringForKeyOrDefault", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetGetStringForKeyOrDefault_Ljava_lang_String_Ljava_lang_String_Handler")]
	public override unsafe string? GetStringForKeyOrDefault (string? p0, string? p1)
	{
		// Both strings need new local references, so two are created before the try and both are
		// deleted in the finally block.
		const string __id = "getStringForKeyOrDefault.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
		var native_p0 = JNIEnv.NewString (p0);
		var native_p1 = JNIEnv.NewString (p1);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (native_p1);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Both deletes run whether the call returns or throws, so neither string outlives this
			// method.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='removeKeys' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList']]"
	[Register ("removeKeys", "(Ljava/util/ArrayList;)V", "GetRemoveKeys_Ljava_util_ArrayList_Handler")]
	public override unsafe void RemoveKeys (global::System.Collections.Generic.IList<string?>? p0)
	{
		// The Java method expects a java.util.ArrayList, so the managed list is first turned into
		// a Java list reference.
		const string __id = "removeKeys.(Ljava/util/ArrayList;)V";
		// ToLocalJniHandle returns a local reference for p0 that this method owns and must delete.
		var native_p0 = global::Android.Runtime.JavaList<string?>.ToLocalJniHandle (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// The list reference is deleted like the string references elsewhere. KeepAlive then
			// keeps p0 reachable until after the call has returned.
			JNIEnv.DeleteLocalRef (native_p0);
			global::System.GC.KeepAlive (p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='size' and count(parameter)=0]"
	[Register ("size", "()J", "GetSizeHandler")]
	public override unsafe long Size ()
	{
		// J is a 64-bit Java long, so the count comes back as a .NET long rather than an int.
		const string __id = "size.()J";
		return _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']/method[@name='toString' and count(parameter)=0]"
	[Register ("toString", "()Ljava/lang/String;", "GetToStringHandler")]
	public override unsafe string? ToString ()
	{
		// Overrides the .NET ToString, so string formatting and logging of this object show the
		// text from Java's toString. Each call crosses JNI and allocates a new .NET string.
		const string __id = "toString.()Ljava/lang/String;";
		var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
		return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}
}
