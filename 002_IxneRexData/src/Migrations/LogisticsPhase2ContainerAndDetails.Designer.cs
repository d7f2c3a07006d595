using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ErpDbContext))]
    [Migration("20260827013938_LogisticsPhase2ContainerAndDetails")]
    public partial class LogisticsPhase2ContainerAndDetails : Migration
    {
    }
}
