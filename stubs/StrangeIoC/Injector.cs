// StrangeIoC replacement (own code, written from the game's callers): the injection binder maps a
// type to a singleton or a value, and fills the [Inject] properties of an object by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinding
    {
        IInjectionBinding ToSingleton();

        IInjectionBinding ToValue(object value);
    }

    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();

        T GetInstance<T>();

        object GetInstance(Type type);

        /// <summary>
        /// Fills the target's [Inject] properties; a property whose type the given value fits
        /// gets that value instead of a bound one.
        /// </summary>
        void Inject(object target, object value = null);
    }

    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message)
        {
        }
    }
}

namespace strange.extensions.injector.impl
{
    using strange.extensions.injector.api;

    public class InjectionBinder : IInjectionBinder
    {
        private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

        private class InjectionBinding : IInjectionBinding
        {
            public readonly Type type;
            public bool singleton;
            public object value;

            public InjectionBinding(Type type)
            {
                this.type = type;
            }

            public IInjectionBinding ToSingleton()
            {
                singleton = true;
                return this;
            }

            public IInjectionBinding ToValue(object value)
            {
                this.value = value;
                return this;
            }
        }

        public IInjectionBinding Bind<T>()
        {
            var binding = new InjectionBinding(typeof(T));
            bindings[typeof(T)] = binding;
            return binding;
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T));
        }

        /// <summary>
        /// A singleton is made, and injected, the first time it is asked for.
        /// </summary>
        public object GetInstance(Type type)
        {
            if (!bindings.TryGetValue(type, out var binding))
            {
                throw new InjectionException("No binding for " + type.FullName);
            }
            if (binding.value == null && binding.singleton)
            {
                binding.value = Activator.CreateInstance(binding.type);
                Inject(binding.value);
            }
            return binding.value;
        }

        public void Inject(object target, object value = null)
        {
            foreach (var property in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (property.CanWrite && Attribute.IsDefined(property, typeof(InjectAttribute), true))
                {
                    bool fits = value != null && property.PropertyType.IsInstanceOfType(value);
                    property.SetValue(target, fits ? value : GetInstance(property.PropertyType));
                }
            }
        }
    }
}
