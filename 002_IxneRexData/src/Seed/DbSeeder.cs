/*
 * Applies pending EF Core migrations, then runs each injected ISeeder in the order the enumerable
 * yields them, all against one shared ErpDbContext, saving after each one. Seeders that only add
 * entities, such as FinancialYearSeeder, rely on that save. A failure prints the seeder name and
 * the exception and rethrows, so later seeders do not run.
 */
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class DbSeeder : IDbSeeder
{
    private readonly ErpDbContext _context;
    private readonly IEnumerable<ISeeder> _seeders;

    public DbSeeder(ErpDbContext context, IEnumerable<ISeeder> seeders)
    {
        _context = context;
        _seeders = seeders;
    }

    public async Task SeedAsync()
    {
        // Migrations run before any seeder, so the tables the seeders query already exist.
        await _context.Database.MigrateAsync();

        foreach (var seeder in _seeders)
        {
            try
            {
                Console.WriteLine("Starting : " + seeder.GetType().Name);

                await seeder.SeedAsync(_context);

                Console.WriteLine("Saving   : " + seeder.GetType().Name);

                await _context.SaveChangesAsync();

                Console.WriteLine("Completed: " + seeder.GetType().Name);
            }
            catch (Exception ex)
            {
                Console.WriteLine("FAILED : " + seeder.GetType().Name);
                Console.WriteLine(ex.ToString());
                throw;
            }
        }

    }
}
