/*
 * Interface for a command binder backed by pools. Callers get a typed Pool<T> for each command
 * type and can turn pooling on or off.
 */
using strange.extensions.injector.api;
using strange.extensions.command.impl;
using strange.framework.api;
using strange.framework.impl;
using strange.extensions.pool.api;
using strange.extensions.pool.impl;

namespace strange.extensions.command.api
{
	/// A CommandBinder that draws instances from a pool (automatically finds, creates and caches a pool)
	/// To use, add PooledCommandBinder instead of CommandBinder in your derived Context
	public interface IPooledCommandBinder
	{
		/// Retrieve the relevant pool. If the pool doesn't exist, it is created automatically.
		Pool<T> GetPool<T>();
		
		/// <summary>
		/// A plain read-write switch. What turning pooling off does is left to implementing
		/// classes.
		/// </summary>
		bool usePooling { get; set;}
	}
}
