// The chosen project's points grouped by record type, each with its latest reading.
abp.widgets.TunnelMonitoringRecordGroupWidget = function ($wrapper) {
    var l = abp.localization.getResource('TunnelMonitoring');
    var service = abp.appService('tunnel-monitoring-record');
    var refresh = function (filters) {
        var $body = $wrapper.find('.record-groups').empty();
        service.getBy('point-list', { projectId: filters.ProjectId || '' }).then(function (result) {
            var groups = {};
            result.items.forEach(function (record) {
                (groups[record.typeName] = groups[record.typeName] || []).push(record);
            });
            Object.keys(groups).forEach(function (typeName) {
                var $table = $('<table class="table table-sm table-striped"><thead><tr></tr></thead><tbody></tbody></table>');
                ['PointName', 'RecordTime', 'Value', 'DayValue', 'SumValue'].forEach(function (key) {
                    $table.find('thead tr').append($('<th>').text(l('TunnelMonitoringRecord' + key)));
                });
                groups[typeName].forEach(function (r) {
                    var cells = [r.pointName, r.recordTime.replace('T', ' ').substring(0, 16), r.value, r.dayValue, r.sumValue];
                    $table.find('tbody').append($('<tr>').append(cells.map(function (v) { return $('<td>').text(v); })));
                });
                $body.append($('<h6>').text(typeName), $table);
            });
            result.items.length || $body.text(l('NoPoints'));
        });
    };
    return { init: refresh, refresh: refresh };
};
