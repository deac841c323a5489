/*
 * Internal position states: within an array or object, at a property or a value, or not at a
 * property.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
