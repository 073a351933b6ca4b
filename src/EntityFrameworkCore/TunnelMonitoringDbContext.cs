using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Records;

namespace Zalvotia.Ics.TunnelMonitoring.EntityFrameworkCore;

/// <summary>
/// The module's tables in one SQLite file; the schema is made at start with EnsureCreated.
/// </summary>
public class TunnelMonitoringDbContext : DbContext
{
    public DbSet<Project> Projects { get; set; }
    public DbSet<TunnelMonitoringRecordTypeInfo> TunnelMonitoringRecordTypeInfos { get; set; }
    public DbSet<CrownSettlementRecord> CrownSettlementRecords { get; set; }
    public DbSet<DisplacementRecord> DisplacementRecords { get; set; }
    public DbSet<SubsidenceRecord> SubsidenceRecords { get; set; }
    public DbSet<TunnelMonitoringRecord> TunnelMonitoringRecords { get; set; }

    public TunnelMonitoringDbContext(DbContextOptions<TunnelMonitoringDbContext> options)
        : base(options)
    {
    }
}
