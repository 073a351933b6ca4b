$(function () {
    var l = abp.localization.getResource('TunnelMonitoring');
    tunnelMonitoring.crudIndex({
        service: 'project',
        pageUrl: abp.appPath + 'TunnelMonitoring/Infos/Project',
        table: '#ProjectTable',
        newButton: '#NewProjectButton',
        columns: [
            { title: l('ProjectName'), data: 'name' },
            { title: l('ProjectDescription'), data: 'description' }
        ]
    });
});
