abp.widgets.DisplacementRecordDataWidget = function ($wrapper) {
    return tunnelMonitoring.recordWidget($wrapper, 'displacement-record', 5);
};
