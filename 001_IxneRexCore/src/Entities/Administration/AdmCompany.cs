using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

public class AdmCompany : BaseEntity
{
}
