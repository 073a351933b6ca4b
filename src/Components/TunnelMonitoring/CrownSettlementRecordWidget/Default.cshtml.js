abp.widgets.CrownSettlementRecordWidget = function ($wrapper) {
    return tunnelMonitoring.recordWidget($wrapper, 'crown-settlement-record', 5);
};
