namespace Zalvotia.Ics.TunnelMonitoring.Records;

/// <summary>
/// One crown settlement reading of a point.
/// </summary>
public class CrownSettlementRecord : ChainageRecord
{
}
