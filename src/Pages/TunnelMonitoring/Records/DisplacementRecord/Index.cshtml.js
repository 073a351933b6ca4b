$(function () {
    tunnelMonitoring.crudIndex({
        service: 'displacement-record',
        pageUrl: abp.appPath + 'TunnelMonitoring/Records/DisplacementRecord',
        table: '#DisplacementRecordTable',
        newButton: '#NewDisplacementRecordButton',
        importButton: '#ImportDisplacementRecordButton',
        filterForm: '#DisplacementRecordFilterForm',
        columns: tunnelMonitoring.recordColumns('DisplacementRecord', 5, true)
    });
});
