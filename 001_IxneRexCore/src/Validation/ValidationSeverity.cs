/*
 * Grades validation messages, numbered from Info as 0 up to Error as 2.
 */
namespace IxneRex.Core.Validation
{
    public enum ValidationSeverity
    {
        Info,
        Warning,
        Error
    }
}
