// StrangeIoC replacement (own code, written from the game's callers): a binding ties a key to the
// values bound to it; the command and mediation binders keep such bindings.
using System;
using System.Collections.Generic;

namespace strange.framework.api
{
    public interface IBinding
    {
        object key { get; }

        List<Type> values { get; }
    }
}

namespace strange.framework.impl
{
    using strange.framework.api;

    public class Binding : IBinding
    {
        public Binding(object key)
        {
            this.key = key;
        }

        public object key { get; }

        public List<Type> values { get; } = new List<Type>();
    }
}
