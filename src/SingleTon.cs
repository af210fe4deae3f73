using UnityEngine;

/// <summary>
/// The player's profile, one for the whole game.
/// </summary>
public static class SingleTon
{
	private static MyObject m_pMyChar = null;

	/// <summary>
	/// Made on first use on an object that stays across scenes; it reads the saved profile once.
	/// </summary>
	public static MyObject MyChar
	{
		get
		{
			if (m_pMyChar == null)
			{
				GameObject pGameObject = new GameObject("MyObject");
				Object.DontDestroyOnLoad(pGameObject);
				// set before the load: the load reaches MyChar itself
				m_pMyChar = pGameObject.AddComponent<MyObject>();
				m_pMyChar.OnLoadMyInfo();
			}
			return m_pMyChar;
		}
	}
}
