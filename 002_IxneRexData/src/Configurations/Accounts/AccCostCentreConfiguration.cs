/*
 * Maps the cost-centre entity to the AccCostCentres table through EF Core, with a required code
 * and name per branch and a link to a parent cost centre that forms a tree.
 */
using IxneRex.Core.Entities.Accounts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.Accounts
{
    public class AccCostCentreConfiguration : IEntityTypeConfiguration<AccCostCentre>
    {
        public void Configure(EntityTypeBuilder<AccCostCentre> b)
        {
            b.ToTable("AccCostCentres");
            b.HasKey(x => x.AccCostCentreId);
            b.Property(x => x.CostCentreCode).HasMaxLength(20).IsRequired();
            b.Property(x => x.CostCentreName).HasMaxLength(150).IsRequired();
            b.Property(x => x.Remarks).HasMaxLength(500);

            // A code must be unique within a branch, but different branches may reuse it.
            b.HasIndex(x => new { x.BranchId, x.CostCentreCode }).IsUnique();
            // Names are indexed for lookup but not unique, so a branch may repeat a name.
            b.HasIndex(x => new { x.BranchId, x.CostCentreName });

            // Self-referencing tree — same pattern as AccGroup
            b.HasOne(x => x.ParentCostCentre)
             .WithMany()
             .HasForeignKey(x => x.ParentCostCentreId)
             .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
