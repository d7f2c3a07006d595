using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ErpDbContext))]
    [Migration("20260830091500_AddDriverGpsTracking")]
    public partial class AddDriverGpsTracking : Migration
    {
    }
}
