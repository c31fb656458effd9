/*
 * Internal enum of five conditions: array, object, property, not a property, value.
 */
namespace PackJson {
    internal enum Condition {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
