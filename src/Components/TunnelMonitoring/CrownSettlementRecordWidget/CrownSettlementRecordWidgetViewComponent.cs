/*
 * Defines a dashboard widget that renders a fixed Razor view with an empty model and loads no data
 * in C#. Its Widget attribute registers the zTree scripts and styles, an Echarts helper script,
 * and the widget's own JS and CSS files, so any page hosting the widget gets those assets bundled.
 */
using Zalvotia.Abp.AspNetCore.Mvc.UI.Packages.zTree;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.UI.Widgets;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Components.TunnelMonitoring.CrownSettlementRecordWidget
{
    [Widget(
        ScriptTypes = new[] {
            typeof(zTreeScriptContributor),
            typeof(Zalvotia.Abp.AspNetCore.Mvc.UI.Packages.Echarts.EchartsHelperScriptContributor)
        },
        ScriptFiles = new string[]
        {
            "/Components/TunnelMonitoring/CrownSettlementRecordWidget/Default.cshtml.js"
        },
        StyleTypes = new[] {
            typeof(zTreeStyleContributor)
        },
        StyleFiles = new string[]
        {
            "/Components/TunnelMonitoring/CrownSettlementRecordWidget/Default.cshtml.css"
        })]
    public class CrownSettlementRecordWidgetViewComponent : AbpViewComponent
    {
        // Returns the view by its full path rather than a bare name, so ABP's default
        // view-location search is not involved in finding it.
        public async Task<IViewComponentResult> InvokeAsync(Guid? pointId)
        {
            var model = new CrownSettlementRecordWidgetViewModel();
            return View("~/Components/TunnelMonitoring/CrownSettlementRecordWidget/Default.cshtml", model);
        }
    }
}
