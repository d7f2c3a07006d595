/*
 * Active flag as a boolean, where RecordStatus uses an enum instead.
 */
namespace IxneRex.Core.Interfaces;

public interface IHasStatus
{
    bool IsActive { get; set; }
}
