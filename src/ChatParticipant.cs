/*
 * Spawns a HUD label under the HUD root that follows this object, then registers with the chat
 * manager if one exists; with no HUD root, the component removes itself.
 */
using UnityEngine;

public class ChatParticipant : MonoBehaviour
{
	public GameObject prefab;
	public Transform lookAt;
	
	HUDText m_scroll;
	public HUDText chy
	{get{return m_scroll;}}
	
	// Use this for initialization
	void Start ()
	{
		if(HUDRoot.go == null)
		{
			Destroy(this);
			return;	
		}
		
		GameObject temp = NGUITools.AddChild(HUDRoot.go, prefab);
		m_scroll = temp.GetComponentInChildren<HUDText>();
		UIFollowTarget textPosition = temp.AddComponent<UIFollowTarget>();
		textPosition.target = transform;

        if (ChatManager.inst != null)
            ChatManager.inst.AddParticipant(this);
	}
}
