using System.Reflection;

namespace TelviNix.Tests.UI.Host;

/// <summary>
/// A screen of the app for its controller: a test implementation of an adapter interface (what the
/// Android activity implements), or of the navigation between screens. It keeps what the
/// controller sets (values and the callbacks the user triggers), runs the work shown under a
/// progress indicator at once, answers confirmations with <see cref="Confirm"/>, records toasts,
/// error messages and the other calls, and gives component screens of its own for the adapter's
/// sub-adapters. A method the test scripts with <see cref="On"/> answers with that.
/// </summary>
public class Screen<T> : DispatchProxy where T : class
{
    private readonly Dictionary<string, object> values = new();
    private readonly Dictionary<string, Func<object[], object>> answers = new();

    public T Instance { get; private set; }

    /// <summary>Toasts and error messages, in order.</summary>
    public List<string> Messages { get; } = new();

    /// <summary>The names of the methods called, with their arguments.</summary>
    public List<(string Name, object[] Args)> Calls { get; } = new();

    public bool Confirm { get; set; } = true;

    public static Screen<T> Create()
    {
        var instance = Create<T, Screen<T>>();
        var screen = (Screen<T>)(object)instance;
        screen.Instance = instance;
        return screen;
    }

    /// <summary>Gives a property the screen holds (for example the action of an action screen).</summary>
    public Screen<T> With(string property, object value)
    {
        values[property] = value;
        return this;
    }

    public Screen<T> On(string method, Func<object[], object> answer)
    {
        answers[method] = answer;
        return this;
    }

    public TValue Get<TValue>(string property) => values.TryGetValue(property, out var value) ? (TValue)value : default;

    /// <summary>The screen of a sub-adapter that the controller reached through this one.</summary>
    public Screen<TComponent> Component<TComponent>(string property) where TComponent : class =>
        (Screen<TComponent>)values[property];

    public bool Called(string method) => Calls.Any(c => c.Name == method);

    /// <summary>Runs the callback that the controller gave the screen under this name (a tap, a lifecycle event).</summary>
    public async Task Run(string callback, params object[] args)
    {
        var result = ((Delegate)values[callback]).DynamicInvoke(args);
        if (result is Task task)
        {
            await task;
        }
    }

    protected override object Invoke(MethodInfo method, object[] args)
    {
        var name = method.Name;
        if (name.StartsWith("set_", StringComparison.Ordinal))
        {
            values[name[4..]] = args[^1];
            return null;
        }

        if (name.StartsWith("get_", StringComparison.Ordinal))
        {
            if (!values.TryGetValue(name[4..], out var value) && method.ReturnType.IsInterface
                && method.ReturnType.Namespace?.StartsWith("TelviNix.Mobile.UI", StringComparison.Ordinal) == true)
            {
                value = values[name[4..]] = ComponentOf(method.ReturnType);
            }

            return value ?? DefaultOf(method.ReturnType);
        }

        Calls.Add((name, args));
        if (answers.TryGetValue(name, out var answer))
        {
            return answer(args);
        }

        switch (name)
        {
            case "ShowProgressIndicatorFor":
                try
                {
                    return ((Delegate)args[0]).DynamicInvoke();
                }
                catch (TargetInvocationException ex)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(ex.InnerException!);
                    throw;
                }
            case "ConfirmAsync":
                return Task.FromResult(Confirm);
            case "ShowToast":
                Messages.Add((string)args[0]);
                return null;
            case "ShowErrorMessageAsync":
                Messages.Add((string)args[0]);
                return Task.CompletedTask;
        }

        return DefaultOf(method.ReturnType);
    }

    private static object ComponentOf(Type adapter)
    {
        var screen = typeof(Screen<>).MakeGenericType(adapter).GetMethod(nameof(Create))!.Invoke(null, null)!;
        return screen.GetType().GetProperty(nameof(Instance))!.GetValue(screen);
    }

    private static object DefaultOf(Type type)
    {
        if (type == typeof(void))
        {
            return null;
        }

        if (type == typeof(Task))
        {
            return Task.CompletedTask;
        }

        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
        {
            var result = type.GetGenericArguments()[0];
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(result)
                .Invoke(null, new[] { DefaultOf(result) });
        }

        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}
