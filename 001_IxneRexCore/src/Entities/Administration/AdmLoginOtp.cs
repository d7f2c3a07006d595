using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// Login one-time passwords; no code reads them yet, so only the key is mapped.
/// </summary>
public class AdmLoginOtp : BaseEntity
{
    [Key]
    public long LoginOtpId { get; set; }
}
