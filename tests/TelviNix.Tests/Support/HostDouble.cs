using System.Reflection;
using System.Runtime.ExceptionServices;

namespace TelviNix.Tests.Support;

/// <summary>
/// A service or screen that the Android host supplies to the app's code: a test implementation of
/// a host interface (navigation between screens, event tracker, push registration...) or of an
/// adapter that an activity implements for its controller. It keeps what the code sets (values and
/// the callbacks the user triggers), runs the work shown under a progress indicator at once,
/// answers confirmations with <see cref="Confirm"/>, records toasts, error messages and the other
/// calls, and gives component doubles of its own for the adapter's sub-adapters. A method the test
/// scripts with <see cref="On"/> answers with that (wrapped in a task for async methods); any other
/// gives a default (a completed task, null, false, 0).
/// </summary>
public class HostDouble<T> : DispatchProxy where T : class
{
    private readonly Dictionary<string, object> values = new();
    private readonly Dictionary<string, Func<object[], object>> answers = new();
    private readonly List<(string Name, object[] Args)> calls = new();

    public T Instance { get; private set; }

    /// <summary>Toasts and error messages, in order.</summary>
    public List<string> Messages { get; } = new();

    public bool Confirm { get; set; } = true;

    public static HostDouble<T> Create()
    {
        var instance = Create<T, HostDouble<T>>();
        var host = (HostDouble<T>)(object)instance;
        host.Instance = instance;
        return host;
    }

    /// <summary>Gives a property the double holds (for example the action of an action screen).</summary>
    public HostDouble<T> With(string property, object value)
    {
        values[property] = value;
        return this;
    }

    public HostDouble<T> On(string method, Func<object[], object> answer)
    {
        answers[method] = answer;
        return this;
    }

    public TValue Get<TValue>(string property) => values.TryGetValue(property, out var value) ? (TValue)value : default;

    /// <summary>The double of a sub-adapter that the controller reached through this one.</summary>
    public HostDouble<TComponent> Component<TComponent>(string property) where TComponent : class =>
        (HostDouble<TComponent>)values[property];

    public bool Called(string method) => CallsTo(method).Any();

    /// <summary>The arguments of each call of the method, in order.</summary>
    public List<object[]> CallsTo(string method)
    {
        lock (calls)
        {
            return calls.Where(c => c.Name == method).Select(c => c.Args).ToList();
        }
    }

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

            return Wrap(method.ReturnType, value);
        }

        lock (calls)
        {
            calls.Add((name, args));
        }

        if (answers.TryGetValue(name, out var answer))
        {
            return Wrap(method.ReturnType, answer(args));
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
                    ExceptionDispatchInfo.Throw(ex.InnerException!);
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

        return Wrap(method.ReturnType, null);
    }

    private static object ComponentOf(Type adapter)
    {
        var component = typeof(HostDouble<>).MakeGenericType(adapter).GetMethod(nameof(Create))!.Invoke(null, null)!;
        return component.GetType().GetProperty(nameof(Instance))!.GetValue(component);
    }

    /// <summary>An answer as the method returns it (the type's default for none): a plain value in a task for an async method.</summary>
    private static object Wrap(Type type, object value)
    {
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>) && value is not Task)
        {
            var result = type.GetGenericArguments()[0];
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(result)
                .Invoke(null, new[] { value ?? DefaultOf(result) });
        }

        return value ?? DefaultOf(type);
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

        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}
