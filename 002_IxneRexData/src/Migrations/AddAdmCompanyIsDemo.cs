/*
 * Adds a required IsDemo bit column to the AdmCompanies table through an Entity Framework Core
 * schema migration.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using IxneRex.Data.Context;

#nullable disable

namespace IxneRex.Data.Migrations
{
    
    [DbContext(typeof(ErpDbContext))]
    [Migration("20260831062350_AddAdmCompanyIsDemo")]
    public partial class AddAdmCompanyIsDemo : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The false default fills existing rows, which lets a non-nullable column be added to
            // a populated table.
            migrationBuilder.AddColumn<bool>("IsDemo","AdmCompanies",type:"bit",nullable:false,defaultValue:false);
        }
    }
}
