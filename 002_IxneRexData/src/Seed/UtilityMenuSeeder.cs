/*
 * Adds or updates the House Keeping menu group and its three child pages, and deletes the
 * "HK_TABLELIST" entry so it is dropped from existing databases too.
 */
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public static class UtilityMenuSeeder
{
    public static async Task SeedAsync(ErpDbContext context)
    {
        // The null parent makes this a top-level entry at sort position 80. Its children name
        // "HOUSEKEEPING" as their parent and are ordered 20, 30 and 40 among themselves.
        await MenuSeedHelper.AddOrUpdateAsync(context, "HOUSEKEEPING", "House Keeping", null, "#", "fa-solid fa-screwdriver-wrench", 80, isSystem: true);
        await MenuSeedHelper.RemoveAsync(context, "HK_TABLELIST");
        await MenuSeedHelper.AddOrUpdateAsync(context, "HK_TEMPLATES", "Export Templates", "HOUSEKEEPING", "/Utilities/HouseKeeping/Export", "fa-solid fa-file-export", 20, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "HK_IMPORT", "Import", "HOUSEKEEPING", "/Utilities/HouseKeeping/Import", "fa-solid fa-file-import", 30, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "HK_IMPORTLOG", "Import Log", "HOUSEKEEPING", "/Utilities/HouseKeeping/Log", "fa-solid fa-clock-rotate-left", 40, isSystem: true);
    }
}
