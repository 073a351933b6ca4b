/*
 * Prepares the monitoring record list page with two dropdowns. OnGetAsync resolves the project
 * service and the record type service through LazyServiceProvider when it first uses them, and
 * loads all items of each. Items are mapped to options with the name as text and the Id as value.
 * Only the type list gets a leading blank option. The nested filter input ties ProjectId and
 * TypeId to those lists by property name, and adds a point and a start/end date range, all of them
 * nullable.
 */
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NPOI.HPSF;
using NPOI.HSSF.Record.Aggregates;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.TunnelMonitoringRecord
{
    public class IndexModel : TunnelMonitoringPageModel
    {
        /// <summary>
        /// Unlike TypeInfoList, this list gets no blank entry, so the dropdown offers no empty
        /// choice for ProjectId.
        /// </summary>
        public List<SelectListItem> ProjectList { get; set; } = default!;
        public List<SelectListItem> TypeInfoList { get; set; } = default!;

        public TunnelMonitoringRecordFilterInput TunnelMonitoringRecordFilter { get; set; } = default!;


        /// <summary>
        /// 工点服务
        /// </summary>
        private IProjectAppService ProjectService => LazyServiceProvider.GetRequiredService<IProjectAppService>();

        /// <summary>
        /// 测点类型服务
        /// </summary>
        private ITunnelMonitoringRecordTypeInfoAppService TypeInfoService => LazyServiceProvider.GetRequiredService<ITunnelMonitoringRecordTypeInfoAppService>();

        /// <summary>
        /// The two lookups are awaited one after the other. Each property access resolves its
        /// service from LazyServiceProvider when needed, not through constructor injection.
        /// </summary>
        public virtual async Task OnGetAsync()
        {
            var pselect = await ProjectService.GetAllListAsync();
            ProjectList = pselect.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString())).ToList();

            var tselect = await TypeInfoService.GetAllListAsync();
            TypeInfoList = tselect.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString())).ToList();
            // The blank option at index 0 lets TypeId stay null, so the type filter can be left
            // unset.
            TypeInfoList.Insert(0, new SelectListItem("", ""));
        }

        #region 接收来自View的参数

        public class TunnelMonitoringRecordFilterInput
        {
            [SelectItems(nameof(ProjectList))]
            [Display(Name = "TunnelMonitoringRecordProjectId")]
            public Guid? ProjectId { get; set; }

            [SelectItems(nameof(TypeInfoList))]
            [Display(Name = "TunnelMonitoringRecordRecordTypeId")]
            public Guid? TypeId { get; set; }

            /// <summary>
            /// PointId has no SelectItems attribute, so this page supplies no option list for it.
            /// </summary>
            [Display(Name = "TunnelMonitoringRecordPointId")]
            public Guid? PointId { get; set; }

            /// <summary>
            /// StartDate and EndDate share one display name, so both fields show the same label.
            /// </summary>
            [Display(Name = "TunnelMonitoringRecordRecordTime")]
            public DateTime? StartDate { get; set; }

            [Display(Name = "TunnelMonitoringRecordRecordTime")]
            public DateTime? EndDate { get; set; }
        }

        #endregion
    }
}
