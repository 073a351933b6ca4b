$(function () {
    tunnelMonitoring.crudIndex({
        service: 'subsidence-record',
        pageUrl: abp.appPath + 'TunnelMonitoring/Records/SubsidenceRecord',
        table: '#SubsidenceRecordTable',
        newButton: '#NewSubsidenceRecordButton',
        importButton: '#ImportSubsidenceRecordButton',
        filterForm: '#SubsidenceRecordFilterForm',
        columns: tunnelMonitoring.recordColumns('SubsidenceRecord', 18, false)
    });
});
