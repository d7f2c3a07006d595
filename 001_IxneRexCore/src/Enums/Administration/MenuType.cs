/*
 * Menu entry categories. Module is zero and therefore the default.
 */
namespace IxneRex.Core.Enums.Administration
{
    public enum MenuType
    {
        Module = 0,

        Master = 1,

        Transaction = 2,

        Report = 3,

        Configuration = 4,

        Utility = 5
    }
}
