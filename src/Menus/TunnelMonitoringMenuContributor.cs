/*
 * Adds a localized Tunnel Monitoring group to the application's main menu, filled with one link
 * per permission the current user holds. ConfigureMenuAsync ignores every menu except the one
 * named Main and hands off to ConfigureMainMenuAsync. That method checks each permission in turn,
 * adds the matching link to the group, and attaches the group only if at least one link was added.
 */
using Zalvotia.Ics.TunnelMonitoring.Localization;
using System.Threading.Tasks;
using Volo.Abp.UI.Navigation;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Menus;

public class TunnelMonitoringMenuContributor : IMenuContributor
{
    public async Task ConfigureMenuAsync(MenuConfigurationContext context)
    {
        if (context.Menu.Name == "Main")
        {
            await ConfigureMainMenuAsync(context);
        }
    }
    private async Task ConfigureMainMenuAsync(MenuConfigurationContext context)
    {
        // Every display name below is looked up in the module's localization resource by a Menu:
        // key.
        var l = context.GetLocalizer<TunnelMonitoringResource>();

        // The group takes the bare prefix as its name, and its order of 1000 positions it among
        // the other main-menu entries.
        var group = new ApplicationMenuItem(
            TunnelMonitoringMenus.Prefix,
            displayName: l["Menu:TunnelMonitoring"],
            order: 1000
        );

        // The constants in TunnelMonitoringMenus double as permission names here, so
        // TunnelMonitoring.Home must be granted for this first Home link.
        if (await context.IsGrantedAsync(TunnelMonitoringMenus.Home))
        {
            group.AddItem(new ApplicationMenuItem(
                TunnelMonitoringMenus.Home,
                displayName: l["Menu:Home"],
                url: "/TunnelMonitoring/Home",
                order: 1000
            ));
        }

        if (await context.IsGrantedAsync(TunnelMonitoringMenus.CrownSettlementRecord))
        {
            group.AddItem(new ApplicationMenuItem(
                TunnelMonitoringMenus.CrownSettlementRecord,
                displayName: l["Menu:CrownSettlementRecord"],
                url: "/TunnelMonitoring/Records/CrownSettlementRecord",
                order: 1000
            )
            );
        }

        if (await context.IsGrantedAsync(TunnelMonitoringMenus.DisplacementRecord))
        {
            group.AddItem(new ApplicationMenuItem(
                TunnelMonitoringMenus.DisplacementRecord,
                displayName: l["Menu:DisplacementRecord"],
                url: "/TunnelMonitoring/Records/DisplacementRecord",
                order: 1000
            ));
        }

        if (await context.IsGrantedAsync(TunnelMonitoringMenus.SubsidenceRecord))
        {
            group.AddItem(new ApplicationMenuItem(
                TunnelMonitoringMenus.SubsidenceRecord,
                displayName: l["Menu:SubsidenceRecord"],
                url: "/TunnelMonitoring/Records/SubsidenceRecord",
                order: 1000
            ));
        }

        if (await context.IsGrantedAsync(TunnelMonitoringMenus.Project))
        {
            group.AddItem(new ApplicationMenuItem(
                TunnelMonitoringMenus.Project,
                displayName: l["Menu:Project"],
                url: "/TunnelMonitoring/Infos/Project",
                order: 1000
            ));
        }


        // Gated by a TunnelMonitoringV2 permission literal, this entry reuses the Home name but
        // links to the V2 page with order 0, so it sorts ahead of its siblings that use 1000.
        if (await context.IsGrantedAsync("TunnelMonitoringV2.Home"))
        {
            group.AddItem(new ApplicationMenuItem(
                TunnelMonitoringMenus.Home,
                displayName: l["Menu:Home"],
                url: "/TunnelMonitoring/V2/Home",
                order: 0
            ));
        }

        if (await context.IsGrantedAsync("TunnelMonitoringV2.TunnelMonitoringRecord"))
        {
            group.AddItem(new ApplicationMenuItem(
                TunnelMonitoringMenus.TunnelMonitoringRecord,
                displayName:  l["Menu:TunnelMonitoringRecord"],
                url: "/TunnelMonitoring/Records/TunnelMonitoringRecord",
                order: 1000
            ));
        }

        // This literal has the same value as TunnelMonitoringMenus.TunnelMonitoringRecordTypeInfo.
        if(await context.IsGrantedAsync("TunnelMonitoring.TunnelMonitoringRecordTypeInfo"))
        {
            group.AddItem(new ApplicationMenuItem(
                TunnelMonitoringMenus.TunnelMonitoringRecordTypeInfo,
                displayName: l["Menu:TunnelMonitoringRecordTypeInfo"],
                url: "/TunnelMonitoring/Infos/TunnelMonitoringRecordTypeInfo",
                order: 1000
            )
            );
        }

        // Skipping an empty group hides the heading from users who hold none of these permissions.
        // For example, a user granted only TunnelMonitoringV2.Home gets a group containing just
        // the V2 Home link.
        if(group.Items.Count > 0)
        {
            context.Menu.AddItem(group);
        }
    }
}
