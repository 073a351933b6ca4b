/*
 * Model passed to the crown-settlement widget view; it declares no members.
 */
namespace Zalvotia.Ics.TunnelMonitoring.Web.Components.TunnelMonitoring.CrownSettlementRecordWidget
{
    public class CrownSettlementRecordWidgetViewModel
    {

    }
}
