namespace IxneRex.Core.DTOs.Administration;

/// <summary>
/// Search and paging input of the business module list.
/// </summary>
public class AdmBusinessModuleSearchDto
{
}
