/*
 * Drives one skill button: a prefab instance whose four materials show its state through textures,
 * a screen rect for hit tests, and a shade child carrying a CoolTimeObject when the skill is used.
 * AddTexture must fill the texture slots and MakeSkill must create the instance before any method
 * that reads m_pGameObject is called. Material 3 is an overlay that holds g_TexNone when nothing
 * is shown.
 */
using UnityEngine;

public class SkillObject {
	public GameObject m_pParentObject;
	public GameObject m_pGameObject;
	GameObject m_pPrefab;
	GameObject m_pSelectPrefab;
	Texture[] m_SkillTexure;
	bool[]	m_flagMagicOn;
	public float m_fCoolTime;
	private bool m_flagCanUse;
	private bool m_flagSelected;
	Rect m_pRect;
	int m_nSkillNum;
	Vector3 m_vPos;
	Vector2 m_vScale;
	public byte m_bType;//0 - 없음, 1 - 탈출, 2 - 번개, 3 - 운석, 4 - 속도증가, 5 - 힘증가
	private bool m_flagOpen;
	
	public SkillObject(GameObject pGameObject)
	{
		m_pParentObject = pGameObject;
		m_pPrefab = (GameObject)Resources.Load("UI/Prefab/SkillObject");
		m_pSelectPrefab = (GameObject)Resources.Load("UI/Prefab/SkillSelect");
		m_fCoolTime = 0;
		m_flagCanUse = true;
		m_flagSelected = false;
		m_SkillTexure = new Texture[5];
		m_flagOpen = false;
	}

	/// <summary>
	/// bType is an index into a five-entry array, so only 0 to 4 are valid.
	/// </summary>
	public void AddTexture(byte bType, Texture pTexture){
		m_SkillTexure[bType] = pTexture;
	}

	/// <summary>
	/// Resetting m_flagOpen makes ClickSkill reject every later click even before a new rect is
	/// set.
	/// </summary>
	public void DestroySkill(){
		m_pRect = new Rect();
		Object.Destroy(m_pGameObject);
		m_flagOpen = false;
	}

	/// <summary>
	/// When closed, the passed texture goes on overlay material 3 and clicks are ignored; when
	/// open, the overlay is cleared.
	/// </summary>
	public void SetOpen(bool flagSet, Texture pTexture){
		m_flagOpen = flagSet;

		if(m_flagOpen){
			Material[] pMaterials = m_pGameObject.renderer.materials;
			pMaterials[0].mainTexture = m_SkillTexure[0];
			pMaterials[1].mainTexture = m_SkillTexure[1];
			pMaterials[2].mainTexture = m_SkillTexure[2];
			pMaterials[3].mainTexture = GlobalData.g_TexNone;
			m_pGameObject.renderer.materials = pMaterials;
		}else{
			Material[] pMaterials = m_pGameObject.renderer.materials;
			pMaterials[0].mainTexture = m_SkillTexure[0];
			pMaterials[1].mainTexture = m_SkillTexure[1];
			pMaterials[2].mainTexture = m_SkillTexure[2];
			pMaterials[3].mainTexture = pTexture;
			m_pGameObject.renderer.materials = pMaterials;
		}
	}

	/// <summary>
	/// m_flagOpen is not set here, so the button stays unclickable until SetOpen(true). Types 1 to
	/// 3 get a fixed object name and other types keep the prefab clone name. The hit rect uses
	/// vPos.y minus the height as its y value. Returns this so calls can be chained.
	/// </summary>
	public SkillObject MakeSkill(byte bType, Vector3 vPos, Vector2 vScale, float fCoolTime, int nSkillNum){
		m_bType = bType;
		m_vPos = vPos;
		m_vScale = vScale;
		m_pGameObject = (GameObject)Object.Instantiate(m_pPrefab);
		SizeControl.initObj(m_pGameObject, m_vPos, m_vScale);
		Material[] pMaterials = m_pGameObject.renderer.materials;
		m_nSkillNum = nSkillNum;
		pMaterials[0].mainTexture = m_SkillTexure[0];
		pMaterials[1].mainTexture = m_SkillTexure[1];
		pMaterials[2].mainTexture = m_SkillTexure[2];
		pMaterials[3].mainTexture = GlobalData.g_TexNone;
		m_pGameObject.renderer.materials = pMaterials;
		switch(bType){
		case 1: m_pGameObject.name = "BackHome"; break;
		case 2: m_pGameObject.name = "Thunder"; break;
		case 3: m_pGameObject.name = "Meteor"; break;
		}
		m_pGameObject.transform.parent = m_pParentObject.transform;
		m_fCoolTime = fCoolTime;
		m_flagCanUse = true;
		m_pRect = SizeControl.GetWorldRect(vPos.x, vPos.y - vScale.y, vScale.x, vScale.y);

		return this;	
	}

