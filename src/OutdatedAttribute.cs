using System;

/// <summary>
/// Marks a popup field kept only for older views, with what to use instead.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class OutdatedAttribute : Attribute {
    public readonly string message;

    public OutdatedAttribute(string message) {
        this.message = message;
    }
}
