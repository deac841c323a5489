namespace strange.extensions.context.api
{
	/// Types of error that trigger IContextExceptionHandler.handleError()
	public enum ContextExceptionType
	{
		///There is no View component. The Context is initialized, but it has no view to be mediated.
		NO_CONTEXT_VIEW,
		///There is no IMediationBinder.
		NO_MEDIATION_BINDER
	}
}
