using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory;

public class InvUnit : BaseEntity
{
}
