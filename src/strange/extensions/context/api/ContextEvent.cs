/*
 * Context lifecycle events. START is the only member and is 0.
 */
namespace strange.extensions.context.api
{
	public enum ContextEvent
	{
		///Context has a View and it has been created, but has not yet been mapped
		START
	}
}
