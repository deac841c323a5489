namespace strange.extensions.command.api
{
	/// Types of error that trigger ICommandExceptionBindingType
	public enum CommandExceptionType
	{
		///When a command has args but no mapping
		EXECUTE_OVERRIDE,
		///A Command has triggered a map that doesn't exist
		NULL_BINDING,
		///A Command class doesn't have the suggested signature of Execute(arg0,arg1,arg2,arg3,.., callback)
		BAD_CONSTRUCTOR
	}
}
