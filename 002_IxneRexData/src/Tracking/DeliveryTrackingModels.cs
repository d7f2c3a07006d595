/*
 * Defines the two tables behind live driver GPS tracking, sessions and the location points sent
 * during them, each with its Entity Framework Core mapping. Sessions use a string key of up to 64
 * characters. Points use a composite key of branch, user and event id, so a repeated EventId for
 * the same user in the same branch collides on insert. Points link to a session only by SessionId,
 * which is indexed but not mapped as a foreign key here.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IxneRex.Data.Tracking;

/// <summary>Mobile live tracking GPS session.</summary>
public class DriverTrackingSession
{
    public string Id { get; set; } = "";
    public long UserId { get; set; }
    public long BranchId { get; set; }
    public DateTimeOffset StartedAt { get; set; }
    public DateTimeOffset ExpiresAt { get; set; }
}

/// <summary>
/// One GPS point. Primary key includes BranchId + UserId so events are not shared across users in the same branch.
/// </summary>
public class DriverLocationEvent
{
    public string SessionId { get; set; } = "";
    public long UserId { get; set; }
    public long BranchId { get; set; }
    public Guid EventId { get; set; }
    public string Status { get; set; } = "";
    /// <summary>
    /// New events default to periodic when Resource is not set.
    /// </summary>
    public string Resource { get; set; } = "periodic";
    public DateTimeOffset CapturedAt { get; set; }
    public DateTimeOffset ReceivedAt { get; set; }
    /// <summary>
    /// Coordinates are nullable, so an event can be stored without a position.
    /// </summary>
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }
    public double? Accuracy { get; set; }
    public double? Speed { get; set; }
    public double? Heading { get; set; }
    public string? Reference { get; set; }
    public string? RequestHash { get; set; }
    public string? ResponseJson { get; set; }
    public int? ResponseStatus { get; set; }
}

public class DriverTrackingSessionConfig : IEntityTypeConfiguration<DriverTrackingSession>
{
    public void Configure(EntityTypeBuilder<DriverTrackingSession> b)
    {
        b.ToTable("DriverTrackingSessions");
        b.HasKey(x => x.Id);
        b.Property(x => x.Id).HasMaxLength(64);
        // This index fits queries that filter by branch and user and order by StartedAt.
        b.HasIndex(x => new { x.BranchId, x.UserId, x.StartedAt });
    }
}

public class DriverLocationEventConfig : IEntityTypeConfiguration<DriverLocationEvent>
{
    public void Configure(EntityTypeBuilder<DriverLocationEvent> b)
    {
        b.ToTable("DriverLocationEvents");
        b.HasKey(x => new { x.BranchId, x.UserId, x.EventId });

        b.Property(x => x.SessionId).HasMaxLength(64);
        b.Property(x => x.Status).HasMaxLength(40);
        b.Property(x => x.Resource).HasMaxLength(200);
        b.Property(x => x.Reference).HasMaxLength(200);
        b.Property(x => x.RequestHash).HasMaxLength(64);

        b.HasIndex(x => new { x.BranchId, x.UserId, x.CapturedAt });
        // Lets a session's points be read in capture order without knowing the branch or user.
        b.HasIndex(x => new { x.SessionId, x.CapturedAt });
    }
}
