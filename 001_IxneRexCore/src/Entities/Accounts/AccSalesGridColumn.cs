using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

public class AccSalesGridColumn : BaseEntity
{
}
