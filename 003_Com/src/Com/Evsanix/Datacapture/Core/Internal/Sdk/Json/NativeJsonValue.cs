using System;
using Android.Runtime;
using Java.Interop;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Json {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.json']/class[@name='NativeJsonValue']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue", DoNotGenerateAcw=true)]
	public abstract partial class NativeJsonValue : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue", typeof (NativeJsonValue));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected NativeJsonValue (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract string? AbsolutePath { [Register ("getAbsolutePath", "()Ljava/lang/String;", "GetGetAbsolutePathHandler")] get; }

		public abstract bool IsArray { [Register ("isArray", "()Z", "GetIsArrayHandler")] get; }

		public abstract bool IsBool { [Register ("isBool", "()Z", "GetIsBoolHandler")] get; }

		public abstract bool IsInt { [Register ("isInt", "()Z", "GetIsIntHandler")] get; }

		public abstract bool IsNumeric { [Register ("isNumeric", "()Z", "GetIsNumericHandler")] get; }

		public abstract bool IsObject { [Register ("isObject", "()Z", "GetIsObjectHandler")] get; }

		public abstract bool IsString { [Register ("isString", "()Z", "GetIsStringHandler")] get; }

		public abstract bool Used { [Register ("isUsed", "()Z", "GetIsUsedHandler")] get; [Register ("setUsed", "(Z)V", "GetSetUsed_ZHandler")] set; }

		public abstract global::System.Collections.Generic.IList<string?> Warnings { [Register ("getWarnings", "()Ljava/util/ArrayList;", "GetGetWarningsHandler")] get; }

		[Register ("asArray", "()Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetAsArrayHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue AsArray ();

		[Register ("asBool", "()Z", "GetAsBoolHandler")]
		public abstract bool AsBool ();

		[Register ("asBrush", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetAsBrushHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush AsBrush ();

		[Register ("asColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetAsColorHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor AsColor ();

		[Register ("asDouble", "()D", "GetAsDoubleHandler")]
		public abstract double AsDouble ();

		[Register ("asFloat", "()F", "GetAsFloatHandler")]
		public abstract float AsFloat ();

		[Register ("asFloatWithUnit", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "GetAsFloatWithUnitHandler")]
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit AsFloatWithUnit ();

		[Register ("asInt", "()I", "GetAsIntHandler")]
		public abstract int AsInt ();

		[Register ("asMarginsWithUnit", "()Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;", "GetAsMarginsWithUnitHandler")]
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit AsMarginsWithUnit ();

		[Register ("asObject", "()Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetAsObjectHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue AsObject ();

		[Register ("asPointWithUnit", "()Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "GetAsPointWithUnitHandler")]
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit AsPointWithUnit ();

		[Register ("asString", "()Ljava/lang/String;", "GetAsStringHandler")]
		public abstract string? AsString ();

		[Register ("contains", "(Ljava/lang/String;)Z", "GetContains_Ljava_lang_String_Handler")]
		public abstract bool Contains (string? p0);

		[Register ("getArrayForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetArrayForKey_Ljava_lang_String_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetArrayForKey (string? p0);

		[Register ("getArrayForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetArrayForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetArrayForKeyOrDefault (string? p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue? p1);

		[Register ("getBoolForKey", "(Ljava/lang/String;)Z", "GetGetBoolForKey_Ljava_lang_String_Handler")]
		public abstract bool GetBoolForKey (string? p0);

		[Register ("getBoolForKeyOrDefault", "(Ljava/lang/String;Z)Z", "GetGetBoolForKeyOrDefault_Ljava_lang_String_ZHandler")]
		public abstract bool GetBoolForKeyOrDefault (string? p0, bool p1);

		[Register ("getBrushForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetGetBrushForKey_Ljava_lang_String_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush GetBrushForKey (string? p0);

		[Register ("getBrushForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetGetBrushForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush GetBrushForKeyOrDefault (string? p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? p1);

		[Register ("getColorForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetColorForKey_Ljava_lang_String_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor GetColorForKey (string? p0);

		[Register ("getColorForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetColorForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor GetColorForKeyOrDefault (string? p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? p1);

		[Register ("getDoubleForKey", "(Ljava/lang/String;)D", "GetGetDoubleForKey_Ljava_lang_String_Handler")]
		public abstract double GetDoubleForKey (string? p0);

		[Register ("getDoubleForKeyOrDefault", "(Ljava/lang/String;D)D", "GetGetDoubleForKeyOrDefault_Ljava_lang_String_DHandler")]
		public abstract double GetDoubleForKeyOrDefault (string? p0, double p1);

		[Register ("getFloatForKey", "(Ljava/lang/String;)F", "GetGetFloatForKey_Ljava_lang_String_Handler")]
		public abstract float GetFloatForKey (string? p0);

		[Register ("getFloatForKeyOrDefault", "(Ljava/lang/String;F)F", "GetGetFloatForKeyOrDefault_Ljava_lang_String_FHandler")]
		public abstract float GetFloatForKeyOrDefault (string? p0, float p1);

		[Register ("getFloatWithUnitForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "GetGetFloatWithUnitForKey_Ljava_lang_String_Handler")]
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit GetFloatWithUnitForKey (string? p0);

		[Register ("getFloatWithUnitForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "GetGetFloatWithUnitForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_common_geometry_FloatWithUnit_Handler")]
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit GetFloatWithUnitForKeyOrDefault (string? p0, global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit p1);

		[Register ("getForIndex", "(I)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetForIndex_IHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetForIndex (int p0);

		[Register ("getForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetForKey_Ljava_lang_String_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetForKey (string? p0);

		[Register ("getIntForKey", "(Ljava/lang/String;)I", "GetGetIntForKey_Ljava_lang_String_Handler")]
		public abstract int GetIntForKey (string? p0);

		[Register ("getIntForKeyOrDefault", "(Ljava/lang/String;I)I", "GetGetIntForKeyOrDefault_Ljava_lang_String_IHandler")]
		public abstract int GetIntForKeyOrDefault (string? p0, int p1);

		[Register ("getMarginsWithUnitForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;", "GetGetMarginsWithUnitForKey_Ljava_lang_String_Handler")]
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit GetMarginsWithUnitForKey (string? p0);

		[Register ("getMarginsWithUnitForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;)Lcom/evsanix/datacapture/core/common/geometry/MarginsWithUnit;", "GetGetMarginsWithUnitForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_common_geometry_MarginsWithUnit_Handler")]
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit GetMarginsWithUnitForKeyOrDefault (string? p0, global::Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit p1);

		[Register ("getObjectForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetObjectForKey_Ljava_lang_String_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetObjectForKey (string? p0);

		[Register ("getObjectForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetGetObjectForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue GetObjectForKeyOrDefault (string? p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue? p1);

		[Register ("getPointWithUnitForKey", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "GetGetPointWithUnitForKey_Ljava_lang_String_Handler")]
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit GetPointWithUnitForKey (string? p0);

		[Register ("getPointWithUnitForKeyOrDefault", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;", "GetGetPointWithUnitForKeyOrDefault_Ljava_lang_String_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler")]
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit GetPointWithUnitForKeyOrDefault (string? p0, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit p1);

		[Register ("getStringForKey", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetStringForKey_Ljava_lang_String_Handler")]
		public abstract string? GetStringForKey (string? p0);

		[Register ("getStringForKeyOrDefault", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetGetStringForKeyOrDefault_Ljava_lang_String_Ljava_lang_String_Handler")]
		public abstract string? GetStringForKeyOrDefault (string? p0, string? p1);

		[Register ("removeKeys", "(Ljava/util/ArrayList;)V", "GetRemoveKeys_Ljava_util_ArrayList_Handler")]
		public abstract void RemoveKeys (global::System.Collections.Generic.IList<string?>? p0);

		[Register ("size", "()J", "GetSizeHandler")]
		public abstract long Size ();
	}
}
