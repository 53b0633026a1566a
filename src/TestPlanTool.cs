/*
 * Registers two PlanTool timed tasks at start: "test", whose callback does nothing, and "dong",
 * with time 2.5, whose callback stops "test" through RemoveTask.
 */
using UnityEngine;

public class TestPlanTool : MonoBehaviour {

	void Start () {
        if (PlanTool.Instance != null)
        {
            PlanTool.Instance.AddTimeTask("test",2.0f,new PlanTaskBase.TaskCallBack(TestLoat),null,2);
            PlanTool.Instance.AddTimeTask("dong",2.5f,new PlanTaskBase.TaskCallBack(RemoveTask),null,1);
        }
	}

    public void TestLoat(object param)
    {
    }

    public void RemoveTask(object param)
    {
        PlanTool.Instance.RemoveTask("test");
    }
}
