/*
 * Builds and updates a panel of three ten-segment gauges and a row of ability icons under the
 * parent object given to the constructor, which also loads every texture the panel uses.
 * MakeEmptyGage must run first. It fetches the UI template that MakeAbilityIcon also reuses,
 * creates the three header objects, and fills m_listLife, m_listAtk and m_listRange with segments
 * that ChangeGage later retextures. MakeAbilityIcon fills m_pAbilityIcon, which ChangeIcon then
 * indexes. Destroy removes the gauge headers by name, and DestroyTexture releases the loaded
 * texture arrays through GlobalData.
 */
using UnityEngine;
using System.Collections;

public class AbilityObject
{
	private UITemplate				m_UITemplate;

	private GameObject				m_pLifeGage;
	private GameObject				m_pAtkGage;
	private GameObject				m_pRangeGage;

	private GameObject				pAbility1;
	private GameObject				pAbility2;
	private GameObject				pAbility3;

	private GameObject[]			m_pType;

	private Transform				m_pTransParant;
	
	private Transform[]				m_pTransAbility;

	private ArrayList				m_Listsz;

	private ArrayList				m_listLife;
	private ArrayList				m_listAtk;
	private ArrayList				m_listRange;

	private ArrayList				m_pAbilityIcon;

	private TextureManager			m_pTextureMgr = null;
	/// <summary>
	/// Segment textures: slots 0 to 2 are drawn for segments at or beyond a row's count, and slots
	/// 3 to 5 for segments within it.
	/// </summary>
	private Texture[]				m_pGage;
	/// <summary>
	/// Slots 0 to 2 and 3 to 5 each hold a life, attack and range set; MakeEmptyGage uses only
	/// slots 3 to 5, for the row headers.
	/// </summary>
	private Texture[]				m_pTexType;
	/// <summary>
	/// Thirteen icon textures; ChangeIcon maps icon type n to slot n - 1.
	/// </summary>
	private Texture[]				m_pAbility;
	
	public AbilityObject( GameObject Parant )
	{
		m_pTransParant = Parant.transform;
		OnTextureLoad();
	}
	
	public void Destroy()
	{	
		// Finds each header by the name MakeEmptyGage gave it, and skips headers not yet built.
		// Destroying a header also removes its holder child and the ten segments under it, because
		// Unity destroys children along with their parent.
		if(m_pTransParant.FindChild("Ability-Life"))
		{
			GameObject.Destroy(m_pTransParant.FindChild("Ability-Life").gameObject);
		}
		if(m_pTransParant.FindChild("Ability-Attack"))
		{
			GameObject.Destroy(m_pTransParant.FindChild("Ability-Attack").gameObject);
		}
		if(m_pTransParant.FindChild("Ability-Range"))
		{
			GameObject.Destroy(m_pTransParant.FindChild("Ability-Range").gameObject);
		}
	}
	
	public void DestroyTexture()
	{
		GlobalData.DestroyTexture(m_pGage);
		GlobalData.DestroyTexture(m_pTexType);
		GlobalData.DestroyTexture(m_pAbility);
	}
	
