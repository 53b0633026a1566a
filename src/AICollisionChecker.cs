/*
 * Links two trigger colliders that both carry this component, one with hostageAna and one with
 * enemyAna, and starts their capture animations when they touch while the hostage side can be
 * caught. IsDead on the enemy side raises eHostageFollowedDead, which the hostage side handles by
 * rerunning its decisions.
 */
using UnityEngine;

public class AICollisionChecker : MonoBehaviour {
	
	public EnemyAnimManager enemyAna;
	
	public AIHostage aiHostage;
	public AIGeneralSolider aiGenSolider;
	public RenZhiAnimCtrol hostageAna;
	
	// Use this for initialization
	void Awake () {
		if(aiHostage != null)
		{
			EventManager.GetInstance().addEvent(EventKey.eHostageFollowedDead, new EventManager.EventCallBack(HostageRunAgain));
		}
	}
	
	void OnDestroy()
	{
		if(aiHostage != null)
		{
			EventManager.GetInstance().removeEvent(EventKey.eHostageFollowedDead, new EventManager.EventCallBack(HostageRunAgain));
		}
	}
	
	/**
	 * 劫持者探到同伙死亡事件后，重新执行决策
	 * */
	public void HostageRunAgain(object param,int iParam)
	{
		if(aiHostage != null)
		{
			aiHostage.CatherDeadRunAgain();
		}
	}
	
	/// <summary>
	/// False whenever aiHostage is unset, so the enemy-side branch in OnTriggerEnter only fires
	/// against a checker that has aiHostage.
	/// </summary>
	public bool IsAtCheckPoint()
	{
		if(aiHostage != null)
		{
			return aiHostage.NowCanCatched();
		}
		return false;
	}
	
	/// <summary>
	/// Last checker touched in OnTriggerEnter; IsDead dispatches only once this has been set.
	/// </summary>
	AICollisionChecker aicc;
	void OnTriggerEnter (Collider other) {
		
		aicc = other.transform.GetComponent<AICollisionChecker>() as AICollisionChecker;
		if(aicc != null)
		{
			if(hostageAna != null && aicc.hostageAna == null && IsAtCheckPoint())
			{
				hostageAna.BeiXieChi();
				aiHostage.isCatchContactable = true;
			}
			if(enemyAna != null && aicc.enemyAna == null && aicc.IsAtCheckPoint())
			{
				enemyAna.JieChiRenZhi();
			}
		}
	}
	
	public void IsDead()
	{
		if(hostageAna != null)
		{
			return;
		}
		if(aicc != null)
		{
			EventManager.GetInstance().dispath(EventKey.eHostageFollowedDead, null, 0);
		}
	}
}
