/*
 * Renders the record-group widget's Razor view with an empty model and registers only its own JS
 * and CSS, without the zTree or Echarts contributors the record widgets use.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.UI.Widgets;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Components.TunnelMonitoring.TunnelMonitoringRecordGroupWidget
{
    /// <summary>
    /// AutoInitialize has ABP's widget manager run the widget's client-side initialization when the
    /// page loads, so no page script has to start it.
    /// </summary>
    [Widget(
        ScriptFiles = new string[]
        {
            "/Components/TunnelMonitoring/TunnelMonitoringRecordGroupWidget/Default.cshtml.js"
        },
        StyleFiles = new string[]
        {
            "/Components/TunnelMonitoring/TunnelMonitoringRecordGroupWidget/Default.cshtml.css"
        },
        AutoInitialize = true)]
    public class TunnelMonitoringRecordGroupWidgetViewComponent : AbpViewComponent
    {
        public async Task<IViewComponentResult> InvokeAsync(Guid? pointId)
        {
            var model = new TunnelMonitoringRecordGroupWidgetViewModel();
            return View("~/Components/TunnelMonitoring/TunnelMonitoringRecordGroupWidget/Default.cshtml", model);
        }
    }
}
