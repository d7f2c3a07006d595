namespace IxneRex.Core.DTOs.Administration;

/// <summary>
/// One row of the business module list.
/// </summary>
public class AdmBusinessModuleDto
{
}
