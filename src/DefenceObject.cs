/*
 * Binds a Defence to a Unity scene object: while the game is playing it advances the Defence each
 * physics step, and on removal it detaches the Defence from its map before destroying the object.
 */
using UnityEngine;

public class DefenceObject : MonoBehaviour 
{
	public Defence 		m_pDefence;
	
	//-----------------------------------------------
	public DefenceObject()
	{		
	}
	//-----------------------------------------------
	public Defence GetDefence()
	{
		return m_pDefence;
	}
	//-----------------------------------------------
	void Start () 
	{
	}
	//-----------------------------------------------
	void Update () 
	{
	}
	//-----------------------------------------------
	void FixedUpdate()
	{
		if( !GlobalData.g_flagPlaying )
			return;
		
		// Checked because OnRemoveObject sets the reference to null.
		if( m_pDefence != null )
			m_pDefence.OnUpdate( Time.deltaTime );
	}
	//-----------------------------------------------
	public void OnRemoveObject( float fDelayTime = 0.01f )
	{
		if( m_pDefence != null )
		{
			m_pDefence.OnRemoveIdleEffect();
			
			if( m_pDefence.m_pMapObject != null )
				m_pDefence.m_pMapObject.RemovePlayObject( m_pDefence );
			m_pDefence = null;
		}
		DestroyImmediate( gameObject );
	}
}
