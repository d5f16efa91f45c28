/*
 * Wraps a plain delegate as an AndroidX back-press callback that starts enabled and runs the
 * delegate on every back press.
 */
using AndroidX.Activity;
using System;

namespace TelviNix.Mobile.UI.Droid.Callbacks;

public class ActionOnBackPressedCallback : OnBackPressedCallback
{
    private readonly Action action;

    public ActionOnBackPressedCallback(Action action)
        : base(true)
    {
        this.action = action;
    }

    public override void HandleOnBackPressed()
    {
        action.Invoke();
    }
}
