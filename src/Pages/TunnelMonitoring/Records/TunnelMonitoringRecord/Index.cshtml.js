$(function () {
    var l = abp.localization.getResource('TunnelMonitoring');
    var service = abp.appService('tunnel-monitoring-record');
    var $form = $('#TunnelMonitoringRecordFilterForm');
    var filter = tunnelMonitoring.formFilter($form);
    // The point filter is a select of the chosen project's and type's points.
    var $input = $form.find('[name$=".PointId"]');
    var $point = $('<select class="form-select"></select>').attr({ id: $input.attr('id'), name: $input.attr('name') });
    $input.replaceWith($point);
    var dataTable = $('#TunnelMonitoringRecordTable').DataTable({
        processing: true,
        serverSide: true,
        searching: false,
        ordering: false,
        ajax: abp.libs.datatables.createAjax(service.getList, filter),
        columns: [
            { title: l('TunnelMonitoringRecordTypeName'), data: 'typeName' },
            { title: l('TunnelMonitoringRecordPointName'), data: 'pointName' },
            { title: l('TunnelMonitoringRecordRecordTime'), data: 'recordTime', render: tunnelMonitoring.formatTime },
            { title: l('TunnelMonitoringRecordValue'), data: 'value' },
            { title: l('TunnelMonitoringRecordDayValue'), data: 'dayValue' },
            { title: l('TunnelMonitoringRecordSumValue'), data: 'sumValue' }
        ]
    });
    var loadPoints = function () {
        var input = filter();
        return service.getBy('point-list', { projectId: input.projectId || '', typeId: input.typeId || '' }).then(function (result) {
            $point.empty().append('<option value=""></option>');
            result.items.forEach(function (record) {
                $point.append($('<option></option>').val(record.pointId).text(record.pointName));
            });
        });
    };
    $form.on('change submit', function (e) {
        e.preventDefault();
        var reload = function () { dataTable.ajax.reload(); };
        /\.(ProjectId|TypeId)$/.test(e.target.name) ? loadPoints().then(reload) : reload();
    });
    loadPoints();
});
