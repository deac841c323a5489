/*
 * Declares an event mediator with no members; all its behaviour is inherited from EventMediator.
 */
using strange.extensions.mediation.impl;

public class DebugMediator : EventMediator
{
}
