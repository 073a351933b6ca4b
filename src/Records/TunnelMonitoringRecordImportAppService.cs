/*
 * Turns imported sheet rows into stored readings. Each DTO is saved as its own entity and also
 * split into one TunnelMonitoringRecord per value group, under a type named after the entity
 * class. Each group's point gets a PointId, reused from earlier records of the same project, type
 * and name, or newly made. All rows go into the scoped DbContext and are written by one save at
 * the end; only a newly created type is saved earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.ObjectMapping;
using Zalvotia.Ics.TunnelMonitoring.EntityFrameworkCore;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

public class TunnelMonitoringRecordImportAppService : ITunnelMonitoringRecordImportAppService
{
    private readonly TunnelMonitoringDbContext _dbContext;
    private readonly IObjectMapper _objectMapper;

    public TunnelMonitoringRecordImportAppService(TunnelMonitoringDbContext dbContext, IObjectMapper objectMapper)
    {
        _dbContext = dbContext;
        _objectMapper = objectMapper;
    }

    /// <summary>
    /// Groups 1-5 become the points "{sheet name}-1" to "{sheet name}-5".
    /// </summary>
    public virtual Task CreateAsync(List<CreateUpdateCrownSettlementRecordDto> input) =>
        ImportAsync<CreateUpdateCrownSettlementRecordDto, CrownSettlementRecord>(input, 5, (dto, group) => $"{dto.PointName}-{group}");

    /// <summary>
    /// Groups 1-4, the ones the import reads, become the points "{sheet name}-1" to "{sheet name}-4".
    /// </summary>
    public virtual Task CreateAsync(List<CreateUpdateDisplacementRecordDto> input) =>
        ImportAsync<CreateUpdateDisplacementRecordDto, DisplacementRecord>(input, 4, (dto, group) => $"{dto.PointName}-{group}");

    /// <summary>
    /// Point names come from labels by position, so label 1 names group 1. More than 18 labels are
    /// cut to 18. Fewer labels import fewer groups, e.g. 3 labels read groups 1-3 only, and an
    /// empty list stores the rows without per-point records.
    /// </summary>
    public virtual Task CreateAsync(List<CreateUpdateSubsidenceRecordDto> input, List<string> labels) =>
        ImportAsync<CreateUpdateSubsidenceRecordDto, SubsidenceRecord>(input, Math.Min(labels.Count, 18), (_, group) => labels[group - 1]);

    private async Task ImportAsync<TDto, TEntity>(List<TDto> input, int groupCount, Func<TDto, int, string> pointName)
        where TDto : IMonitoringRecord
        where TEntity : class
    {
        // The type name is the entity class name, e.g. "SubsidenceRecord", and the type is created
        // on first import.
        var typeId = await GetOrCreateTypeIdAsync(typeof(TEntity).Name);
        // The cache is keyed by project and point name. Rows of one import that share a point get
        // the same id, even though earlier rows are not saved yet and the database lookup cannot
        // see them.
        var pointIds = new Dictionary<(Guid, string), Guid>();
        foreach (var dto in input)
        {
            // The whole row is also stored as its own entity, through the AutoMapper DTO-to-entity
            // map.
            _dbContext.Add(_objectMapper.Map<TDto, TEntity>(dto));
            for (var group = 1; group <= groupCount; group++)
            {
                var name = pointName(dto, group);
                if (!pointIds.TryGetValue((dto.ProjectId, name), out var pointId))
                {
                    // Reuses the PointId of an existing record of the same project, type and name;
                    // with none, a new Guid is made.
                    pointId = await _dbContext.TunnelMonitoringRecords
                        .Where(r => r.ProjectId == dto.ProjectId && r.TypeId == typeId && r.PointName == name)
                        .Select(r => (Guid?)r.PointId).FirstOrDefaultAsync() ?? Guid.NewGuid();
                    pointIds[(dto.ProjectId, name)] = pointId;
                }
                _dbContext.TunnelMonitoringRecords.Add(new TunnelMonitoringRecord
                {
                    ProjectId = dto.ProjectId,
                    TypeId = typeId,
                    PointId = pointId,
                    PointName = name,
                    RecordTime = dto.RecordTime,
                    Value = GroupValue(dto, "Value", group),
                    DayValue = GroupValue(dto, "DayValue", group),
                    SumValue = GroupValue(dto, "SumValue", group)
                });
            }
        }
        // A single save writes all rows of this call, so a failure stores none of them, though a
        // type created above stays.
        await _dbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Reads, e.g., "DayValue2" by reflection from the DTO's runtime type. A missing property or a
    /// non-float value fails with an exception, so the DTO needs every group up to groupCount.
    /// </summary>
    private static float GroupValue(object dto, string name, int group) =>
        (float)dto.GetType().GetProperty(name + group).GetValue(dto);

    private async Task<Guid> GetOrCreateTypeIdAsync(string typeName)
    {
        var typeInfo = await _dbContext.TunnelMonitoringRecordTypeInfos.FirstOrDefaultAsync(t => t.Name == typeName);
        if (typeInfo == null)
        {
            typeInfo = new TunnelMonitoringRecordTypeInfo { Name = typeName };
            _dbContext.TunnelMonitoringRecordTypeInfos.Add(typeInfo);
            // The new type is saved at once, apart from the records, and so stays even if the
            // import later fails.
            await _dbContext.SaveChangesAsync();
        }
        return typeInfo.Id;
    }
}
