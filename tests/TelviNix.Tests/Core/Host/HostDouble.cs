using System.Collections.Concurrent;
using System.Reflection;

namespace TelviNix.Tests.Core.Host;

/// <summary>
/// Stands in for a service that the Android host hands to the core (preferences store, screens and
/// navigation, event tracker, file system): it answers the members a test sets, gives defaults for
/// the rest (a completed task, null, 0, false) and records every call.
/// </summary>
public class HostDouble<T> : DispatchProxy where T : class
{
    private readonly ConcurrentDictionary<string, Func<MethodInfo, object[], object>> answers = new();

    public ConcurrentQueue<(string Name, object[] Args)> Calls { get; } = new();

    public T Instance { get; private set; }

    public static HostDouble<T> Create()
    {
        var instance = DispatchProxy.Create<T, HostDouble<T>>();
        var host = (HostDouble<T>)(object)instance;
        host.Instance = instance;
        return host;
    }

    /// <summary>Answers the property or method <paramref name="name"/> with <paramref name="value"/> (wrapped in a task for async members).</summary>
    public HostDouble<T> Returns(string name, object value) => Answers(name, _ => value);

    public HostDouble<T> Answers(string name, Func<object[], object> answer)
    {
        answers[name] = (method, args) => Wrap(method.ReturnType, answer(args));
        return this;
    }

    public IEnumerable<object[]> CallsTo(string name) => Calls.Where(c => c.Name == name).Select(c => c.Args);

    protected override object Invoke(MethodInfo method, object[] args)
    {
        var name = method.IsSpecialName && method.Name.StartsWith("get_") ? method.Name[4..] : method.Name;
        Calls.Enqueue((name, args));
        return answers.TryGetValue(name, out var answer) ? answer(method, args) : Wrap(method.ReturnType, null);
    }

    private static object Wrap(Type returnType, object value)
    {
        if (returnType == typeof(void))
        {
            return null;
        }

        if (returnType == typeof(Task))
        {
            return value as Task ?? Task.CompletedTask;
        }

        if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>) && value is not Task)
        {
            var resultType = returnType.GetGenericArguments()[0];
            return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(resultType)
                .Invoke(null, new[] { value ?? Default(resultType) });
        }

        return value ?? Default(returnType);
    }

    private static object Default(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;
}
