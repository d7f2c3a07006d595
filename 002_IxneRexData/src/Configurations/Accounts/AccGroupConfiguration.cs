using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IxneRex.Core.Entities.Accounts;

namespace IxneRex.Data.Configurations.Accounts;

/// <summary>
/// Fluent API configuration for AccGroup — Tally-style Chart of Accounts.
///
/// Self-referencing tree:
///   AccGroup has a ParentGroupId FK pointing back at AccGroup.AccGroupId.
///   The relationship uses DeleteBehavior.Restrict, so a group that has
///   children cannot be deleted.
/// </summary>
public class AccGroupConfiguration : IEntityTypeConfiguration<AccGroup>
{
    public void Configure(EntityTypeBuilder<AccGroup> builder)
    {
        builder.ToTable("AccGroups");
        builder.HasKey(x => x.AccGroupId);

        // ── Scalar properties ───────────────────────────────────────────

        builder.Property(x => x.GroupCode)
               .IsRequired()
               .HasMaxLength(30);

        builder.Property(x => x.GroupName)
               .IsRequired()
               .HasMaxLength(150);

        // FullPath is capped at 500 characters, which limits how deep or how wordy the stored path
        // of a nested group can get.
        builder.Property(x => x.FullPath)
               .HasMaxLength(500);

        builder.Property(x => x.Remarks)
               .HasMaxLength(250);

        // These database defaults apply only when a row is inserted without the column, so a new
        // group is editable, deletable, active and able to hold child groups and ledgers unless
        // set otherwise.
        builder.Property(x => x.IsSystem)
               .HasDefaultValue(false);

        builder.Property(x => x.AllowEdit)
               .HasDefaultValue(true);

        builder.Property(x => x.AllowDelete)
               .HasDefaultValue(true);

        builder.Property(x => x.AllowChildGroup)
               .HasDefaultValue(true);

        builder.Property(x => x.AllowLedger)
               .HasDefaultValue(true);

        builder.Property(x => x.IsActive)
               .HasDefaultValue(true);
        // ── Indexes ─────────────────────────────────────────────────────

        builder.HasIndex(x => new { x.BranchId, x.GroupCode })
               .IsUnique();

        // Group names may repeat within a branch because this index is not unique; only GroupCode
        // is enforced.
        builder.HasIndex(x => new { x.BranchId, x.GroupName });

        // ── "Parent" relationship (self-referencing tree) ────────────────
        builder.HasOne(x => x.ParentGroup)
               .WithMany(x => x.ChildGroups)
               .HasForeignKey(x => x.ParentGroupId)
               .OnDelete(DeleteBehavior.Restrict);

      }
}
