using System.Collections.Generic;
using UnityEngine;

// Keeps the speakers whose HUD text shows over their heads.
public class ChatManager : MonoBehaviour
{
	public static ChatManager inst;

	public List<ChatParticipant> participants = new List<ChatParticipant>();

	void Awake()
	{
		inst = this;
	}

	public void AddParticipant(ChatParticipant p)
	{
		if (!participants.Contains(p))
			participants.Add(p);
	}
}
