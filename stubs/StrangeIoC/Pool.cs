// StrangeIoC replacement (own code, written from the game's callers): a pool of reusable
// instances, as named by IPooledCommandBinder.
using System;
using System.Collections.Generic;

namespace strange.extensions.pool.api
{
    public interface IPool<T>
    {
        T GetInstance();

        void ReturnInstance(T value);
    }
}

namespace strange.extensions.pool.impl
{
    using strange.extensions.pool.api;

    public class Pool<T> : IPool<T>
    {
        private readonly Stack<T> instances = new Stack<T>();

        public T GetInstance()
        {
            return instances.Count > 0 ? instances.Pop() : Activator.CreateInstance<T>();
        }

        public void ReturnInstance(T value)
        {
            instances.Push(value);
        }
    }
}
