/*
 * Keeps a scroll view of award entries matched to a list of tasks, cloning a hidden sample entry
 * or removing entries until the counts agree. Each entry shows the first award of its task. Awake
 * must run first, because it hides the sample and finds the scroll. Once SetTargetBar has stored
 * another scroll view and its starting position, Update copies that view's vertical movement into
 * this scroll every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskAwardScro : MonoBehaviour
{		
	private UIScrollView mBarTarget;
	private GameObject mUnionSample;

	private UIScrollView mScroll;
	List<TaskData> mListData;
	
	private Vector3 oldPos;
	void Awake()
	{
		mUnionSample = transform.Find("AwardUnion").gameObject;
		mUnionSample.SetActive(false);
		mScroll = transform.Find("Scroll").GetComponent<UIScrollView>();
	}


	void Update(){
		if(mBarTarget!=null){
			mScroll.MoveAbsolute(new Vector3(0,GetDragAmondt(),0));
		}
	}
	/// <summary>
	/// Returns only the movement since the last call, because it stores the new position as the
	/// baseline. Pixels are scaled by 2 over the first UIRoot's active height. For example, with a
	/// height of 640, a 32-pixel rise gives 32 * 2 / 640 = 0.1.
	/// </summary>
	float GetDragAmondt(){
		float amountPerPixel = 2f/UIRoot.list[0].activeHeight ;
		float dragAmount = mBarTarget.transform.localPosition.y - oldPos.y ;
		oldPos = mBarTarget.transform.localPosition;
		
		return dragAmount * amountPerPixel;
	}
	public void SetTargetBar(UIScrollView targetbar){
		mBarTarget = targetbar;
		oldPos = mBarTarget.transform.localPosition;
	}
	public void ResetPos(){
		// Defers the reset through PlanTool's frame task instead of calling ResetPosition
		// immediately.
		PlanTool.GetInstance().AddFrameTask("waitetorset",2,RestTask,null,1);
	}
	void RestTask(object param){
		mScroll.ResetPosition();
	}
	/// <summary>
	/// Relies on AdjustUnionNum having made the child count equal to the list count, so child i
	/// lines up with task i. mAwards[0] needs at least one award, which the TaskData constructor
	/// always adds.
	/// </summary>
	public void RefreshList(List<TaskData> ListData){
		mListData = ListData;
		AdjustUnionNum();
		for(int i=0;i<mListData.Count;i++){
			Transform tr = mScroll.transform.GetChild(i);
			PropUnion union = tr.GetComponent<PropUnion>();
			if(union==null){
				union = tr.gameObject.AddComponent<PropUnion>();
			}
			union.refreshUI(mListData[i].mAwards[0]);	
		}
	}

	void AdjustUnionNum(){
		if(mScroll.transform.childCount<mListData.Count){
			int addCount = mListData.Count-mScroll.transform.childCount;
			for(int i=0;i<addCount;i++){
				GameObject child = NGUITools.AddChild(mScroll.gameObject,mUnionSample);
				child.SetActive(true);
			}
		}
		if(mScroll.transform.childCount>mListData.Count){
			// Each child is detached before Destroy because Unity destroys objects at the end of
			// the frame. Without the detach, childCount would not drop and this loop would never
			// end.
			while(mScroll.transform.childCount>mListData.Count){
				GameObject child = mScroll.transform.GetChild(0).gameObject;
				child.transform.parent = null;
				Object.Destroy(child);
			}
		}
		UIGrid grid = mScroll.transform.GetComponent<UIGrid>();
		grid.Reposition();
		mScroll.ResetPosition();
	
	}

}
