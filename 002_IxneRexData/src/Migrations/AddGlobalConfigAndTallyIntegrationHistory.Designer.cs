#nullable disable

using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ErpDbContext))]
    [Migration("20260828081223_AddGlobalConfigAndTallyIntegrationHistory")]
    public partial class AddGlobalConfigAndTallyIntegrationHistory : Migration
    {
    }
}
