// Shared by the module's list pages: a paged table over a service's list, New opening the page's create modal,
// Import its import modal, and for each row Edit (modal) and Delete (after a confirm); the table reloads after
// each change and whenever the filter form changes.
var tunnelMonitoring = tunnelMonitoring || {};

// Reads a filter form into a service input: "Filter.ProjectId" becomes projectId; empty fields are left out.
tunnelMonitoring.formFilter = function (form) {
    return function () {
        var input = {};
        $(form).serializeArray().forEach(function (field) {
            var name = field.name.split('.').pop();
            if (field.value !== '' && name !== '__RequestVerificationToken') {
                input[name.charAt(0).toLowerCase() + name.substring(1)] = field.value;
            }
        });
        return input;
    };
};

tunnelMonitoring.formatTime = function (time) {
    return time ? time.replace('T', ' ').substring(0, 16) : '';
};

// The columns of a record kind: point, time, K, each value group, distance and remark.
tunnelMonitoring.recordColumns = function (kind, groupCount, hasK) {
    var l = abp.localization.getResource('TunnelMonitoring');
    var columns = [
        { title: l(kind + 'PointName'), data: 'pointName' },
        { title: l(kind + 'RecordTime'), data: 'recordTime', render: tunnelMonitoring.formatTime }
    ];
    hasK && columns.push({ title: l(kind + 'K'), data: 'k' });
    for (var n = 1; n <= groupCount; n++) {
        ['Value', 'DayValue', 'SumValue'].forEach(function (name) {
            columns.push({ title: l('TunnelMonitoringRecord' + name) + ' ' + n, data: name.charAt(0).toLowerCase() + name.substring(1) + n });
        });
    }
    hasK && columns.push({ title: l(kind + 'Distance'), data: 'distance' });
    columns.push({ title: l(kind + 'Remark'), data: 'remark' });
    return columns;
};

// A record's form asks for its project with the filter's project select, the filter's project chosen for a new
// record, and a new record's time starts at now.
tunnelMonitoring.projectSelect = function (filterForm) {
    return function ($modal) {
        var $input = $modal.find('input[name="ViewModel.ProjectId"]');
        var $select = $(filterForm).find('select[name$=".ProjectId"]');
        if ($input.length && $select.length) {
            var value = /^[0-]*$/.test($input.val()) ? $select.val() : $input.val();
            $input.replaceWith($select.clone().attr({ name: $input.attr('name'), id: $input.attr('id') }).val(value));
        }
        var $time = $modal.find('input[name="ViewModel.RecordTime"]');
        if ($time.val().indexOf('0001') === 0) {
            var now = new Date();
            $time.val(new Date(now - now.getTimezoneOffset() * 60000).toISOString().substring(0, 16));
        }
    };
};

tunnelMonitoring.crudIndex = function (options) {
    var l = abp.localization.getResource('TunnelMonitoring');
    var service = abp.appService(options.service);
    var createModal = new abp.ModalManager(options.pageUrl + '/CreateModal');
    var editModal = new abp.ModalManager(options.pageUrl + '/EditModal');
    var filter = options.filterForm ? tunnelMonitoring.formFilter(options.filterForm) : null;
    var dataTable = $(options.table).DataTable(abp.libs.datatables.normalizeConfiguration({
        processing: true,
        serverSide: true,
        searching: false,
        ordering: false,
        scrollX: true,
        ajax: abp.libs.datatables.createAjax(service.getList, filter),
        columns: [{
            title: l('Actions'),
            rowAction: {
                items: [
                    { text: l('Edit'), action: function (data) { editModal.open({ id: data.record.id }); } },
                    {
                        text: l('Delete'),
                        action: function (data) {
                            abp.message.confirm(l('DeletionConfirmationMessage'), function (confirmed) {
                                confirmed && service.delete(data.record.id).then(reload);
                            });
                        }
                    }
                ]
            }
        }].concat(options.columns)
    }));
    var reload = function () { dataTable.ajax.reload(); };
    createModal.onResult(reload);
    editModal.onResult(reload);
    $(options.newButton).on('click', function () { createModal.open(); });
    if (options.importButton) {
        var importModal = new abp.ModalManager(options.pageUrl + '/ImportModal');
        importModal.onResult(reload);
        $(options.importButton).on('click', function () { importModal.open(); });
        createModal.onOpen(tunnelMonitoring.projectSelect(options.filterForm));
        editModal.onOpen(tunnelMonitoring.projectSelect(options.filterForm));
    }
    $(options.filterForm).on('change submit', function (e) {
        e.preventDefault();
        reload();
    });
    return { reload: reload };
};
