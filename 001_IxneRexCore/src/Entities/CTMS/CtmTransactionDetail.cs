using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.CTMS;

public class CtmTransactionDetail : BaseEntity
{
}
