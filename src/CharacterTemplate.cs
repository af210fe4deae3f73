using System.Collections;

/// <summary>
/// A Cocos unit: workers (kind WORKER, refs 1 to 3) and the fighters, three grades each.
/// </summary>
public class CharacterTemplate : ObjectTemplate
{
	public CharacterTemplate(Hashtable hash) : base(hash)
	{
		m_bObjectType = (byte)OBJECTTYPE.CHARACTER;
	}

	// a standing preview makes only the front-facing stand sprite
	public override void OnStandLoad(string szResource)
	{
		OnStandLoad(szResource, AniState.DRESS_DOWN);
	}
}
