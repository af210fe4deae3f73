/*
 * Creates skill buttons under one "SkillContainer" GameObject, gives each the first five textures
 * and a running index, and keeps them in a list. OnSelectSkill returns the first skill that
 * reports a click at the given point, or null if none does.
 */
using UnityEngine;
using System.Collections;

public class SkillObjectMgr
{
	public GameObject	m_pContainer;
	public ArrayList	m_listMagic;
	public SkillObject 	m_pSkillObject;

	private int 		m_nSkillCount;
	private Texture[] 	m_SkillTexure;

	public SkillObjectMgr()
	{
		m_pContainer 	= new GameObject("SkillContainer");
		m_listMagic 	= new ArrayList();
		m_SkillTexure 	= new Texture[5];
		m_nSkillCount = 0;
	}

	public void SetSkillTexture(Texture[] pTextures)
	{
		// The array is stored as given, not copied, and MakeSkill reads indices 0 to 4, so it
		// needs at least five entries.
		m_SkillTexure = pTextures;
	}

	public SkillObject MakeSkill(byte bType, Vector3 vPos, Vector2 vScale, float fCoolTime)
	{
		m_pSkillObject = new SkillObject(m_pContainer);
		for(byte i=0; i<5; i++)
			m_pSkillObject.AddTexture(i, m_SkillTexure[i]);

		SkillObject pSkillObject = m_pSkillObject.MakeSkill(bType, vPos, vScale, fCoolTime, m_nSkillCount);
		// The list holds the SkillObject built here, which may not be the object MakeSkill
		// returns; OnSelectSkill tests the entries in this list.
		m_listMagic.Add(m_pSkillObject);
		m_pSkillObject = null;

		m_nSkillCount++;
		return pSkillObject;
	}

	public SkillObject OnSelectSkill(Vector2 vPos)
	{
		for(int i=0; i<m_nSkillCount; i++)
		{
			SkillObject pSkillObject = (SkillObject)m_listMagic[i];
			if(pSkillObject.ClickSkill(vPos))
			{
				return pSkillObject;
			}
		}
		return null;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
