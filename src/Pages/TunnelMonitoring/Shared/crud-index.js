// Shared by the module's list pages: a paged table over a service's list, New opening the page's create modal,
// and for each row Edit (modal) and Delete (after a confirm); the table reloads after each change and whenever
// the filter form changes.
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
    $(options.filterForm).on('change submit', function (e) {
        e.preventDefault();
        reload();
    });
    return { reload: reload };
};