	// 빈 게이지 구성
	public void MakeEmptyGage( byte bSelectPos )
	{
		// Kept in a field because MakeAbilityIcon instantiates from the same template, so
		// MakeAbilityIcon depends on this method having run first.
		m_UITemplate = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate((int)Define.UITYPE.GAGE_UNIT);
		
		Vector3 vPoint1 = new Vector3();
		Vector3 vPoint2 = new Vector3();
		Vector3 vPoint3 = new Vector3();
		// Only 1 and 2 choose a layout, and each stacks the three rows 30 units apart; any other
		// value leaves all three points at the zero vector.
		switch(bSelectPos)
		{
			case 1:
			{
				vPoint1 = new Vector3(292.0f, 497.0f, 4.0f);
				vPoint2 = new Vector3(292.0f, 467.0f, 4.0f);
				vPoint3 = new Vector3(292.0f, 437.0f, 4.0f);
			}break;
			case 2:
			{
				vPoint1 = new Vector3(292.0f, 312.0f, 4.0f);
				vPoint2 = new Vector3(292.0f, 282.0f, 4.0f);
				vPoint3 = new Vector3(292.0f, 252.0f, 4.0f);
			}break;
		}
		// 게이지 만들기 ( 체력 )
		m_pTransAbility = new Transform[3];
		
		pAbility1 = (GameObject)GameObject.Instantiate(m_UITemplate.GetGameObject((int)Define.GAGETYPE.ABILIY_LIFE));
		SizeControl.initObj(pAbility1, vPoint1, 32, 32);
		m_pTransAbility[0] = pAbility1.transform;
		GlobalData.ChangeTexture(pAbility1, m_pTexType[3]);
		pAbility1.name = "Ability-Life";
		pAbility1.transform.parent = m_pTransParant;
		// An empty holder under the header collects the row's segments, so the row moves with its
		// header and is destroyed with it.
		m_pLifeGage = new GameObject("Gage-Life");
		m_pLifeGage.transform.parent = m_pTransAbility[0];
		Transform pTransLife = m_pLifeGage.transform;
		
		pAbility2 = (GameObject)GameObject.Instantiate(m_UITemplate.GetGameObject((int)Define.GAGETYPE.ABILIY_LIFE));
		SizeControl.initObj(pAbility2, vPoint2, 32, 32);
		m_pTransAbility[1] = pAbility2.transform;
		GlobalData.ChangeTexture(pAbility2, m_pTexType[4]);
		pAbility2.name = "Ability-Attack";
		pAbility2.transform.parent = m_pTransParant;
		m_pAtkGage = new GameObject("Gage-Atk");
		m_pAtkGage.transform.parent = m_pTransAbility[1];
		Transform pTransAtk = m_pAtkGage.transform;
		
		pAbility3 = (GameObject)GameObject.Instantiate(m_UITemplate.GetGameObject((int)Define.GAGETYPE.ABILIY_LIFE));
		SizeControl.initObj(pAbility3, vPoint3, 32, 32);
		m_pTransAbility[2] = pAbility3.transform;
		GlobalData.ChangeTexture(pAbility3, m_pTexType[5]);
		pAbility3.name = "Ability-Range";
		pAbility3.transform.parent = m_pTransParant;
		m_pRangeGage = new GameObject("Gage-Range");
		m_pRangeGage.transform.parent = m_pTransAbility[2];
		Transform pTransRange = m_pRangeGage.transform;
		
		m_listLife = new ArrayList();
		m_listAtk = new ArrayList();
		m_listRange = new ArrayList();
		
		int nSize = 8;
		int nType = 0;
		
		// -life
		int nMaxGage = 10;
		for (int nCount = 0; nCount < nMaxGage; nCount++)
		{
			// Integer Random.Range excludes its upper bound, so with nType 0 each segment gets
			// slot 0, 1 or 2 at random; every row therefore starts in the state ChangeGage uses
			// for segments beyond the count.
			byte bType = (byte)Random.Range(0 + nType, 3 + nType);
			GameObject pTemplate = (GameObject)GameObject.Instantiate(m_UITemplate.GetGameObject((int)Define.GAGETYPE.GAGE));
			GlobalData.ChangeTexture(pTemplate, m_pGage[bType]);
			// Segments run to the right of the header at x = header x + 35 + 8 × index, and 3
			// units below it. For example, in layout 1, segment 3 sits at 292 + 35 + 24 = 351.
			SizeControl.initObj(pTemplate, (vPoint1.x) + 35.0f + (nCount * nSize), vPoint1.y - 3, vPoint1.z, 15.0f, 27.0f);
			pTemplate.name = "Gage1";
			m_listLife.Add(pTemplate);
			pTemplate.transform.parent = pTransLife;
		}

		// -attack
		for (int nCount = 0; nCount < nMaxGage; nCount++)
		{
			byte bType = (byte)Random.Range(0 + nType, 3 + nType);
			GameObject pTemplate = (GameObject)GameObject.Instantiate(m_UITemplate.GetGameObject((int)Define.GAGETYPE.GAGE));
			GlobalData.ChangeTexture(pTemplate, m_pGage[bType]);
			SizeControl.initObj(pTemplate, (vPoint2.x) + 35.0f + (nCount * nSize), vPoint2.y - 3, vPoint2.z, 15.0f, 27.0f);
			pTemplate.name = "Gage2";
			m_listAtk.Add(pTemplate);
			pTemplate.transform.parent = pTransAtk;
		}

		// -range
		for (int nCount = 0; nCount < nMaxGage; nCount++)
		{
			byte bType = (byte)Random.Range(0 + nType, 3 + nType);
			GameObject pTemplate = (GameObject)GameObject.Instantiate(m_UITemplate.GetGameObject((int)Define.GAGETYPE.GAGE));
			GlobalData.ChangeTexture(pTemplate, m_pGage[bType]);
			SizeControl.initObj(pTemplate, (vPoint3.x) + 35.0f + (nCount * nSize), vPoint3.y - 3, vPoint3.z, 15.0f, 27.0f);
			pTemplate.name = "Gage3";
			m_listRange.Add(pTemplate);
			pTemplate.transform.parent = pTransRange;
		}
	}
	
