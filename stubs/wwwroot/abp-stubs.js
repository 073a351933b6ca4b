// Stand-in for the client side of ABP that is not on npm: the application service proxies, the modal manager,
// the datatables helper and the widget manager, with only the members the module's scripts call.
(function ($) {
    var query = function (input) { return input ? '?' + $.param(input) : ''; };

    // Proxy of an application service served by the auto API under /api/app/{name}.
    abp.appService = function (name) {
        var url = abp.appPath + 'api/app/' + name;
        return {
            getList: function (input) { return abp.ajax({ url: url + query(input), type: 'GET' }); },
            get: function (id) { return abp.ajax({ url: url + '/' + id, type: 'GET' }); },
            delete: function (id) { return abp.ajax({ url: url + '/' + id, type: 'DELETE' }); },
            getBy: function (path, input) { return abp.ajax({ url: url + '/' + path + query(input), type: 'GET' }); }
        };
    };

    // Loads a page's modal, calls the onOpen callbacks with it, validates its form in the browser and posts it
    // (files included) by ajax; closes and calls the onResult callbacks on success, else shows the error it answers.
    abp.ModalManager = function (options) {
        options = typeof options === 'string' ? { viewUrl: options } : options;
        var callbacks = [], openCallbacks = [];
        return {
            open: function (args) {
                $.get(options.viewUrl, args || {}).then(function (html) {
                    var $modal = $('<div class="modal fade" tabindex="-1"><div class="modal-dialog modal-lg"><div class="modal-content"></div></div></div>').appendTo('body');
                    $modal.find('.modal-content').html(html);
                    openCallbacks.forEach(function (callback) { callback($modal); });
                    var modal = new bootstrap.Modal($modal[0]);
                    var $form = $modal.find('form');
                    $.validator.unobtrusive.parse($form);
                    $form.on('submit', function (e) {
                        e.preventDefault();
                        if (!$form.valid()) {
                            return;
                        }
                        $.ajax({ url: $form.attr('action'), type: 'POST', data: new FormData($form[0]), processData: false, contentType: false })
                            .done(function (result) {
                                modal.hide();
                                callbacks.forEach(function (callback) { callback(result); });
                            })
                            .fail(function (xhr) { abp.ajax.showError(xhr.responseJSON && xhr.responseJSON.error || abp.ajax.defaultError); });
                    });
                    $modal.on('hidden.bs.modal', function () { $modal.remove(); });
                    modal.show();
                });
            },
            onOpen: function (callback) { openCallbacks.push(callback); },
            onResult: function (callback) { callbacks.push(callback); }
        };
    };

    abp.libs = abp.libs || {};
    abp.libs.datatables = {
        // DataTables ajax function over a paged service method; inputAction adds the filter values.
        createAjax: function (serviceMethod, inputAction) {
            return function (requestData, callback) {
                var input = $.extend({}, inputAction ? inputAction(requestData) : {}, { skipCount: requestData.start, maxResultCount: requestData.length });
                serviceMethod(input).then(function (result) {
                    callback({ draw: requestData.draw, recordsTotal: result.totalCount, recordsFiltered: result.totalCount, data: result.items });
                });
            };
        },
        // Turns a column's rowAction items into buttons that call their action with the row's record.
        normalizeConfiguration: function (configuration) {
            configuration.columns.forEach(function (column) {
                if (!column.rowAction) {
                    return;
                }
                var items = column.rowAction.items;
                column.data = null;
                column.orderable = false;
                column.render = function () {
                    return items.map(function (item, i) {
                        return '<button type="button" class="btn btn-sm btn-outline-primary me-1" data-action="' + i + '">' + item.text + '</button>';
                    }).join('');
                };
                column.createdCell = function (td, cellData, record) {
                    $(td).find('button').on('click', function () { items[$(this).data('action')].action({ record: record }); });
                };
            });
            return configuration;
        }
    };

    // Starts the widgets inside a wrapper: each widget's script registers abp.widgets[name] = function ($wrapper)
    // returning { init(filters), refresh(filters) }.
    abp.widgets = abp.widgets || {};
    abp.WidgetManager = function (options) {
        var $widgets = $(options.wrapper).find('.abp-widget-wrapper').addBack('.abp-widget-wrapper');
        var filters = function () { return options.filterCallback ? options.filterCallback() : {}; };
        return {
            // Starts the widgets that are not started yet.
            init: function () {
                $widgets.each(function () {
                    var $wrapper = $(this), factory = abp.widgets[$wrapper.data('widget-name')];
                    if (factory && !$wrapper.data('abp-widget')) {
                        var widget = factory($wrapper);
                        $wrapper.data('abp-widget', widget);
                        widget.init && widget.init(filters());
                    }
                });
            },
            refresh: function () {
                $widgets.each(function () {
                    var widget = $(this).data('abp-widget');
                    widget && widget.refresh(filters());
                });
            }
        };
    };

    // Auto-initialised widgets start on page load, filtered by the page's widget filter form.
    abp.widgets.filters = function () {
        var filters = {};
        $('form[data-widget-filter]').serializeArray().forEach(function (field) { filters[field.name] = field.value; });
        return filters;
    };
    $(function () {
        $('.abp-widget-wrapper[data-widget-auto-init=true]').each(function () {
            new abp.WidgetManager({ wrapper: this, filterCallback: abp.widgets.filters }).init();
        });
    });
})(jQuery);
