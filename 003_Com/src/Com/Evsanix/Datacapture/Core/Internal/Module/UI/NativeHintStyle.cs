/*
 * Exposes an abstract Java hint-style class to .NET so that managed subclasses can supply every
 * style value that Java code reads. Each abstract getter carries a Register attribute naming its
 * Java method, JNI signature and connector method. When Java calls a getter, the runtime asks the
 * connector for a marshaling delegate. That delegate's n_ method finds the managed instance
 * through GetSelf, reads the overridden property and returns it to Java. Java objects go back as
 * local JNI handles, while booleans, ints and floats are returned directly.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.Common.Geometry;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI;

/// <summary>
/// DoNotGenerateAcw stops a Java callable wrapper from being generated for this type itself,
/// because the Java class named here already exists on the Java side.
/// </summary>
[Register("com/evsanix/datacapture/core/internal/module/ui/NativeHintStyle", DoNotGenerateAcw = true)]
public abstract class NativeHintStyle : Java.Lang.Object
{
    /// <summary>
    /// Holds the binding to the named Java class; class_ref, the threshold overrides and the
    /// default constructor all reach Java through it.
    /// </summary>
    private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/ui/NativeHintStyle", typeof(NativeHintStyle));

    /// <summary>
    /// One cached marshaling delegate per Java getter; each stays null until its connector method
    /// first runs, and is reused afterwards.
    /// </summary>
    private static Delegate cb_getAnchor;
    private static Delegate cb_getBackgroundColor;
    private static Delegate cb_getFont;
    private static Delegate cb_getHintCornerStyle;
    private static Delegate cb_getHintHeight;
    private static Delegate cb_getHintIcon;
    private static Delegate cb_getHintWidth;
    private static Delegate cb_isAnimatedIntoView;
    private static Delegate cb_getMaxLines;
    private static Delegate cb_getTextAlignment;
    private static Delegate cb_getTextColor;
    private static Delegate cb_getVerticalOffsetRatio;

    /// <summary>
    /// Raw JNI handle of the bound Java class, read from the shared peer members.
    /// </summary>
    internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override JniPeerMembers JniPeerMembers => _members;

    /// <summary>
    /// Together with ThresholdType, reports this binding's Java class and managed type to the base
    /// peer, which uses them to tell this binding apart from managed subclasses.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override Type ThresholdType => _members.ManagedPeerType;

    /// <summary>
    /// Wraps an existing Java object; transfer tells the base class whether this peer takes
    /// ownership of javaReference.
    /// </summary>
    protected NativeHintStyle(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Creates a new Java object for a managed subclass; the base call starts the peer with no
    /// handle.
    /// </summary>
    [Register(".ctor", "()V", "")]
    public unsafe NativeHintStyle()
        : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
        // A nonzero handle means the peer is already bound to a Java object, so creating another
        // one would leave two Java instances for one managed object.
        if (Handle != IntPtr.Zero)
            return;

        // Passing GetType() lets a subclass create its own Java type. The handle is taken over
        // before FinishCreateInstance runs the Java constructor, so that constructor already
        // targets this peer.
        JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
        SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
        _members.InstanceMethods.FinishCreateInstance("()V", this, null);
    }

    /// <summary>
    /// Subclasses must override every property below. The Register data on each getter is what lets
    /// Java calls reach the override.
    /// </summary>
    public abstract Anchor Anchor
    {
        [Register("getAnchor", "()Lcom/evsanix/datacapture/core/common/geometry/Anchor;", "GetGetAnchorHandler")]
        get;
    }

    public abstract NativeColor BackgroundColor
    {
        [Register("getBackgroundColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetBackgroundColorHandler")]
        get;
    }

    public abstract NativeHintFont Font
    {
        [Register("getFont", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintFont;", "GetGetFontHandler")]
        get;
    }

    public abstract NativeHintCornerStyle HintCornerStyle
    {
        [Register("getHintCornerStyle", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintCornerStyle;", "GetGetHintCornerStyleHandler")]
        get;
    }

    public abstract NativeHintHeight HintHeight
    {
        [Register("getHintHeight", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintHeight;", "GetGetHintHeightHandler")]
        get;
    }

    public abstract NativeHintIcon HintIcon
    {
        [Register("getHintIcon", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintIcon;", "GetGetHintIconHandler")]
        get;
    }

    public abstract NativeHintWidth HintWidth
    {
        [Register("getHintWidth", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintWidth;", "GetGetHintWidthHandler")]
        get;
    }

    /// <summary>
    /// The JNI signature ()Z marks a Java boolean return, so the connector passes the value back
    /// without wrapping it in an object handle.
    /// </summary>
    public abstract bool IsAnimatedIntoView
    {
        [Register("isAnimatedIntoView", "()Z", "GetIsAnimatedIntoViewHandler")]
        get;
    }

    /// <summary>
    /// Returned to Java as a plain int (signature ()I).
    /// </summary>
    public abstract int MaxLines
    {
        [Register("getMaxLines", "()I", "GetGetMaxLinesHandler")]
        get;
    }

    public abstract NativeHintAlignment TextAlignment
    {
        [Register("getTextAlignment", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintAlignment;", "GetGetTextAlignmentHandler")]
        get;
    }

    public abstract NativeColor TextColor
    {
        [Register("getTextColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetTextColorHandler")]
        get;
    }

    /// <summary>
    /// Returned to Java as a plain float (signature ()F).
    /// </summary>
    public abstract float VerticalOffsetRatio
    {
        [Register("getVerticalOffsetRatio", "()F", "GetGetVerticalOffsetRatioHandler")]
        get;
    }

    /// <summary>
    /// Resolves the managed peer for the Java this reference. DoNotTransfer leaves that incoming
    /// reference owned by the JNI caller.
    /// </summary>
    private static NativeHintStyle GetSelf(IntPtr jnienv, IntPtr native__this)
        => GetObject<NativeHintStyle>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);

    /// <summary>
    /// Connector pattern shared by every handler below: the first call wraps the n_ method in a
    /// delegate and stores it in its cb_ field, and later calls return that stored delegate.
    /// </summary>
    private static Delegate GetGetAnchorHandler()
    {
        if (cb_getAnchor == null)
            cb_getAnchor = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetAnchor));
        return cb_getAnchor;
    }

    /// <summary>
    /// Reads the subclass's Anchor and converts it into a local JNI handle that the Java caller
    /// receives as its return value.
    /// </summary>
    private static IntPtr n_GetAnchor(IntPtr jnienv, IntPtr native__this)
        => JNIEnv.ToLocalJniHandle(GetSelf(jnienv, native__this).Anchor);

    private static Delegate GetGetBackgroundColorHandler()
    {
        if (cb_getBackgroundColor == null)
            cb_getBackgroundColor = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetBackgroundColor));
        return cb_getBackgroundColor;
    }

    /// <summary>
    /// Same path as n_GetAnchor, returning the background colour object to Java.
    /// </summary>
    private static IntPtr n_GetBackgroundColor(IntPtr jnienv, IntPtr native__this)
        => JNIEnv.ToLocalJniHandle(GetSelf(jnienv, native__this).BackgroundColor);

    private static Delegate GetGetFontHandler()
    {
        if (cb_getFont == null)
            cb_getFont = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetFont));
        return cb_getFont;
    }

    /// <summary>
    /// Returns the font object to Java as a local handle.
    /// </summary>
    private static IntPtr n_GetFont(IntPtr jnienv, IntPtr native__this)
        => JNIEnv.ToLocalJniHandle(GetSelf(jnienv, native__this).Font);

    private static Delegate GetGetHintCornerStyleHandler()
    {
        if (cb_getHintCornerStyle == null)
            cb_getHintCornerStyle = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetHintCornerStyle));
        return cb_getHintCornerStyle;
    }

    /// <summary>
    /// Returns the corner style object to Java as a local handle.
    /// </summary>
    private static IntPtr n_GetHintCornerStyle(IntPtr jnienv, IntPtr native__this)
        => JNIEnv.ToLocalJniHandle(GetSelf(jnienv, native__this).HintCornerStyle);

    private static Delegate GetGetHintHeightHandler()
    {
        if (cb_getHintHeight == null)
            cb_getHintHeight = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetHintHeight));
        return cb_getHintHeight;
    }

    /// <summary>
    /// Returns the height object to Java as a local handle.
    /// </summary>
    private static IntPtr n_GetHintHeight(IntPtr jnienv, IntPtr native__this)
        => JNIEnv.ToLocalJniHandle(GetSelf(jnienv, native__this).HintHeight);

    private static Delegate GetGetHintIconHandler()
    {
        if (cb_getHintIcon == null)
            cb_getHintIcon = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetHintIcon));
        return cb_getHintIcon;
    }

    /// <summary>
    /// Returns the icon object to Java as a local handle.
    /// </summary>
    private static IntPtr n_GetHintIcon(IntPtr jnienv, IntPtr native__this)
        => JNIEnv.ToLocalJniHandle(GetSelf(jnienv, native__this).HintIcon);

    private static Delegate GetGetHintWidthHandler()
    {
        if (cb_getHintWidth == null)
            cb_getHintWidth = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetHintWidth));
        return cb_getHintWidth;
    }

    /// <summary>
    /// Returns the width object to Java as a local handle.
    /// </summary>
    private static IntPtr n_GetHintWidth(IntPtr jnienv, IntPtr native__this)
        => JNIEnv.ToLocalJniHandle(GetSelf(jnienv, native__this).HintWidth);

    /// <summary>
    /// Uses the boolean-returning delegate type, matching the ()Z signature, where the object
    /// getters use the object-returning one.
    /// </summary>
    private static Delegate GetIsAnimatedIntoViewHandler()
    {
        if (cb_isAnimatedIntoView == null)
            cb_isAnimatedIntoView = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_IsAnimatedIntoView));
        return cb_isAnimatedIntoView;
    }

    /// <summary>
    /// Primitive result, so no handle conversion is needed.
    /// </summary>
    private static bool n_IsAnimatedIntoView(IntPtr jnienv, IntPtr native__this)
        => GetSelf(jnienv, native__this).IsAnimatedIntoView;

    /// <summary>
    /// Int-returning delegate type, matching ()I.
    /// </summary>
    private static Delegate GetGetMaxLinesHandler()
    {
        if (cb_getMaxLines == null)
            cb_getMaxLines = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetMaxLines));
        return cb_getMaxLines;
    }

    /// <summary>
    /// The subclass's line limit goes back to Java unchanged.
    /// </summary>
    private static int n_GetMaxLines(IntPtr jnienv, IntPtr native__this)
        => GetSelf(jnienv, native__this).MaxLines;

    private static Delegate GetGetTextAlignmentHandler()
    {
        if (cb_getTextAlignment == null)
            cb_getTextAlignment = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetTextAlignment));
        return cb_getTextAlignment;
    }

    /// <summary>
    /// Returns the alignment object to Java as a local handle.
    /// </summary>
    private static IntPtr n_GetTextAlignment(IntPtr jnienv, IntPtr native__this)
        => JNIEnv.ToLocalJniHandle(GetSelf(jnienv, native__this).TextAlignment);

    private static Delegate GetGetTextColorHandler()
    {
        if (cb_getTextColor == null)
            cb_getTextColor = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetTextColor));
        return cb_getTextColor;
    }

    /// <summary>
    /// Same conversion as the background colour, applied to the text colour.
    /// </summary>
    private static IntPtr n_GetTextColor(IntPtr jnienv, IntPtr native__this)
        => JNIEnv.ToLocalJniHandle(GetSelf(jnienv, native__this).TextColor);

    /// <summary>
    /// Float-returning delegate type, matching ()F.
    /// </summary>
    private static Delegate GetGetVerticalOffsetRatioHandler()
    {
        if (cb_getVerticalOffsetRatio == null)
            cb_getVerticalOffsetRatio = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_F(n_GetVerticalOffsetRatio));
        return cb_getVerticalOffsetRatio;
    }

    /// <summary>
    /// The ratio goes to Java exactly as the subclass returns it; no range is checked here.
    /// </summary>
    private static float n_GetVerticalOffsetRatio(IntPtr jnienv, IntPtr native__this)
        => GetSelf(jnienv, native__this).VerticalOffsetRatio;
}
