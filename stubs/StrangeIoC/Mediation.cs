// StrangeIoC replacement (own code, written from the game's callers): views and their mediators.
// A view registers with the context when it wakes (or, failing that, when it starts); the context
// injects it, adds each mediator bound to its type to its GameObject, injects the mediator with
// the view and runs OnRegister. When the view is destroyed, its mediators' OnRemove runs.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using strange.framework.impl;
using UnityEngine;

namespace strange.extensions.mediation.api
{
    public interface IView
    {
        bool registeredWithContext { get; set; }
    }

    public interface IMediationBinding
    {
        IMediationBinding To<T>();
    }

    public interface IMediationBinder
    {
        IMediationBinding Bind<T>();

        void Register(IView view);

        void Remove(IView view);
    }
}

namespace strange.extensions.mediation.impl
{
    using strange.extensions.mediation.api;

    public class View : MonoBehaviour, IView
    {
        public bool registeredWithContext { get; set; }

        protected virtual void Awake()
        {
            RegisterWithContext();
        }

        protected virtual void Start()
        {
            RegisterWithContext();
        }

        protected virtual void OnDestroy()
        {
            if (registeredWithContext)
            {
                Context.firstContext?.RemoveView(this);
            }
        }

        /// <summary>
        /// This stub always registers with Context.firstContext. StrangeIoC's View first searches
        /// up its parents for a ContextView and falls back to the first context only when it finds
        /// none.
        /// </summary>
        private void RegisterWithContext()
        {
            if (!registeredWithContext && Context.firstContext != null)
            {
                Context.firstContext.AddView(this);
            }
        }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class EventMediator : Mediator
    {
        [Inject]
        public IEventDispatcher dispatcher { get; set; }
    }

    public class MediationBinder : IMediationBinder
    {
        private readonly Dictionary<Type, Binding> bindings = new Dictionary<Type, Binding>();
        private readonly IInjectionBinder injectionBinder;

        private class MediationBinding : Binding, IMediationBinding
        {
            public MediationBinding(Type key) : base(key)
            {
            }

            public IMediationBinding To<T>()
            {
                values.Add(typeof(T));
                return this;
            }
        }

        public MediationBinder(IInjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        public IMediationBinding Bind<T>()
        {
            var binding = new MediationBinding(typeof(T));
            bindings[typeof(T)] = binding;
            return binding;
        }

        public void Register(IView view)
        {
            view.registeredWithContext = true;
            injectionBinder.Inject(view);
            if (!bindings.TryGetValue(view.GetType(), out var binding))
            {
                return;
            }
            var viewComponent = (Component)view;
            foreach (var type in binding.values)
            {
                var mediator = (Mediator)viewComponent.gameObject.AddComponent(type);
                injectionBinder.Inject(mediator, view);
                mediator.OnRegister();
            }
        }

        public void Remove(IView view)
        {
            if (!bindings.TryGetValue(view.GetType(), out var binding))
            {
                return;
            }
            foreach (var mediator in ((Component)view).GetComponents<Mediator>())
            {
                if (binding.values.Contains(mediator.GetType()))
                {
                    mediator.OnRemove();
                }
            }
        }
    }
}
