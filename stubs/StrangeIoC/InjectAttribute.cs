// StrangeIoC replacement (own code, written from the game's callers): [Inject] marks a public
// property that the injection binder fills.
using System;

[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public class InjectAttribute : Attribute
{
}
