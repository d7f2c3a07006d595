/*
 * Maps import log rows to the ImportLogs table. It requires table key, table name, file name and
 * status, and caps error text at 2000 characters.
 */
using IxneRex.Core.Entities.HouseKeeping;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.HouseKeeping
{
    public class ImportLogConfiguration : IEntityTypeConfiguration<ImportLog>
    {
        public void Configure(EntityTypeBuilder<ImportLog> b)
        {
            b.ToTable("ImportLogs");
            b.HasKey(x => x.ImportLogId);

            b.Property(x => x.TableKey).HasMaxLength(50).IsRequired();
            b.Property(x => x.TableName).HasMaxLength(150).IsRequired();
            b.Property(x => x.FileName).HasMaxLength(300).IsRequired();
            b.Property(x => x.Status).HasMaxLength(30).IsRequired();
            b.Property(x => x.ErrorMessage).HasMaxLength(2000);

            // The index is ordered by branch and then StartedOn, which serves listing a branch's
            // imports in time order.
            b.HasIndex(x => new { x.BranchId, x.StartedOn });
        }
    }
}
