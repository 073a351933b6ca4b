abp.widgets.SubsidenceRecordWidget = function ($wrapper) {
    return tunnelMonitoring.recordWidget($wrapper, 'subsidence-record', 18);
};
