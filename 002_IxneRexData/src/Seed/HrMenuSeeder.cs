/*
 * Adds or updates an HR Masters group under MOD_HR with three leaf entries beneath it
 * (departments, designations, employees) through MenuSeedHelper. The group uses "#" as its route,
 * and the leaves sort at 10, 20 and 30.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class HrMenuSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        await MenuSeedHelper.AddOrUpdateAsync(context,"HR_MASTERS","HR Masters","MOD_HR","#","fa-solid fa-database",10);

        await MenuSeedHelper.AddOrUpdateAsync(context,"HR_DEPARTMENT","Departments","HR_MASTERS","/HR/Department/Index","fa-solid fa-building",10);

        await MenuSeedHelper.AddOrUpdateAsync(context,"HR_DESIGNATION","Designations","HR_MASTERS","/HR/Designation/Index","fa-solid fa-id-badge",20);

        await MenuSeedHelper.AddOrUpdateAsync(context,"HR_EMPLOYEE","Employees","HR_MASTERS","/HR/Employee/Index","fa-solid fa-users",30);
    }
}
