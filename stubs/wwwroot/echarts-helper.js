// Stand-in for the chart helper of the maker's Echarts package: draws a line chart of several series over time
// in an element, reusing the element's chart and resizing it with the window.
var echartsHelper = {
    line: function (element, title, times, series) {
        var chart = echarts.getInstanceByDom(element);
        if (!chart) {
            chart = echarts.init(element);
            window.addEventListener('resize', function () { chart.resize(); });
        }
        chart.setOption({
            title: { text: title },
            tooltip: { trigger: 'axis' },
            legend: { top: 25 },
            grid: { top: 60, left: 50, right: 20, bottom: 30 },
            xAxis: { type: 'category', data: times },
            yAxis: { type: 'value' },
            series: series.map(function (s) { return { name: s.name, type: 'line', data: s.data }; })
        }, true);
        return chart;
    }
};
