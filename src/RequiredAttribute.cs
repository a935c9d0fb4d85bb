using System;

/// <summary>
/// Marks a popup field that its view must fill.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class RequiredAttribute : Attribute {
}
