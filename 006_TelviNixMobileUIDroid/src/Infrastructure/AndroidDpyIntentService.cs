using System;
using System.Text.Json;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Microsoft.Maui.ApplicationModel;
using TelviNix.Mobile.Core.Services.Dpy;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

/// <summary>
/// Android <see cref="IDpyIntentService"/> for the <c>DPY Móvil</c>
/// Android app. Builds a JSON intent envelope from a <see cref="DpyRequest"/>,
/// launches the external activity, and resolves <see cref="SendNreAsync"/>
/// when the activity returns the envelope back via an Intent extra.
/// </summary>
public class AndroidDpyIntentService : IDpyIntentService
{
    /// <summary>Launcher activity package name for the DPY Móvil Android app.</summary>
    private const string DefaultPackageName = "com.kigafe.dpymobile";

    /// <summary>
    /// Resolves the launcher package name from
    /// <see cref="IDeviceConfigManager.Current"/>. Falls back to the
    /// vendor default (<see cref="DefaultPackageName"/>) when none is configured.
    /// </summary>
    private static string PackageName
    {
        get
        {
            var configured = IoC.Resolve<IDeviceConfigManager>().Current?.DpyMovilPackageName;
            return string.IsNullOrEmpty(configured) ? DefaultPackageName : configured;
        }
    }

    /// <summary>
    /// Resolves the vendor's action name. Falls back to
    /// <see cref="Intent.ActionSend"/> when none is configured.
    /// </summary>
    private static string IntentAction
    {
        get
        {
            var configured = IoC.Resolve<IDeviceConfigManager>().Current?.DpyMovilIntentAction;
            return string.IsNullOrEmpty(configured) ? Intent.ActionSend : configured;
        }
    }

    /// <summary>
    /// Request code passed to
    /// <see cref="Android.App.Activity.StartActivityForResult(Intent, int)"/>.
    /// </summary>
    internal const int DpyRequestCode = 30001;

    /// <summary>
    /// Static so the activity-result hook, which has no instance, can complete the task; holds at
    /// most one pending request.
    /// </summary>
    private static TaskCompletionSource<DpyResponse>? pendingResponse;

    /// <summary>
    /// Returns <c>true</c> when the DPY Móvil controller is installed and
    /// resolvable by the system package manager.
    /// </summary>
    public bool IsDpyMovilInstalled()
    {
        var context = Platform.AppContext;
        if (context?.PackageManager is null)
        {
            return false;
        }

        try
        {
            context.PackageManager.GetPackageInfo(
                PackageName,
                0);
            return true;
        }
        catch (Android.Content.PM.PackageManager.NameNotFoundException)
        {
            return false;
        }
    }

    /// <summary>
    /// Launches DPY Móvil with <paramref name="request"/> serialized as JSON
    /// extra on the configured intent, then awaits the
    /// <see cref="DpyResponse"/> that the activity returns.
    /// Only one concurrent invocation is supported; a second call while one
    /// is in-flight cancels the earlier one.
    /// </summary>
    public Task<DpyResponse> SendNreAsync(DpyRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);

        var currentActivity = Platform.CurrentActivity;
        if (currentActivity is null)
        {
            throw new InvalidOperationException(
                "AndroidDpyIntentService.SendNreAsync called with no foreground Activity.");
        }

        // A new request cancels any earlier caller still waiting, so its awaited task ends with
        // TaskCanceledException.
        pendingResponse?.TrySetCanceled();
        // Continuations run asynchronously so that completing from the activity-result callback
        // does not run caller code inline on that thread.
        var tcs = new TaskCompletionSource<DpyResponse>(
            TaskCreationOptions.RunContinuationsAsynchronously);
        pendingResponse = tcs;

        var json = JsonSerializer.Serialize(request, DpyJsonSettings.SerializerOptions);
        var packageName = PackageName;
        var intentAction = IntentAction;

        var intent = new Intent(intentAction);
        intent.SetPackage(packageName);
        intent.SetType("text/plain");
        intent.PutExtra(Intent.ExtraText, json);

        try
        {
            currentActivity.StartActivityForResult(intent, DpyRequestCode);
        }
        catch (ActivityNotFoundException ex)
        {
            // Cleared on launch failure so a stray activity result cannot complete a task that has
            // already failed.
            pendingResponse = null;
            tcs.TrySetException(new InvalidOperationException(
                $"DPY Móvil ({packageName}) not installed.", ex));
        }
        catch (Exception ex)
        {
            pendingResponse = null;
            tcs.TrySetException(ex);
        }

        return tcs.Task;
    }

    /// <summary>
    /// Completes the pending <see cref="SendNreAsync"/> task from an
    /// activity result carrying <see cref="DpyRequestCode"/>.
    /// </summary>
    public static bool TryHandleActivityResult(int requestCode, Result resultCode, Intent? data)
    {
        // Returns false for other request codes so the host activity can pass them to other
        // handlers.
        if (requestCode != DpyRequestCode)
        {
            return false;
        }

        var tcs = pendingResponse;
        // Taken and cleared before completion, so each result completes the task at most once.
        pendingResponse = null;
        if (tcs is null)
        {
            return false;
        }

        // Every failure path resolves with status "1" and a description instead of faulting the
        // task, so callers inspect EstadoResultado.
        if (resultCode == Result.Canceled)
        {
            tcs.TrySetResult(new DpyResponse
            {
                EstadoResultado = "1",
                DescripcionResultado = "DPY Móvil cancelled or dismissed before returning a result.",
            });
            return true;
        }

        if (data is null)
        {
            tcs.TrySetResult(new DpyResponse
            {
                EstadoResultado = "1",
                DescripcionResultado = "DPY Móvil returned no Intent data.",
            });
            return true;
        }

        var payload = data.GetStringExtra(Intent.ExtraText);
        if (string.IsNullOrEmpty(payload))
        {
            tcs.TrySetResult(new DpyResponse
            {
                EstadoResultado = "1",
                DescripcionResultado = "DPY Móvil returned Intent with no payload.",
            });
            return true;
        }

        DpyResponse response;
        try
        {
            response = JsonSerializer.Deserialize<DpyResponse>(payload, DpyJsonSettings.SerializerOptions)
                       ?? new DpyResponse
                       {
                           EstadoResultado = "1",
                           DescripcionResultado = "DPY Móvil returned null after deserialization.",
                       };
        }
        catch (JsonException ex)
        {
            response = new DpyResponse
            {
                EstadoResultado = "1",
                DescripcionResultado = $"DPY Móvil response JSON could not be parsed: {ex.Message}",
            };
        }

        tcs.TrySetResult(response);
        return true;
    }
}