	// 보유 능력 게이지 변경 (max 10) [0:life] [1:attack] [2:range] 
	public void ChangeGage(byte[] bGage)
	{
		ArrayList pGageTemplate = new ArrayList();
		for(byte bCount=0;bCount<3;bCount++)
		{
			// 리스트,텍스처 선택
			if(bCount == 0)
			{
				pGageTemplate = m_listLife;
			}
			else if(bCount == 1)
			{
				pGageTemplate = m_listAtk;
			}
			else if(bCount == 2)
			{
				pGageTemplate = m_listRange;
			}
			// 데이터 변경
			int nType = 3;
			// Segments whose index is below bGage[bCount] draw from slots 3 to 5. Once the index
			// reaches the count, nType drops to 0 and stays there for the rest of the row. For a
			// count of 4, segments 0 to 3 use slots 3 to 5 and segments 4 to 9 use slots 0 to 2.
			// Each row holds ten segments, so the loop bound must not exceed ten, and bGage needs
			// at least three entries.
			for (byte bLoop = 0; bLoop < (int)Define.GAGE.MAX; bLoop++)
			{
				if(bGage[bCount] <= bLoop)
				{
					nType = 0;
				}
				// The variant is drawn again on every call, so a segment's texture can change even
				// when its count does not.
				byte bType = (byte)Random.Range(0 + nType, 3 + nType);
				GameObject pTemplate = (GameObject)pGageTemplate[bLoop];
				GlobalData.ChangeTexture(pTemplate, m_pGage[bType]);
			}
		}
	}
	
	// 습득 능력 아이콘 구성 
	public void MakeAbilityIcon( byte bPos = 0 )
	{
		// Each call builds a fresh set of icons and replaces the list; icons made by an earlier
		// call stay under the parent.
		m_pAbilityIcon = new ArrayList();
		
		Vector3 vStartPos = new Vector3(284.0f, 402.0f, 4.0f);
		// A bPos of 0, or any value other than 1 and 2, keeps y at 402.
		if(bPos == 1)
			vStartPos.y = 412.0f;
		if(bPos == 2)
			vStartPos.y = 223.0f;
		
		for (byte bCount=0;bCount<(int)Define.ABILITYSLOT.MAX_SLOT;bCount++)
		{
			GameObject pTemplate = (GameObject)GameObject.Instantiate(m_UITemplate.GetGameObject((int)Define.GAGETYPE.GAGE));
			SizeControl.initObj(pTemplate, vStartPos, 64, 64);
			pTemplate.transform.parent = m_pTransParant;
			// Icons are laid out left to right, 45 units apart.
			vStartPos.x += 45.0f;
			GlobalData.ChangeTexture(pTemplate, GlobalData.g_TexNone);
			m_pAbilityIcon.Add(pTemplate);
		}	
	}
	
