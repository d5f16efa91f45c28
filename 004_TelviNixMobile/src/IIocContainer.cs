/*
 * Hides the TinyIoC container behind resolve and register calls, so callers reach services through
 * this interface instead of the container type. Resolve can take named parameters keyed by name.
 */
using TinyIoC;

namespace TelviNix.Mobile;

/// <summary>
/// Service Locator Pattern
/// </summary>
public interface IIocContainer
{
    T Resolve<T>() where T : class;
    T Resolve<T>(IDictionary<string, object> namedParameters) where T : class;
    /// <summary>
    /// The register methods differ by how instances are kept: multi-instance, singleton by type, or
    /// a supplied instance.
    /// </summary>
    void RegisterAsMultiInstance<TInterface, TConcrete>() where TInterface : class where TConcrete : class, TInterface;
    void RegisterAsMultiInstance<TConcrete>() where TConcrete : class;
    /// <summary>
    /// RegisterMultiple binds one interface to several implementation types at once.
    /// </summary>
    void RegisterMultiple<TInterface>(IEnumerable<Type> implementationTypes) where TInterface : class;
    void Register<T>(T instance) where T : class;
    void RegisterAsSingleton<TInterface, TConcrete>() where TInterface : class where TConcrete : class, TInterface;
    void RegisterAsSingleton<TConcrete>() where TConcrete : class;
    void RegisterAsSingleton<T>(T instance) where T : class;
}
