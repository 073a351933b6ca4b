/*
 * Form model for a project's name and description, used by both the create and edit modals.
 */
using System.ComponentModel.DataAnnotations;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.Project.ViewModels;

public class CreateEditProjectViewModel
{
    [Display(Name = "ProjectName")]
    public string Name { get; set; }
		
	[Display(Name = "ProjectDescription")]
	public string Description { get; set; }
		

}
