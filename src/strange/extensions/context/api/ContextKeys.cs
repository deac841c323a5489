/*
 * Keys for injecting the context, its view, and its local and cross-context dispatchers.
 */
namespace strange.extensions.context.api
{
	public enum ContextKeys
	{
		CONTEXT,
		CONTEXT_VIEW,
		CONTEXT_DISPATCHER,
		CROSS_CONTEXT_DISPATCHER,
	}
}
