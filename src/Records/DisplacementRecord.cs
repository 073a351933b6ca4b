namespace Zalvotia.Ics.TunnelMonitoring.Records;

/// <summary>
/// One displacement (convergence) reading of a point; the import fills the first four value groups.
/// </summary>
public class DisplacementRecord : ChainageRecord
{
}
