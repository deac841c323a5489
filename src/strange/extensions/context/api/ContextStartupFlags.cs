using System;

namespace strange.extensions.context.api
{
	///Sets the triggers for the starting of a Context and the firing of the ContextEvent.START event
	[FlagsAttribute]
	public enum ContextStartupFlags
	{
		///Launch the context automatically after all Bindings have been completed
		AUTOMATIC = 0,
		///Launch the context intentionally
		MANUAL_MAPPING = 1,
		///Launch the context intentionally, after mappings complete
		MANUAL_LAUNCH = 2
	}
}
