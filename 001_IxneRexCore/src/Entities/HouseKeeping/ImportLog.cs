using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.HouseKeeping;

public class ImportLog : BaseEntity
{
}
