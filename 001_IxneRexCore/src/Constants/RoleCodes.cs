namespace IxneRex.Core.Constants;

/// <summary>
/// Database / JWT role codes — UI labels may use other names; these stay stable.
/// </summary>
public static class RoleCodes
{
    /// <summary>
    /// Stored and compared as exact strings; renaming one breaks existing role rows and issued
    /// tokens.
    /// </summary>
    public const string Admin = "ADMIN";
    public const string Developer = "DEVELOPER";
    public const string User = "USER";

    /// <summary>Transport duty Employee.</summary>
    public const string Driver = "DRIVER";

    /// <summary>Admin + Developer — management roles.</summary>
    public static readonly string[] Management = [Admin, Developer];
}
