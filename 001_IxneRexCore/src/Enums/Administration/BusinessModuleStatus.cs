/*
 * Module availability states. Disabled is zero, so an unset status reads as disabled.
 */
namespace IxneRex.Core.Enums.Administration
{
    public enum BusinessModuleStatus
    {
        Disabled = 0,

        Planned = 1,

        Development = 2,

        Active = 3,

        Maintenance = 4,

        Trial = 5
    }
}
