/*
 * Defines the subsidence-record widget, which renders its Razor view at a fixed path with an empty
 * model. The Widget attribute brings in the zTree scripts and styles, the Echarts helper script,
 * and the widget's own JS and CSS files for any page that places it.
 */
using Zalvotia.Abp.AspNetCore.Mvc.UI.Packages.zTree;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.UI.Widgets;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Components.TunnelMonitoring.SubsidenceRecordWidget
{
    [Widget(
        ScriptTypes = new[] {
            typeof(zTreeScriptContributor),
            typeof(Zalvotia.Abp.AspNetCore.Mvc.UI.Packages.Echarts.EchartsHelperScriptContributor)
        },
        ScriptFiles = new string[]
        {
            "/Components/TunnelMonitoring/SubsidenceRecordWidget/Default.cshtml.js"
        },
        StyleTypes = new[] {
            typeof(zTreeStyleContributor)
        },
        StyleFiles = new string[]
        {
            "/Components/TunnelMonitoring/SubsidenceRecordWidget/Default.cshtml.css"
        })]
    public class SubsidenceRecordWidgetViewComponent : AbpViewComponent
    {
        // The view is addressed by its full path, so moving Default.cshtml means changing this
        // string.
        public async Task<IViewComponentResult> InvokeAsync(Guid? pointId)
        {
            var model = new SubsidenceRecordWidgetViewModel();
            return View("~/Components/TunnelMonitoring/SubsidenceRecordWidget/Default.cshtml", model);
        }
    }
}
