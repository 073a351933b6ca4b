// Both home pages: hands the chosen project to the page's widgets and refreshes them when it changes.
$(function () {
    var widgetManager = new abp.WidgetManager({ wrapper: '#HomeWidgets', filterCallback: abp.widgets.filters });
    widgetManager.init();
    $('form[data-widget-filter]').on('change', function () { widgetManager.refresh(); });
});
