/*
 * Page model for the record-type list; the GET handler loads nothing and returns at once.
 */
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.TunnelMonitoringRecordTypeInfo;

public class IndexModel : TunnelMonitoringPageModel
{
    public TunnelMonitoringRecordTypeInfoFilterInput TunnelMonitoringRecordTypeInfoFilter { get; set; }

    public virtual async Task OnGetAsync()
    {
        await Task.CompletedTask;
    }
}

/// <summary>
/// Filter form with one name field, drawn as a small control and labelled by a display-name key.
/// </summary>
public class TunnelMonitoringRecordTypeInfoFilterInput
{
    [FormControlSize(AbpFormControlSize.Small)]
    [Display(Name = "TunnelMonitoringRecordTypeInfoName")]
    public string Name { get; set; }
}
