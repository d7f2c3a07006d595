/*
 * Null-tolerant helpers: SafeTrim turns null into an empty string, and IsEmpty treats
 * whitespace-only text as empty.
 */
namespace IxneRex.Core.Extensions;

public static class StringExtensions
{
    public static string SafeTrim(this string? value) => value?.Trim() ?? string.Empty;
    public static bool IsEmpty(this string? value) => string.IsNullOrWhiteSpace(value);
}
