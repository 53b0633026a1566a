// Guide step numbers and StepCheck windows used by the task rows.
public class StepConst
{
	public enum StepType
	{
		DailyGetAward = (int)GuiderCfg.SeptDef.clickgetaward,	//任务可领取的提示
	}
	// StepCheck's window before and after the step.
	public enum StepPart
	{
		plan_1 = 1,
	}
	public enum StepMethdLitterType
	{
		SendMessagetoCom = 1,
	}
}
