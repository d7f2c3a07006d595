/*
 * Maps the container entity to the LogisticsContainers table, with a required branch, a required
 * container number of at most 20 characters, optional text columns with length caps and a unique
 * (BranchId, ContainerNumber) index.
 */
using IxneRex.Core.Entities.Logistics;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IxneRex.Data.Configurations.Base;

namespace IxneRex.Data.Configurations.Logistics;

public class LogisticsContainerConfiguration : BaseConfiguration<LogisticsContainer>
{
    protected override void ConfigureEntity(EntityTypeBuilder<LogisticsContainer> builder)
    {
        builder.ToTable("LogisticsContainers");

        builder.HasKey(x => x.LogisticsContainerId);

        // The key is generated by the store on insert, so a new container is added with the key
        // left at its default value.
        builder.Property(x => x.LogisticsContainerId)
            .ValueGeneratedOnAdd();

        builder.Property(x => x.BranchId)
            .IsRequired();

        builder.Property(x => x.ContainerNumber)
            .HasMaxLength(20)
            .IsRequired();

        builder.Property(x => x.ShippingLine)
            .HasMaxLength(200);

        builder.Property(x => x.SealNo)
            .HasMaxLength(20);

        builder.Property(x => x.CurrentLocation)
            .HasMaxLength(200);

        builder.Property(x => x.Remarks)
            .HasMaxLength(500);

        // Unique container number within a branch (regardless of status).
        builder.HasIndex(x => new { x.BranchId, x.ContainerNumber })
            .IsUnique();
    }
}
