// Stand-in of the TinyIoC container (outside code, not served as a package): the members that the parts call.
// Registrations by type (singleton, multi-instance, instance, factory, several implementations of one type),
// constructor injection, and named constructor arguments.
using System.Reflection;

namespace TinyIoC
{
    /// <summary>
    /// A dependency injection container. A type that is not registered but is a concrete class is
    /// built on each resolve; registering a type again replaces its earlier registration.
    /// </summary>
    public sealed class TinyIoCContainer
    {
        private readonly object padlock = new object();
        private readonly Dictionary<Type, Registration> registrations = new Dictionary<Type, Registration>();
        private readonly Dictionary<Type, List<Registration>> multipleRegistrations = new Dictionary<Type, List<Registration>>();

        /// <summary>
        /// The process-wide container.
        /// </summary>
        public static TinyIoCContainer Current { get; } = new TinyIoCContainer();

        /// <summary>
        /// Registers RegisterImplementation for RegisterType; one shared instance unless
        /// AsMultiInstance is called.
        /// </summary>
        public RegisterOptions Register<RegisterType, RegisterImplementation>()
            where RegisterType : class
            where RegisterImplementation : class, RegisterType
        {
            return this.AddRegistration(typeof(RegisterType), Registration.ForType(typeof(RegisterImplementation)));
        }

        /// <summary>
        /// Registers a concrete type as itself; one shared instance unless AsMultiInstance is called.
        /// </summary>
        public RegisterOptions Register<RegisterType>()
            where RegisterType : class
        {
            return this.AddRegistration(typeof(RegisterType), Registration.ForType(typeof(RegisterType)));
        }

        /// <summary>
        /// Every resolve of RegisterType returns this instance.
        /// </summary>
        public RegisterOptions Register<RegisterType>(RegisterType instance)
            where RegisterType : class
        {
            return this.AddRegistration(typeof(RegisterType), Registration.ForInstance(instance));
        }

        /// <summary>
        /// Every resolve of RegisterType calls the factory, or only the first one after AsSingleton.
        /// </summary>
        public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory)
            where RegisterType : class
        {
            return this.AddRegistration(typeof(RegisterType), Registration.ForFactory((c, o) => factory(c, o)));
        }

        /// <summary>
        /// Registers several implementations of RegisterType, replacing those registered earlier;
        /// a constructor parameter of type IEnumerable&lt;RegisterType&gt; gets one of each.
        /// </summary>
        public void RegisterMultiple<RegisterType>(IEnumerable<Type> implementationTypes)
        {
            var registrationType = typeof(RegisterType);
            var list = new List<Registration>();
            foreach (var implementationType in implementationTypes)
            {
                if (!registrationType.IsAssignableFrom(implementationType))
                {
                    throw new ArgumentException($"{implementationType.FullName} does not implement {registrationType.FullName}", nameof(implementationTypes));
                }

                list.Add(Registration.ForType(implementationType));
            }

            lock (this.padlock)
            {
                this.multipleRegistrations[registrationType] = list;
            }
        }

        public ResolveType Resolve<ResolveType>()
            where ResolveType : class
        {
            return (ResolveType)this.ResolveInternal(typeof(ResolveType), new NamedParameterOverloads());
        }

        /// <summary>
        /// The named parameters are given to the constructor of ResolveType (or to its factory),
        /// not to the constructors of its dependencies.
        /// </summary>
        public ResolveType Resolve<ResolveType>(NamedParameterOverloads parameters)
            where ResolveType : class
        {
            return (ResolveType)this.ResolveInternal(typeof(ResolveType), parameters ?? new NamedParameterOverloads());
        }

        private RegisterOptions AddRegistration(Type registrationType, Registration registration)
        {
            lock (this.padlock)
            {
                this.registrations[registrationType] = registration;
            }

            return new RegisterOptions(registration);
        }

        private Registration GetRegistration(Type type)
        {
            lock (this.padlock)
            {
                return this.registrations.TryGetValue(type, out var registration) ? registration : null;
            }
        }

        private List<Registration> GetAllRegistrations(Type type)
        {
            lock (this.padlock)
            {
                var all = new List<Registration>();
                if (this.registrations.TryGetValue(type, out var registration))
                {
                    all.Add(registration);
                }

                if (this.multipleRegistrations.TryGetValue(type, out var multiple))
                {
                    all.AddRange(multiple);
                }

                return all;
            }
        }

        private object ResolveInternal(Type type, NamedParameterOverloads parameters)
        {
            var registration = this.GetRegistration(type);
            if (registration != null)
            {
                return registration.GetObject(this, parameters);
            }

            var itemType = GetEnumerableItemType(type);
            if (itemType != null)
            {
                var items = this.GetAllRegistrations(itemType).Select(r => r.GetObject(this, new NamedParameterOverloads())).ToArray();
                var array = Array.CreateInstance(itemType, items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }

            if (IsConstructible(type))
            {
                return this.Construct(type, parameters);
            }

            throw new TinyIoCResolutionException(type);
        }

