/*
 * Form model for a record type: the name is required, the description is shown as a three-row text
 * area, and both labels come from display-name keys.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.TunnelMonitoringRecordTypeInfo.ViewModels;

public class CreateEditTunnelMonitoringRecordTypeInfoViewModel
{
    [Required]
    [Display(Name = "TunnelMonitoringRecordTypeInfoName")]
    public string Name { get; set; }

    [TextArea(Rows = 3)]
    [Display(Name = "TunnelMonitoringRecordTypeInfoDescription")]
    public string Description { get; set; }
}
