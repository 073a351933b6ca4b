// Shared by the crown settlement, displacement and subsidence widgets: a zTree of the chosen project's points of
// one record kind; clicking a point draws its sum values over the record time.
var tunnelMonitoring = tunnelMonitoring || {};

tunnelMonitoring.recordWidget = function ($wrapper, serviceName, groupCount) {
    var l = abp.localization.getResource('TunnelMonitoring');
    var service = abp.appService(serviceName);
    var $tree = $wrapper.find('.ztree'), $chart = $wrapper.find('.record-chart');
    var projectId;
    var drawChart = function (pointName) {
        service.getList({ projectId: projectId, pointName: pointName, maxResultCount: 1000 }).then(function (result) {
            var records = result.items.slice().reverse();
            var series = [];
            for (var n = 1; n <= groupCount; n++) {
                series.push({ name: l('TunnelMonitoringRecordSumValue') + ' ' + n, data: records.map(function (r) { return r['sumValue' + n]; }) });
            }
            var times = records.map(function (r) { return r.recordTime.replace('T', ' ').substring(0, 16); });
            echartsHelper.line($chart[0], pointName, times, series.filter(function (s) { return s.data.some(function (v) { return v !== 0; }); }));
        });
    };
    var refresh = function (filters) {
        projectId = filters.ProjectId;
        $tree.empty();
        echarts.getInstanceByDom($chart[0]) && echarts.getInstanceByDom($chart[0]).clear();
        if (!projectId) {
            return;
        }
        service.getBy('point-name-list', { projectId: projectId }).then(function (result) {
            $.fn.zTree.init($tree, { callback: { onClick: function (event, treeId, node) { drawChart(node.name); } } },
                result.items.map(function (name) { return { name: name }; }));
            result.items.length || $tree.text(l('NoPoints'));
        });
    };
    return { init: refresh, refresh: refresh };
};
