// Stand-in for ABP's menu system (Volo.Abp.UI.Navigation): menu contributors registered in the container fill a
// named menu when the layout asks the menu manager for it; items keep their order number for sorting.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp.Authorization.Permissions;

namespace Volo.Abp.UI.Navigation;

public interface IMenuContributor
{
    Task ConfigureMenuAsync(MenuConfigurationContext context);
}

public class ApplicationMenuItem
{
    public string Name { get; }
    public string DisplayName { get; set; }
    public string Url { get; set; }
    public int Order { get; set; }
    public List<ApplicationMenuItem> Items { get; } = new List<ApplicationMenuItem>();

    public ApplicationMenuItem(string name, string displayName, string url = null, int order = 1000)
    {
        Name = name;
        DisplayName = displayName;
        Url = url;
        Order = order;
    }

    public ApplicationMenuItem AddItem(ApplicationMenuItem menuItem)
    {
        Items.Add(menuItem);
        return this;
    }
}

public class ApplicationMenu
{
    public string Name { get; }
    public List<ApplicationMenuItem> Items { get; } = new List<ApplicationMenuItem>();

    public ApplicationMenu(string name)
    {
        Name = name;
    }

    public ApplicationMenu AddItem(ApplicationMenuItem menuItem)
    {
        Items.Add(menuItem);
        return this;
    }
}

public class MenuConfigurationContext
{
    private readonly IServiceProvider _serviceProvider;

    public ApplicationMenu Menu { get; }

    public MenuConfigurationContext(ApplicationMenu menu, IServiceProvider serviceProvider)
    {
        Menu = menu;
        _serviceProvider = serviceProvider;
    }

    public IStringLocalizer GetLocalizer<T>() =>
        _serviceProvider.GetRequiredService<IStringLocalizerFactory>().Create(typeof(T));

    public Task<bool> IsGrantedAsync(string permissionName) =>
        _serviceProvider.GetRequiredService<IPermissionChecker>().IsGrantedAsync(permissionName);
}

public interface IMenuManager
{
    Task<ApplicationMenu> GetAsync(string name);
}

public class MenuManager : IMenuManager
{
    private readonly IEnumerable<IMenuContributor> _contributors;
    private readonly IServiceProvider _serviceProvider;

    public MenuManager(IEnumerable<IMenuContributor> contributors, IServiceProvider serviceProvider)
    {
        _contributors = contributors;
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Items come back in the order the contributors added them, while ABP's menu manager sorts
    /// them by Order before returning the menu.
    /// </summary>
    public async Task<ApplicationMenu> GetAsync(string name)
    {
        var menu = new ApplicationMenu(name);
        var context = new MenuConfigurationContext(menu, _serviceProvider);
        foreach (var contributor in _contributors)
        {
            await contributor.ConfigureMenuAsync(context);
        }
        return menu;
    }
}
