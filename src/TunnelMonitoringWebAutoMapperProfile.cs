/*
 * Each entity gets four maps: entity to read DTO for results, create or update DTO to entity for
 * writes, view model to DTO for form posts, and read DTO back to view model for edit forms.
 * Members match by name, so renaming a property on one side silently drops that copy. Program
 * registers this profile with AddAutoMapper.
 */
using AutoMapper;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Records;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.Project.ViewModels;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.TunnelMonitoringRecordTypeInfo.ViewModels;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.CrownSettlementRecord.ViewModels;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.DisplacementRecord.ViewModels;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.SubsidenceRecord.ViewModels;

namespace Zalvotia.Ics.TunnelMonitoring.Web;

/// <summary>
/// The maps between entities and DTOs that the services use, and between DTOs and view models that the pages use.
/// </summary>
public class TunnelMonitoringWebAutoMapperProfile : Profile
{
    public TunnelMonitoringWebAutoMapperProfile()
    {
        CreateMap<Project, ProjectDto>();
        CreateMap<CreateUpdateProjectDto, Project>();
        // The pages post view models; this pair of maps carries form values into service input and
        // existing DTOs back into edit forms.
        CreateMap<CreateEditProjectViewModel, CreateUpdateProjectDto>();
        CreateMap<ProjectDto, CreateEditProjectViewModel>();

        CreateMap<Infos.TunnelMonitoringRecordTypeInfo, TunnelMonitoringRecordTypeInfoDto>();
        CreateMap<CreateUpdateTunnelMonitoringRecordTypeInfoDto, Infos.TunnelMonitoringRecordTypeInfo>();
        CreateMap<CreateEditTunnelMonitoringRecordTypeInfoViewModel, CreateUpdateTunnelMonitoringRecordTypeInfoDto>();
        CreateMap<TunnelMonitoringRecordTypeInfoDto, CreateEditTunnelMonitoringRecordTypeInfoViewModel>();

        CreateMap<Records.CrownSettlementRecord, CrownSettlementRecordDto>();
        // The import also uses this map to store each crown settlement sheet row before splitting
        // it into groups.
        CreateMap<CreateUpdateCrownSettlementRecordDto, Records.CrownSettlementRecord>();
        CreateMap<CreateEditCrownSettlementRecordViewModel, CreateUpdateCrownSettlementRecordDto>();
        CreateMap<CrownSettlementRecordDto, CreateEditCrownSettlementRecordViewModel>();

        CreateMap<Records.DisplacementRecord, DisplacementRecordDto>();
        // The import uses this map to store each displacement row as a whole.
        CreateMap<CreateUpdateDisplacementRecordDto, Records.DisplacementRecord>();
        CreateMap<CreateEditDisplacementRecordViewModel, CreateUpdateDisplacementRecordDto>();
        CreateMap<DisplacementRecordDto, CreateEditDisplacementRecordViewModel>();

        CreateMap<Records.SubsidenceRecord, SubsidenceRecordDto>();
        // The import uses this map to store each subsidence row as a whole, all eighteen groups
        // included.
        CreateMap<CreateUpdateSubsidenceRecordDto, Records.SubsidenceRecord>();
        CreateMap<CreateEditSubsidenceRecordViewModel, CreateUpdateSubsidenceRecordDto>();
        CreateMap<SubsidenceRecordDto, CreateEditSubsidenceRecordViewModel>();

        // TypeName is ignored because the record carries only TypeId;
        // TunnelMonitoringRecordAppService fills it from the type table after mapping.
        CreateMap<Records.TunnelMonitoringRecord, TunnelMonitoringRecordDto>()
            .ForMember(dto => dto.TypeName, options => options.Ignore());
    }
}