	public void InitSkill(){
		Material[] pMaterials = m_pGameObject.renderer.materials;
		pMaterials[0].mainTexture = m_SkillTexure[0];
		pMaterials[1].mainTexture = m_SkillTexure[1];
		pMaterials[2].mainTexture = m_SkillTexure[2];
		pMaterials[3].mainTexture = GlobalData.g_TexNone;
		m_pGameObject.renderer.materials = pMaterials;
		m_flagSelected = false;
	}

	/// <summary>
	/// Toggles selection and returns the new state: the first hit shows texture 4 and returns true,
	/// the second clears it and returns false. Misses, closed buttons and skills in use return
	/// false.
	/// </summary>
	public bool ClickSkill(Vector2 vPos)	
	{
		if(!m_flagOpen)
			return false;

		if(!m_flagCanUse)
			return false;
		if(m_pRect.Contains(vPos))
		{

			Material[] pMaterials = m_pGameObject.renderer.materials;
			if(m_flagSelected){
				pMaterials[3].mainTexture = GlobalData.g_TexNone;
				m_pGameObject.renderer.materials = pMaterials;
				m_flagSelected = false;
			}else{
				pMaterials[3].mainTexture = m_SkillTexure[4];
				m_pGameObject.renderer.materials = pMaterials;
				m_flagSelected = true;
			}
			return m_flagSelected;
		}
		return false;
	}

	/// <summary>
	/// Undoes OnUseSkill's texture changes and makes the skill usable again.
	/// </summary>
	public void DisableSkill(){
		Material[] pMaterials = m_pGameObject.renderer.materials;
		pMaterials[2].mainTexture = m_SkillTexure[2];
		pMaterials[3].mainTexture = GlobalData.g_TexNone;
		m_pGameObject.renderer.materials = pMaterials;
		m_flagSelected = false;
		m_flagCanUse = true;
	}

	public void EnableSkill(){
	}

	/// <summary>
	/// Blocks clicks until DisableSkill runs. The shade sits 0.1 nearer on z; its textures change
	/// only for a non-zero cool time. CoolTimeObject gets ID 10 plus the skill number, so skill 2
	/// gives 12, and parenting to the button means destroying the button removes the shade.
	/// </summary>
	public void OnUseSkill(GameObject pControlObject)
	{
		m_flagCanUse = false;
		Material[] pMaterials = m_pGameObject.renderer.materials;
		pMaterials[2].mainTexture = m_SkillTexure[3];
		pMaterials[3].mainTexture = m_SkillTexure[0];
		m_pGameObject.renderer.materials = pMaterials;
		Vector3 vPos = m_vPos;
		vPos.z -= 0.1f;
		GameObject pSkillShadeObject = (GameObject)Object.Instantiate(m_pSelectPrefab);
		pSkillShadeObject.name = m_pGameObject.name + "Shade";
		SizeControl.initObj(pSkillShadeObject, vPos, m_vScale);
		if(m_fCoolTime != 0)
		{
			GlobalData.ChangeTexture(pSkillShadeObject, m_SkillTexure[0], 0);
			GlobalData.ChangeTexture(pSkillShadeObject, m_SkillTexure[3], 1);
		}
		CoolTimeObject pCoolTimeObject = pSkillShadeObject.AddComponent<CoolTimeObject>();
		if(pCoolTimeObject != null)
		{
			pCoolTimeObject.Setup(pControlObject, (byte)(10 + m_nSkillNum), m_fCoolTime);
		}
		pSkillShadeObject.transform.parent = m_pGameObject.transform;
	}
}
