/*
 * Creates a floating damage label that follows an enemy and feeds it hit damage, heals and clears;
 * a hit must first pass hostage, label-flag, bullet-type and boss checks.
 */
using UnityEngine;

public class EnemyHUD : MonoBehaviour
{
	public Transform HUDTarget;
	public GameObject HUDPrefab;
	private HUDText m_scrolly;
	private static int num = 0;
	private AILevelBasic ailevel;
	// Use this for initialization
	void Start ()
	{
		if(HUDRoot.go == null)
		{
			Destroy(this);
			return;
		}
		
		if(HUDTarget == null)
		{
			// HUDTarget becomes a child of this transform, lifted by 2 so only the label is offset.
			this.HUDTarget = new GameObject("HUDTarget").transform;
			this.HUDTarget.parent = this.transform;
			Vector3 abc = this.transform.position;
			abc.y += 2.0f;
			HUDTarget.position = abc;
		}
		
		GameObject temp = NGUITools.AddChild(HUDRoot.go,HUDPrefab);
        
		m_scrolly = temp.GetComponent<HUDText>();
		UIFollowTarget textPosition = temp.AddComponent<UIFollowTarget>();
		textPosition.target = HUDTarget;
		ailevel = transform.GetComponent<AILevelBasic>();
	}
	public void OnHit(ShootInfo bullet)
	{
		// HideHostage returns false for AIKind 9 unless a Player-tagged object fired, so those
		// hits show nothing.
		if(!HideHostage(bullet))
			return;
		if(!bullet.ShowDamageLabel)
			return;	
		if(bullet.bType == 5)
			return;
		if(ailevel.isBoss)
			return;
		
			
		// The counter is static and shared by every enemy: the very first hit goes from 0 to 1 and
		// is skipped; each later hit goes from 1 to 2, is shown, and resets to 1.
		num++;
		if(num%2 == 0)
			num = 1;
		else
			return;
			
		Color textColor = Color.white;
		
		if(bullet.isHeadShot)
		{
			textColor = Color.red;
		}
		
		// Left-hand is checked last, so yellow overrides headshot red.
		if(bullet.leftHand)
		{
			textColor = Color.yellow;
		}
			
		m_scrolly.Add(-bullet.damage, textColor, 0.2f);
	}
	public void SosAddBlood(int bloodNum)
	{
		m_scrolly.SosAdd(bloodNum, Color.green, 0.2f);
	}
	
	private bool HideHostage(ShootInfo bullet)
	{
		AILevelBasic info = transform.GetComponent<AILevelBasic>();
		if(info.AIKind  == 9)
		{
			if(bullet.byWho == null || !bullet.byWho.tag.Equals("Player"))
			{
				return false;
			}
		}
		return true;
	}
	public void CleanText()
	{
		m_scrolly.Clean();
	}
}
