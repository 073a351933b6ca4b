/*
 * Defines the displacement-record widget, which renders its Razor view at a fixed path with an
 * empty model. The Widget attribute adds the zTree script and style contributors, the Echarts
 * helper script, and this widget's own JS and CSS files to the bundles of any page that uses it.
 */
using Zalvotia.Abp.AspNetCore.Mvc.UI.Packages.zTree;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.UI.Widgets;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Components.TunnelMonitoring.DisplacementRecordDataWidget
{
    [Widget(
        ScriptTypes = new[] {
            typeof(zTreeScriptContributor),
            typeof(Zalvotia.Abp.AspNetCore.Mvc.UI.Packages.Echarts.EchartsHelperScriptContributor)
        },
        ScriptFiles = new string[]
        {
            "/Components/TunnelMonitoring/DisplacementRecordDataWidget/Default.cshtml.js"
        },
        StyleTypes = new[] {
            typeof(zTreeStyleContributor)
        },
        StyleFiles = new string[]
        {
            "/Components/TunnelMonitoring/DisplacementRecordDataWidget/Default.cshtml.css"
        })]
    public class DisplacementRecordDataWidgetViewComponent : AbpViewComponent
    {
        // The view is addressed by its full path, so moving Default.cshtml means changing this
        // string.
        public async Task<IViewComponentResult> InvokeAsync(Guid? pointId)
        {
            var model = new DisplacementRecordDataWidgetViewModel();
            return View("~/Components/TunnelMonitoring/DisplacementRecordDataWidget/Default.cshtml", model);
        }
    }
}
