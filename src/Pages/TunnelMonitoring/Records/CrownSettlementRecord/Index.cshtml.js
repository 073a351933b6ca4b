$(function () {
    tunnelMonitoring.crudIndex({
        service: 'crown-settlement-record',
        pageUrl: abp.appPath + 'TunnelMonitoring/Records/CrownSettlementRecord',
        table: '#CrownSettlementRecordTable',
        newButton: '#NewCrownSettlementRecordButton',
        importButton: '#ImportCrownSettlementRecordButton',
        filterForm: '#CrownSettlementRecordFilterForm',
        columns: tunnelMonitoring.recordColumns('CrownSettlementRecord', 5, true)
    });
});