	// 습득 능력 아이콘 변경
	public void ChangeIcon(byte[] bIconType)
	{
		// Needs MakeAbilityIcon to have filled m_pAbilityIcon, and bIconType must have at least
		// MAX_SLOT entries. A type of 0 shows g_TexNone, and types 1 to 13 select m_pAbility[type
		// - 1], so type 1 shows the first icon loaded below.
		for(byte bList=0; bList<(int)Define.ABILITYSLOT.MAX_SLOT ; bList++)
		{
			GameObject pTemplate = (GameObject)m_pAbilityIcon[bList];
			if(bIconType[bList] == 0)
			{
				GlobalData.ChangeTexture(pTemplate, GlobalData.g_TexNone);
			}
			else
			{
				GlobalData.ChangeTexture(pTemplate, m_pAbility[bIconType[bList]-1]);
			}
		}
	}
	
	private void OnTextureLoad()
	{
		// Called once from the constructor, so every texture exists before any Make or Change
		// method reads the arrays.
		m_pTextureMgr = new TextureManager("UI/Scene/almanac");
		
		// The slot each segment texture lands in comes from the Define.GAGE values offset by -1
		// and +2; the gauge methods read only slots 0 to 5.
		m_pGage = new Texture2D[9];
		m_pTexType = new Texture2D[6];
		m_pAbility = new Texture2D[13];
		
		// 능력 게이지 텍스처 로드
		m_pGage[(int)Define.GAGE.LEFT - 1] = m_pTextureMgr.GetTexture2D("ui_icon_inven_abill_04.png");
		m_pGage[(int)Define.GAGE.CENTER - 1] = m_pTextureMgr.GetTexture2D("ui_icon_inven_abill_05.png");
		m_pGage[(int)Define.GAGE.RIGHT - 1] = m_pTextureMgr.GetTexture2D("ui_icon_inven_abill_06.png");
		
		m_pGage[(int)Define.GAGE.LEFT + 2] = m_pTextureMgr.GetTexture2D("ui_icon_inven_abill_01.png");
		m_pGage[(int)Define.GAGE.CENTER + 2] = m_pTextureMgr.GetTexture2D("ui_icon_inven_abill_02.png");
		m_pGage[(int)Define.GAGE.RIGHT + 2] = m_pTextureMgr.GetTexture2D("ui_icon_inven_abill_03.png");
		
		// Type 능력 텍스처 로드
		m_pTexType[0] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_abill_life.png");
		m_pTexType[1] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_abill_attack.png");
		m_pTexType[2] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_abill_range.png");
		
		m_pTexType[3] = m_pTextureMgr.GetTexture2D("ui_icon_inven_abill_life.png");
		m_pTexType[4] = m_pTextureMgr.GetTexture2D("ui_icon_inven_abill_attack.png");
		m_pTexType[5] = m_pTextureMgr.GetTexture2D("ui_icon_inven_abill_range.png");
		
		// 보유 능력 텍스처 로드
		m_pAbility[0] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_defense.png");
		m_pAbility[1] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_fix.png");
		m_pAbility[2] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_move.png");
		m_pAbility[3] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_arc.png");
		m_pAbility[4] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_direct.png");
		m_pAbility[5] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_shortatk.png");
		m_pAbility[6] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_explosion.png");
		m_pAbility[7] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_stun.png");
		m_pAbility[8] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_work.png");
		m_pAbility[9] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_plant.png");
		m_pAbility[10] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_slow.png");
		m_pAbility[11] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_magic.png");
		m_pAbility[12] = m_pTextureMgr.GetTexture2D("ui_icon_almanac_atb_statue.png");
		
		m_pTextureMgr.UnloadUnusedAssets();
	}
	
}
