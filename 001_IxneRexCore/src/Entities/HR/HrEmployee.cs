using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.HR;

public class HrEmployee : BaseEntity
{
}
