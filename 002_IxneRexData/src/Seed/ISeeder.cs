/*
 * Declares an asynchronous seeding contract that receives the ErpDbContext to seed into.
 */
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public interface ISeeder
{
    Task SeedAsync(ErpDbContext context);
}
