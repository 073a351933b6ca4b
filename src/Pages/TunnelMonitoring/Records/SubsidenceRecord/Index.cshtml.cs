/*
 * Prepares the subsidence record list page. OnGetAsync loads every project and turns each into a
 * dropdown option, with the name as text and the Id as value. A blank option is then put first.
 * The nested filter input ties its nullable ProjectId to that list by property name, so picking
 * the blank option leaves ProjectId empty.
 */
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.SubsidenceRecord
{
    public class IndexModel : TunnelMonitoringPageModel
    {
        private readonly IProjectAppService _projectService;


        public List<SelectListItem> ProjectList { get; set; } = default!;

        /// <summary>
        /// This property has no BindProperty attribute, so posted values do not fill it. It only
        /// supplies the field definitions the view reads.
        /// </summary>
        public SubsidenceRecordFilterInput SubsidenceRecordFilter { get; set; }

        public IndexModel(IProjectAppService projectService)
        {
            _projectService = projectService;
        }
        public virtual async Task OnGetAsync()
        {
            var pselect = await _projectService.GetAllListAsync();
            ProjectList = pselect.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString())).ToList();
            // The blank option at index 0 gives the dropdown an empty choice, which the nullable
            // ProjectId can hold.
            ProjectList.Insert(0, new SelectListItem("", ""));
        }

        #region 接收来自View的参数

        public class SubsidenceRecordFilterInput
        {
            [SelectItems(nameof(ProjectList))]
            [Display(Name = "SubsidenceRecordProjectId")]
            public Guid? ProjectId { get; set; }
        }

        #endregion
    }
}
