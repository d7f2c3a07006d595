namespace IxneRex.Core.Attributes;

/// <summary>
/// Property display order.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class DisplayOrderAttribute(int order) : Attribute
{
    /// <summary>
    /// Only an integer is stored; nothing here defines a default for properties without the
    /// attribute, or how ties are broken.
    /// </summary>
    public int Order { get; } = order;
}
