/*
 * Name constants for the Tunnel Monitoring menu items, each built as the TunnelMonitoring prefix,
 * a dot and a suffix. The menu contributor also passes several of them to IsGrantedAsync as
 * permission names.
 */
namespace Zalvotia.Ics.TunnelMonitoring.Web.Menus;

public class TunnelMonitoringMenus
{
    public const string Prefix = "TunnelMonitoring";
    public const string Home = Prefix + ".Home";
    public const string Project = Prefix + ".Project";
    public const string CrownSettlementRecord = Prefix + ".CrownSettlementRecord";
    public const string DisplacementRecord = Prefix + ".DisplacementRecord";
    public const string SubsidenceRecord = Prefix + ".SubsidenceRecord";
    public const string TunnelMonitoringRecord = Prefix + ".TunnelMonitoringRecord";
    public const string TunnelMonitoringRecordTypeInfo = Prefix + ".TunnelMonitoringRecordTypeInfo";
}
