using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.Extensions;

public static class FuncExtensions
{
    /// <summary>
    /// A null delegate is skipped, and the awaited task completes at once.
    /// </summary>
    public static async Task SafeInvokeAsync(this Func<Task>? func)
    {
        if (func != null)
            await func();
    }

    public static async Task SafeInvokeAsync<T>(this Func<T, Task>? func, T param)
    {
        if (func != null)
            await func(param);
    }
}
