using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    [DbContext(typeof(ErpDbContext))]
    [Migration("20260825160639_AddCompanyCurrency")]
    public partial class AddCompanyCurrency : Migration
    {
    }
}
