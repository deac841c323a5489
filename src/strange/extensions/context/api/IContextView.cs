/*
 * A view that also holds a settable reference to the context it belongs to.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.api;

namespace strange.extensions.context.api
{
	public interface IContextView : IView
	{
		IContext context {
			get; set;
		}
	}
}
