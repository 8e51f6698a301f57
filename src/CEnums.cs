/// <summary>
/// Sound IDs passed to CEffectMgr.Play, kept as int constants.
/// </summary>
public class CEnums
{
	public class eSound
	{
		public const int BLOCK_DESTROY = 0;
		public const int BTN_CLICK = 2;
	}
}
