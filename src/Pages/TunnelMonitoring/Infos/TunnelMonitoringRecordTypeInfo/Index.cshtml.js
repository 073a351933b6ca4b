$(function () {
    var l = abp.localization.getResource('TunnelMonitoring');
    tunnelMonitoring.crudIndex({
        service: 'tunnel-monitoring-record-type-info',
        pageUrl: abp.appPath + 'TunnelMonitoring/Infos/TunnelMonitoringRecordTypeInfo',
        table: '#TunnelMonitoringRecordTypeInfoTable',
        newButton: '#NewTunnelMonitoringRecordTypeInfoButton',
        filterForm: '#TunnelMonitoringRecordTypeInfoFilterForm',
        columns: [
            { title: l('TunnelMonitoringRecordTypeInfoName'), data: 'name' },
            { title: l('TunnelMonitoringRecordTypeInfoDescription'), data: 'description' }
        ]
    });
});
