// StrangeIoC replacement (own code, written from the game's callers): commands bound to events. On
// each dispatch of a bound event, a new instance of every bound command is made, given the
// dispatcher, the event, both binders and its [Inject] properties, and executed; a binding marked
// Once is removed after it has run.
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.framework.impl;

namespace strange.extensions.command.api
{
    public interface ICommandBinding
    {
        ICommandBinding To<T>();

        ICommandBinding Once();
    }

    public interface ICommandBinder
    {
        ICommandBinding Bind(object key);
    }
}

namespace strange.extensions.command.impl
{
    using strange.extensions.command.api;

    public class Command
    {
        public ICommandBinder commandBinder { get; set; }

        public IInjectionBinder injectionBinder { get; set; }

        public virtual void Execute()
        {
        }
    }

    public class EventCommand : Command
    {
        public IEventDispatcher dispatcher { get; set; }

        public IEvent evt { get; set; }
    }

    public class CommandBinder : ICommandBinder, ITriggerable
    {
        private readonly List<CommandBinding> bindings = new List<CommandBinding>();
        private readonly IInjectionBinder injectionBinder;
        private readonly IEventDispatcher dispatcher;

        private class CommandBinding : Binding, ICommandBinding
        {
            public bool once;

            public CommandBinding(object key) : base(key)
            {
            }

            public ICommandBinding To<T>()
            {
                values.Add(typeof(T));
                return this;
            }

            public ICommandBinding Once()
            {
                once = true;
                return this;
            }
        }

        public CommandBinder(IInjectionBinder injectionBinder, IEventDispatcher dispatcher)
        {
            this.injectionBinder = injectionBinder;
            this.dispatcher = dispatcher;
        }

        public ICommandBinding Bind(object key)
        {
            var binding = new CommandBinding(key);
            bindings.Add(binding);
            return binding;
        }

        public void Trigger(object eventType, object data)
        {
            foreach (var binding in bindings.ToArray())
            {
                if (!binding.key.Equals(eventType))
                {
                    continue;
                }
                if (binding.once)
                {
                    bindings.Remove(binding);
                }
                foreach (var type in binding.values)
                {
                    var command = (Command)Activator.CreateInstance(type);
                    command.commandBinder = this;
                    command.injectionBinder = injectionBinder;
                    if (command is EventCommand eventCommand)
                    {
                        eventCommand.dispatcher = dispatcher;
                        eventCommand.evt = new TmEvent(eventType, dispatcher, data);
                    }
                    injectionBinder.Inject(command);
                    // Nothing keeps the command alive after Execute returns. StrangeIoC commands
                    // can call Retain and Release to stay alive until asynchronous work ends, but
                    // this stub has neither.
                    command.Execute();
                }
            }
        }
    }
}
