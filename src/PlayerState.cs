// The player's state that hits read: invulnerability, and a camera shake asked for by a blast.
public class PlayerState
{
	private static PlayerState instance;
	public static PlayerState Instance
	{
		get
		{
			if (instance == null)
				instance = new PlayerState();
			return instance;
		}
	}

	public bool isGodMode = false;
	public bool ColideShake = false;
}