        private object Construct(Type type, NamedParameterOverloads parameters)
        {
            var constructor = TinyIoCReflectionCache.GetUsableConstructors(type)
                .FirstOrDefault(c => this.CanUseConstructor(c, parameters, new HashSet<Type> { type }));
            if (constructor == null)
            {
                throw new TinyIoCResolutionException(type);
            }

            var constructorParameters = constructor.GetParameters();
            var arguments = new object[constructorParameters.Length];
            for (var i = 0; i < constructorParameters.Length; i++)
            {
                var parameter = constructorParameters[i];
                if (parameters.TryGetValue(parameter.Name, out var value))
                {
                    arguments[i] = value;
                }
                else if (this.CanResolve(parameter.ParameterType, new HashSet<Type> { type }))
                {
                    arguments[i] = this.ResolveInternal(parameter.ParameterType, new NamedParameterOverloads());
                }
                else
                {
                    arguments[i] = parameter.DefaultValue;
                }
            }

            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex)
            {
                throw new TinyIoCResolutionException(type, ex.InnerException ?? ex);
            }
        }

        private bool CanUseConstructor(ConstructorInfo constructor, NamedParameterOverloads parameters, HashSet<Type> building)
        {
            foreach (var parameter in constructor.GetParameters())
            {
                if (parameters.TryGetValue(parameter.Name, out var value))
                {
                    if (value == null
                        ? parameter.ParameterType.IsValueType && Nullable.GetUnderlyingType(parameter.ParameterType) == null
                        : !parameter.ParameterType.IsInstanceOfType(value))
                    {
                        return false;
                    }
                }
                else if (!this.CanResolve(parameter.ParameterType, building) && !parameter.HasDefaultValue)
                {
                    return false;
                }
            }

            return true;
        }

        private bool CanResolve(Type type, HashSet<Type> building)
        {
            if (this.GetRegistration(type) != null || GetEnumerableItemType(type) != null)
            {
                return true;
            }

            if (!IsConstructible(type) || building.Contains(type))
            {
                return false;
            }

            building.Add(type);
            try
            {
                return TinyIoCReflectionCache.GetUsableConstructors(type).Any(c => this.CanUseConstructor(c, new NamedParameterOverloads(), building));
            }
            finally
            {
                building.Remove(type);
            }
        }

        private static bool IsConstructible(Type type)
        {
            return type.IsClass
                && !type.IsAbstract
                && !type.ContainsGenericParameters
                && type != typeof(string)
                && !typeof(Delegate).IsAssignableFrom(type);
        }

        private static Type GetEnumerableItemType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? type.GetGenericArguments()[0]
                : null;
        }

        /// <summary>
        /// Public and internal constructors, those marked with a TinyIoCConstructor attribute only
        /// if there are any, the ones with the most parameters first.
        /// </summary>
        /// <summary>
        /// How one registered type is made: from a type, an instance or a factory.
        /// </summary>
        internal sealed class Registration
        {
            private readonly object padlock = new object();
            private readonly Type implementationType;
            private readonly Func<TinyIoCContainer, NamedParameterOverloads, object> factory;
            private object instance;
            private bool hasInstance;

            private Registration(Type implementationType, Func<TinyIoCContainer, NamedParameterOverloads, object> factory, bool singleton)
            {
                this.implementationType = implementationType;
                this.factory = factory;
                this.Singleton = singleton;
            }

            public bool Singleton { get; set; }

            public static Registration ForType(Type implementationType)
            {
                return new Registration(implementationType, null, true);
            }

            public static Registration ForFactory(Func<TinyIoCContainer, NamedParameterOverloads, object> factory)
            {
                return new Registration(null, factory, false);
            }

            public static Registration ForInstance(object instance)
            {
                return new Registration(null, (c, o) => instance, true);
            }

            public object GetObject(TinyIoCContainer container, NamedParameterOverloads parameters)
            {
                if (!this.Singleton)
                {
                    return this.Create(container, parameters);
                }

                lock (this.padlock)
                {
                    if (!this.hasInstance)
                    {
                        this.instance = this.Create(container, parameters);
                        this.hasInstance = true;
                    }

                    return this.instance;
                }
            }

            private object Create(TinyIoCContainer container, NamedParameterOverloads parameters)
            {
                return this.factory != null
                    ? this.factory(container, parameters)
                    : container.Construct(this.implementationType, parameters);
            }
        }
    }

    /// <summary>
    /// Sets the lifetime of a registration.
    /// </summary>
    public sealed class RegisterOptions
    {
        private readonly TinyIoCContainer.Registration registration;

        internal RegisterOptions(TinyIoCContainer.Registration registration)
        {
            this.registration = registration;
        }

        /// <summary>
        /// The first resolve makes the object and every later resolve returns it.
        /// </summary>
        public RegisterOptions AsSingleton()
        {
            this.registration.Singleton = true;
            return this;
        }

        /// <summary>
        /// Every resolve makes a new object.
        /// </summary>
        public RegisterOptions AsMultiInstance()
        {
            this.registration.Singleton = false;
            return this;
        }
    }
}
