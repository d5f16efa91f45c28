/*
 * Haptic patterns for plain, double, short, failure, selection-needed and action-needed feedback.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IVibrationProvider
{
    void Vibrate();
    void DoubleVibrate();
    void VibrateFailure();
    void ShortVibrate();
    void VibrateSelectionNeeded();
    void VibrateActionNeeded();
}
