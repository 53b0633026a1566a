// Fixed ids shared by the level scripts.
public class Config
{
	// What a shot-down parachute drop counts as in LevelAcount.RecordGetProp.
	public class eParachuteKind
	{
		public const int Raltinum = 1;
	}
}
