/*
 * Declares an asynchronous seeding contract that takes no arguments and returns a Task.
 */
namespace IxneRex.Data.Seed;

public interface IDbSeeder
{
    Task SeedAsync();
}
