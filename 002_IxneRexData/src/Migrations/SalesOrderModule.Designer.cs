using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    [DbContext(typeof(ErpDbContext))]
    [Migration("20260829065136_SalesOrderModule")]
    public partial class SalesOrderModule : Migration
    {
    }
}
