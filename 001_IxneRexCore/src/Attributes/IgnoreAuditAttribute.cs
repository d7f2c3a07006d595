namespace IxneRex.Core.Attributes;

/// <summary>
/// Audit diff-la ignore panna vendiya property — passwords, tokens, etc.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class IgnoreAuditAttribute : Attribute
{
}
