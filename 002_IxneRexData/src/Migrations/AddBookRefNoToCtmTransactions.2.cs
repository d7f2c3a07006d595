using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddBookRefNoToCtmTransactions : Migration
    {
    }
}
