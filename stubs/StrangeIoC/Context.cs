// StrangeIoC replacement (own code, written from the game's callers): the context holds the
// binders. Its view makes it when the first scene wakes; Start maps the bindings, then launches.
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    public interface IContext
    {
        IContext Start();

        void AddView(object view);

        void RemoveView(object view);
    }
}

namespace strange.extensions.context.impl
{
    using strange.extensions.context.api;

    public class Context : IContext
    {
        /// <summary>
        /// The first context made (while its view lives); views register with it.
        /// </summary>
        public static Context firstContext;

        public Context(MonoBehaviour view)
        {
            contextView = view;
            injectionBinder = new InjectionBinder();
            var eventDispatcher = new EventDispatcher();
            dispatcher = eventDispatcher;
            var binder = new CommandBinder(injectionBinder, dispatcher);
            eventDispatcher.AddTriggerable(binder);
            commandBinder = binder;
            mediationBinder = new MediationBinder(injectionBinder);
            injectionBinder.Bind<IEventDispatcher>().ToValue(dispatcher);
            if (firstContext == null || firstContext.contextView == null)
            {
                firstContext = this;
            }
        }

        public MonoBehaviour contextView { get; }

        public IInjectionBinder injectionBinder { get; }

        public ICommandBinder commandBinder { get; }

        public IEventDispatcher dispatcher { get; }

        public IMediationBinder mediationBinder { get; }

        public IContext Start()
        {
            MapBindings();
            Launch();
            return this;
        }

        protected virtual void MapBindings()
        {
        }

        public virtual void Launch()
        {
        }

        public void AddView(object view)
        {
            mediationBinder.Register((IView)view);
        }

        public void RemoveView(object view)
        {
            mediationBinder.Remove((IView)view);
        }
    }

    public class ContextView : View, IContextView
    {
        public IContext context { get; set; }

        /// <summary>
        /// The context view is not mediated; its subclass makes the context here.
        /// </summary>
        protected override void Awake()
        {
        }

        protected override void OnDestroy()
        {
            if (Context.firstContext == context)
            {
                Context.firstContext = null;
            }
        }
    }
}
