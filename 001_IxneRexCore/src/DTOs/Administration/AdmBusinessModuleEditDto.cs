namespace IxneRex.Core.DTOs.Administration;

/// <summary>
/// Edit form of a business module.
/// </summary>
public class AdmBusinessModuleEditDto
{
}
