/*
 * COMMAND_POOL is the single key in the command extension, with the value 0.
 */
namespace strange.extensions.command.api
{
	public enum CommandKeys
	{
		COMMAND_POOL
	}
}
