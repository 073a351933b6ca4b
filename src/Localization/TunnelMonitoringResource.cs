namespace Zalvotia.Ics.TunnelMonitoring.Localization;

/// <summary>
/// Localization resource of the module; its texts are in Localization/TunnelMonitoring/en.json.
/// </summary>
public class TunnelMonitoringResource
{
}
