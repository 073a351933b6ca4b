/*
 * Form model for one crown settlement record: the project, point name, record time and K value,
 * five readings that each have a daily and a cumulative counterpart, a distance and a remark. Each
 * field has a display-name key, and none is marked required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.CrownSettlementRecord.ViewModels;

public class CreateEditCrownSettlementRecordViewModel
{
    [Display(Name = "CrownSettlementRecordProjectId")]
    public Guid ProjectId { get; set; }
		
	[Display(Name = "CrownSettlementRecordPointName")]
	public string PointName { get; set; }
		
	[Display(Name = "CrownSettlementRecordRecordTime")]
	public DateTime RecordTime { get; set; }
		
	/// <summary>
	/// Stored as a float here, while the Excel import reads this column as a truncated integer.
	/// </summary>
	[Display(Name = "CrownSettlementRecordK")]
	public float K { get; set; }
		
	/// <summary>
	/// Value1–Value5, DayValue1–DayValue5 and SumValue1–SumValue5 match the same-named DTO fields,
	/// which the import fills from columns 2–6, 7–11 and 12–16.
	/// </summary>
	[Display(Name = "CrownSettlementRecordValue1")]
	public float Value1 { get; set; }
		
	[Display(Name = "CrownSettlementRecordDayValue1")]
	public float DayValue1 { get; set; }
		
	[Display(Name = "CrownSettlementRecordSumValue1")]
	public float SumValue1 { get; set; }
		
	[Display(Name = "CrownSettlementRecordValue2")]
	public float Value2 { get; set; }
		
	[Display(Name = "CrownSettlementRecordDayValue2")]
	public float DayValue2 { get; set; }
		
	[Display(Name = "CrownSettlementRecordSumValue2")]
	public float SumValue2 { get; set; }
		
	[Display(Name = "CrownSettlementRecordValue3")]
	public float Value3 { get; set; }
		
	[Display(Name = "CrownSettlementRecordDayValue3")]
	public float DayValue3 { get; set; }
		
	[Display(Name = "CrownSettlementRecordSumValue3")]
	public float SumValue3 { get; set; }
		
	[Display(Name = "CrownSettlementRecordValue4")]
	public float Value4 { get; set; }
		
	[Display(Name = "CrownSettlementRecordDayValue4")]
	public float DayValue4 { get; set; }
		
	[Display(Name = "CrownSettlementRecordSumValue4")]
	public float SumValue4 { get; set; }
		
	[Display(Name = "CrownSettlementRecordValue5")]
	public float Value5 { get; set; }
		
	[Display(Name = "CrownSettlementRecordDayValue5")]
	public float DayValue5 { get; set; }
		
	[Display(Name = "CrownSettlementRecordSumValue5")]
	public float SumValue5 { get; set; }
		
	[Display(Name = "CrownSettlementRecordDistance")]
	public float Distance { get; set; }
		
	[Display(Name = "CrownSettlementRecordRemark")]
	public string Remark { get; set; }
		

}
