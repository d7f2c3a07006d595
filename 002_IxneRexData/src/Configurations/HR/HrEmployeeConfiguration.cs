/*
 * Maps the employee entity by overriding ConfigureEntity from the shared base configuration. It
 * sets a generated key, requires the branch, code and full name, caps personal, contact and bank
 * fields, and adds restrict links to department, designation and user.
 */
using IxneRex.Core.Entities.HR;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Configurations.HR;

public class HrEmployeeConfiguration : Base.BaseConfiguration<HrEmployee>
{
    protected override void ConfigureEntity(EntityTypeBuilder<HrEmployee> builder)
    {
        builder.ToTable("HrEmployees");
        builder.HasKey(x => x.HrEmployeeId);
        // The database assigns the id on insert, so a new employee is saved with its key left at
        // the default value.
        builder.Property(x => x.HrEmployeeId).ValueGeneratedOnAdd();

        builder.Property(x => x.BranchId).IsRequired();

        // With BranchId, this code forms the unique index below, so code E001 may appear in two
        // branches but not twice in one.
        builder.Property(x => x.EmployeeCode)
            .HasMaxLength(20).IsRequired();
        builder.Property(x => x.FullName)
            .HasMaxLength(200).IsRequired();
        builder.Property(x => x.FirstName).HasMaxLength(100);
        builder.Property(x => x.LastName).HasMaxLength(100);
        builder.Property(x => x.FatherName).HasMaxLength(200);
        builder.Property(x => x.MobileNo).HasMaxLength(20);
        builder.Property(x => x.Email).HasMaxLength(150);
        builder.Property(x => x.Address).HasMaxLength(500);
        builder.Property(x => x.City).HasMaxLength(100);
        builder.Property(x => x.State).HasMaxLength(100);
        builder.Property(x => x.PanNo).HasMaxLength(20);
        builder.Property(x => x.AadharNo).HasMaxLength(20);
        builder.Property(x => x.BloodGroup).HasMaxLength(10);
        builder.Property(x => x.BankAccountNo).HasMaxLength(30);
        builder.Property(x => x.BankName).HasMaxLength(200);
        builder.Property(x => x.IfscCode).HasMaxLength(20);
        builder.Property(x => x.Remarks).HasMaxLength(500);
        // Both flags get a database default of true for inserts that leave the column out.
        builder.Property(x => x.IsActive).HasDefaultValue(true);
        builder.Property(x => x.IsPayrollActive).HasDefaultValue(true);

        // Unique employee code per branch
        builder.HasIndex(x => new { x.BranchId, x.EmployeeCode }).IsUnique();

        // All three links are Restrict, so a department, designation or user still assigned to an
        // employee can't be deleted.
        builder.HasOne(x => x.Department).WithMany()
            .HasForeignKey(x => x.DepartmentId)
            .OnDelete(DeleteBehavior.Restrict);
        builder.HasOne(x => x.Designation).WithMany()
            .HasForeignKey(x => x.DesignationId)
            .OnDelete(DeleteBehavior.Restrict);
        builder.HasOne(x => x.User).WithMany()
            .HasForeignKey(x => x.UserId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
