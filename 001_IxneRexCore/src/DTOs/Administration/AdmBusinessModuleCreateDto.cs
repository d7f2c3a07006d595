namespace IxneRex.Core.DTOs.Administration;

/// <summary>
/// Form of a new business module.
/// </summary>
public class AdmBusinessModuleCreateDto
{
}
