/*
 * Same shape as the Domain IAuditable, but with User-prefixed member names.
 */
namespace IxneRex.Core.Interfaces;

public interface IAuditable
{
    string UserCreated { get; set; }
    DateTime UserCreatedOn { get; set; }
    string UserModified { get; set; }
    DateTime? UserModifiedOn { get; set; }
}
