/*
 * Holds the shared state of an object on the play field: its GameObject and transform, type and
 * ids, AI status, hit box, the stone it stands on, hp bar and effect ids. The hit box is sized
 * once from the renderer, and GetPosition, IsHitted and DrawRect all measure it around the
 * transform position plus m_vCenterOffset. SetStone must run before OnBackStone and
 * IsStonePosition, because both read m_pStone. Damage, sounds and effects are sent to m_pMapObject
 * and GlobalData, and OnDamage also shrinks the hp bar.
 */
using UnityEngine;

public class BaseObject  
{
	public GameObject	m_pGameObject;
	public ShadowObject	m_pShadowObject;
	public MapObject   	m_pMapObject;
	public byte			m_bType;
	public byte			m_bKind;
	public uint   		m_dwID;
	/// <summary>
	/// Starts empty rather than null, so code that reads the name before one is set gets "".
	/// </summary>
	public string 		m_szName = string.Empty;
	/// <summary>
	/// Only the width and height are used as a size; SetRect always puts the origin at zero, and
	/// the box is centred on the object at test time.
	/// </summary>
	public Rect   		m_Rect;
	public ushort 		m_wAIStatus;
	public ushort 		m_wPrevAIStatus;
	public float		m_fCurAITime;
	/// <summary>
	/// Defaults here apply to both constructors, since neither constructor sets them.
	/// </summary>
	public float		m_fAITime = 1.0f;
	public bool	   		m_flagStartAI;
	public bool	   		m_flagCickOut;
	public BaseInfo	   	m_BaseInfo;
	public DNSpriteManager m_pSpriteManager;
	public RSSoundMgr   m_pSoundMgr;
	public Material	   	m_pHitEffectMaterial;
	public MiniMapObject	m_Dot;
	public Vector3		m_vCenterOffset = Vector3.zero;
	public Stone		m_pStone;
	public Stone		m_pTargetStone;
	public ushort 		m_wAttackEffectID;
	public ushort 		m_wHitEffectID;
	public ushort 		m_wIdleEffectID;
	public GameObject	m_pHpBarObject;
	public Vector3 		m_vHpBarLocalScale;
	public Vector3 		m_vHpBarPos;
	public Bounds 		m_InitBoundHpBar;
	public bool	  		m_flagAction;
	public float 		m_fActionTime = 1.0f;
	public float 		m_fCurActionTime;
	public bool 		m_flagPreview;
	public RSEffect 	m_pStunEffect;
	public Transform	m_pObjectTransform;

	public float 		m_fIceTime = 500;

	// Object types in m_bType, the values of ObjectType.
	public enum OBJECTTYPE { CHARACTER = 1, MONSTER = 2, DEFENCE = 3, RESOURCE = 4 }
	// Object types in a template's m_bObjectType.
	public enum OBJECT_TYPE { OT_COCOS = 1, OT_MONSTER = 2, OT_DEFENCE = 3 }
	// The stand a preview shows: stand sprite 1.
	public enum STATUS { STATUS_ID = 1 }
	// Monster AI states. STAND is READY, so a standing monster chooses again; DIE is AI_STATUS.AS_DIE.
	public const ushort AISTATUS_READY = 0, AISTATUS_STAND = 0, AISTATUS_MOVE = 1, AISTATUS_ATTACK = 2, AISTATUS_HITTED = 4,
		AISTATUS_DIE = (ushort)AI_STATUS.AS_DIE, AISTATUS_KICKOUT = 0x10, AISTATUS_BURN = 0x80, AISTATUS_GOTOHOUSE = 0x100;
	// King attacks, also the attack sprite (20 + type); two apart, as the low-hp sprite is one more.
	// HEAD is not 1, the type a monster starts with.
	public const byte KINGATTACK_NORMAL = 0, KINGATTACK_HAND = 1, KINGATTACK_HEAD = 3, KINGATTACK_NORMALSTONE = 5;
	// Sprite id bases, as AnimationID.
	public const ushort SPRT_STOPID = 0, SPRT_MOVEID = 10, SPRT_ATTACKID = 20, SPRT_HITID = 30, SPRT_DIEID = 40, SPRT_BURNNINGID = 90;

	/// <summary>
	/// Builds an object with no GameObject: the transform stays null, so SetRect is not called and
	/// m_Rect keeps its zero default, and the AI status is 0 rather than AS_IDLE.
	/// </summary>
	public BaseObject()
	{
		m_pGameObject 						= null;
		m_pObjectTransform 			
			= null;
		m_dwID 						= 0;
		m_bType 					= 0;
		m_bKind 					= 0;
		m_pSpriteManager 			= new DNSpriteManager();
		m_pSpriteManager.m_bType 	= (byte)SPRITE_TYPE.BODY;
		m_pSoundMgr					= new RSSoundMgr(null);
		m_wAIStatus 				= 0;
		m_wAttackEffectID			= 0;
		m_wHitEffectID				= 0;
		m_wIdleEffectID				= 0;
	}

	public BaseObject(GameObject pGameObject)
	{
		m_pGameObject 				= pGameObject;
		m_pObjectTransform			= pGameObject.transform;
		m_dwID 						= 0;
		m_bType 					= 0;
		m_bKind						= 0;
		m_pSpriteManager 			= new DNSpriteManager();
		m_pSpriteManager.m_bType 	= (byte)SPRITE_TYPE.BODY;
		// The sound manager is tied to this GameObject here, while the empty constructor passes
		// null.
		m_pSoundMgr					= new RSSoundMgr(m_pGameObject);
		m_wAIStatus 				= (ushort)AI_STATUS.AS_IDLE;
		// The arguments do not set the size; SetRect reads it from the renderer bounds, so the
		// transform must be set on the line above first.
		SetRect(100, 100);
		m_wAttackEffectID			= 0;
		m_wHitEffectID				= 0;
		m_wIdleEffectID				= 0;
	}

	public void SetPlay(bool flagStartAI = true)
	{
		m_flagStartAI 				= flagStartAI;
	}

	/// <summary>
	/// SetPause(true) clears m_flagStartAI and SetPause(false) sets it, the reverse of SetPlay.
	/// </summary>
	public void SetPause(bool flagStartAI = true)
	{	
		m_flagStartAI 				= !flagStartAI;
	}
	public void SetAction (float fTime = 10.0f) 
	{
		m_flagAction = true;
		m_fActionTime = fTime;
	}

	/// <summary>
	/// Neither argument is read: width and height come from the renderer bounds, or are 2.5 by 2.5
	/// when there is no renderer.
	/// </summary>
	public void SetRect(float fPiexelWidth, float fPiexelHeight)
	{
		float 	fX, fY;
		float 	fWidth, fHeight;
		fX 		= 0.0f;
		fY 		= 0.0f; 
		
		if(m_pObjectTransform.renderer == null)
		{
			fWidth = 2.5f;
			fHeight = 2.5f;
		}
		else
		{
			Bounds bound  = m_pObjectTransform.renderer.bounds;
			fWidth 			= bound.size.x;
			fHeight 		= bound.size.y;
		}
		m_Rect 				= new Rect(fX, fY, fWidth, fHeight);
	}

	public virtual void OnUpdate(float fDeltaTime)
	{
	}

	/// <summary>
	/// Moves the object onto the front stone, placed by GlobalData.FixObjectPosition for this id
	/// but keeping the current z. It then moves its entry from the current stone's list to the
	/// front stone's list; m_pStone itself is not reassigned here. Nothing happens when there is no
	/// front stone.
	/// </summary>
	public void OnBackStone() {	
		
		if (m_pStone.m_pFrontStone == null)
			return;

		Vector3 vPos =  m_pStone.m_pFrontStone.GetPosition();
		vPos = GlobalData.FixObjectPosition((ushort)m_dwID, vPos);

		vPos.z = m_pObjectTransform.position.z;
		m_pObjectTransform.position = vPos;
		
		m_pStone.RemovePlayObject(this);			
		m_pStone.m_pFrontStone.AddPlayObject(this);			
	}

	public void SetStone(Stone pStone)
	{	
		// m_pStone is stored before any check, so even an obstacle monster that returns early
		// still records its stone.
		m_pStone		= pStone;
		if(pStone != null)
		{
			byte  bStoneNumber 		= m_pStone.m_bStoneNumber;
			Vector3 vPos 			= m_pObjectTransform.position;

			// 몬스터 타입인 경우만
			if(m_bType == (byte)OT_KIND.OT_MONSTER)
			{
				if (((Monster)this).IsObstacleMonster()==true) 
					return;	// 장애물은 바닥타일에 종속되지 않기 때문에 리턴
				

			}

			switch (m_pStone.m_pStoneLine.m_bLineNumber)
			{
				
					case 0:
					vPos.z = -3.25f;
					break;
					
					case 1:					
					vPos.z = -3.2f;
					break;
					
					case 2:						
					vPos.z = -3.15f;
					break;

					case 3:						
					vPos.z = -3.1f;
					break;

					case 4:						
					vPos.z = -3.00f;
					break;
					
					default:
					break;
			}

			// add z-offset by unit type
			switch (m_bType)
			{
				case (byte)OT_KIND.OT_CHARACTER:
					vPos.z -= 0.01f;
					break;
				case (byte)OT_KIND.OT_MONSTER:
					vPos.z -= 0.01f;
					break;
				case (byte)OT_KIND.OT_GATE:
					break;
			}

			// Id 117 replaces the z outright with -4.9, whatever the line and type offsets gave.
			if (m_dwID == 117) 
			{
				vPos.z = -4.9f;
			}

			if (m_dwID == 121)
			{
				vPos.z -= 0.02f;
			}

			if(m_dwID == 102 ||
			   m_dwID == 105 ||
			   m_dwID == 108 ||
			   m_dwID == 111 ||
			   m_dwID == 114 ||
			   m_dwID == 120) 
			{
				vPos.z -= 0.01f;
			}
			
			m_pObjectTransform.position = vPos;

			if (m_Dot != null)
			{
				// The mini-map dot always takes its row from the stone number, but it only takes a
				// column from it for defence objects.
				m_Dot.ResetPositionY(bStoneNumber);
				
				if (m_bType == (byte)ObjectType.Defence)
				{
					m_Dot.ResetPositionX(bStoneNumber);
				}
			}
		}
	}

	/// <summary>
	/// Returns the centre (transform position plus m_vCenterOffset), shifted to the chosen pivot by
	/// half the hit box. With the 2.5 fallback height, PP_BOTTOM gives y - 1.25. PP_LEFT gives x -
	/// 1.25 and y + 2.5 / 2.5 = y + 1.0. Any other value returns the centre. With no GameObject it
	/// returns the zero vector.
	/// </summary>
	public Vector3 GetPosition(byte bAlign = ((byte)PIVOT_POINT.PP_BOTTOM)) {
		
		if(m_pGameObject == null)
		{
			return new Vector3();
		}

		Vector3 	vPos;
		vPos 				= m_pObjectTransform.position + m_vCenterOffset;

		switch (bAlign)
		{
			case (byte)PIVOT_POINT.PP_TOP :
				vPos.y += m_Rect.height / 2.0f; 
				break;
				
			case (byte)PIVOT_POINT.PP_LEFT :
				vPos.x -= m_Rect.width / 2.0f;
				vPos.y += m_Rect.height / 2.5f;
				break;
			
			case (byte)PIVOT_POINT.PP_RIGHT :
				vPos.x += m_Rect.width / 2.0f;
				break;
				
			case (byte)PIVOT_POINT.PP_BOTTOM :
				vPos.y -= m_Rect.height / 2.0f; 
				break;
			
			default :
				break;
		}
		
		return vPos;
	}

	/// <summary>
	/// Only the four corners of rect are tested: it counts as a hit when at least one corner lies
	/// inside the object's box, which is centred like GetPosition. A dead object never counts as
	/// hit.
	/// </summary>
	public bool IsHitted(Rect rect)
	{
		if(IsDie())
		{
			return false;
		}

		float fX 				= m_pObjectTransform.position.x + m_vCenterOffset.x;
		float fY 				= m_pObjectTransform.position.y + m_vCenterOffset.y;

		Rect   ObjRect			= new Rect(fX - m_Rect.width / 2.0f, fY - m_Rect.height / 2.0f, 
										   m_Rect.width, m_Rect.height);
		
		Vector2[] vVertex 		= new Vector2[4];
		vVertex[0] 				= new Vector2(rect.xMin,                 rect.yMin);
		vVertex[1] 				= new Vector2(rect.xMin,                 rect.yMin + rect.height);
		vVertex[2] 				= new Vector2(rect.xMin + rect.width,    rect.yMin);
		vVertex[3] 				= new Vector2(rect.xMin + rect.width,    rect.yMin + rect.height);

		for(int i=0; i<4; i++)
		{
			if (ObjRect.Contains(vVertex[i]))
			{
				return true;
			}
		}
		return false;
	}

	public bool IsHitted(Vector2 vPos)
	{
		if(IsDie())
		{
			return false;
		}
		float fX 					= m_pObjectTransform.position.x + m_vCenterOffset.x;
		float fY 					= m_pObjectTransform.position.y + m_vCenterOffset.y;
		Rect   ObjRect				= new Rect(fX - m_Rect.width / 2.0f, 
											   fY - m_Rect.height / 2.0f, 
											   m_Rect.width, 
											   m_Rect.height);

		if (ObjRect.Contains(vPos))
		{
			return true;					   
		}
		
		return false;
	}

	/// <summary>
	/// An AS_DIE status counts as dead before m_BaseInfo is checked, so m_BaseInfo is only read
	/// when the status is something else.
	/// </summary>
	public bool IsDie()
	{
		if (m_wAIStatus == (ushort)AI_STATUS.AS_DIE)
		{
			return true;
		}			
		return m_BaseInfo.IsDie();
	}
	/// <summary>
	/// With no BaseInfo it returns false silently. Otherwise a hit sound plays first, using index
	/// 2, 3 or 4 because the int Range excludes its maximum. If there is no map object it returns
	/// false and no damage is applied. The return value is BaseInfo's dead flag.
	/// </summary>
	public virtual bool OnDamage(float fDamage, BaseObject pAttacker = null) 
	{
		if (m_BaseInfo == null)
		{
			return false;
		}

		int nSoundIndex = UnityEngine.Random.Range (2, 5);
		GlobalData.OnFXSoundPlay((ushort)nSoundIndex, m_pGameObject, 0.6f);

		if(m_pMapObject == null) 
			return false;

		// Fraction of full hp this hit removes, e.g. 10 damage against a maximum of 100 gives 0.1;
		// the hp bar uses it to shift its position.
		float fDivHp 			= fDamage / m_BaseInfo.m_fHpMax;
		bool  flagDead 			= m_BaseInfo.OnDamage(fDamage, true);
		OnDisplayHpBar(m_BaseInfo.m_fHpRatio, fDivHp);
			
		return flagDead;
	}
	
	
	// 바닥타일 밟는 소리 처리
	public void OnPlaySpawnSound(ushort wRefID, byte bType = ((byte)OT_KIND.OT_CHARACTER))
	{
		// Previews stay silent.
		if (m_flagPreview == true)
			return;

		if(bType == (byte)OT_KIND.OT_CHARACTER)
		{
			// Range(1, 101) returns 1 to 100, so the config value works as a percentage: a value
			// of 30 lets the sound play for about 30 of every 100 spawns.
			int i = UnityEngine.Random.Range (1, 101);
			
			if (i > GameConfig.GetCocoSpawnSound ()) return;
			
			// Character ids not listed here play sound 997 at full volume.
			switch (wRefID)
			{
			// 뱅뱅이 걸음
			case 1:
			case 2:
			case 3:
				GlobalData.OnFXSoundPlay (997, m_pGameObject, 0.6f);
				GlobalData.OnFXSoundPlay (5, m_pGameObject, 0.6f);
				break;
			case 4:
			case 5:
			case 6:
				GlobalData.OnFXSoundPlay (10, m_pGameObject, 0.6f);
				break;
			// 이글이 걸음
			case 7:
			case 8:
			case 9:
				GlobalData.OnFXSoundPlay (15, m_pGameObject, 0.6f);
				break;
			// 포도 걸음
			case 10:
			case 11:
			case 12:
				GlobalData.OnFXSoundPlay (20, m_pGameObject, 0.6f);
				break;
			default:
				GlobalData.OnFXSoundPlay (997, m_pGameObject, 1.0f);
				break;
			}
		}
		else if(bType == (byte)OT_KIND.OT_MONSTER)
		{
			int i = UnityEngine.Random.Range (1, 101);
			
			if (i > GameConfig.GetDinoSpawnSound ()) return;
			
			// Monster ids not listed here play nothing. Ids 102, 105, 108, 111 and 114 also play
			// sound 131 before their group's sound.
			switch (wRefID)
			{
				// 초급
			case 100:
			case 101:
				GlobalData.OnFXSoundPlay (100, m_pGameObject, 0.6f);
				break;
			case 102:
				GlobalData.OnFXSoundPlay (131, m_pGameObject, 1.0f);
				GlobalData.OnFXSoundPlay (100, m_pGameObject, 0.6f);
				break;
				// 중급
			case 103:
			case 104:
				GlobalData.OnFXSoundPlay (105, m_pGameObject, 0.6f);
				break;
			case 105:
				GlobalData.OnFXSoundPlay (131, m_pGameObject, 1.0f);
				GlobalData.OnFXSoundPlay (105, m_pGameObject, 0.6f);
				break;
				// 고급
			case 106:
			case 107:
				GlobalData.OnFXSoundPlay (110, m_pGameObject, 0.6f);
				break;
			case 108:
				GlobalData.OnFXSoundPlay (131, m_pGameObject, 1.0f);
				GlobalData.OnFXSoundPlay (110, m_pGameObject, 0.6f);
				break;
				// 진노아의 걸음
			case 109:
			case 110:
				GlobalData.OnFXSoundPlay (115, m_pGameObject, 0.6f);
				break;
			case 111:
				GlobalData.OnFXSoundPlay (131, m_pGameObject, 1.0f);
				GlobalData.OnFXSoundPlay (115, m_pGameObject, 0.6f);
				break;
				// 고대룡의 걸음
			case 112:
			case 113:
				GlobalData.OnFXSoundPlay (120, m_pGameObject, 0.6f);
				break;
			case 114:
				GlobalData.OnFXSoundPlay (131, m_pGameObject, 1.0f);
				GlobalData.OnFXSoundPlay (120, m_pGameObject, 0.8f);
				break;
				// 폭탄
			case 115:
				GlobalData.OnFXSoundPlay (125, m_pGameObject, 0.6f);
				break;
				// 불독
			case 116:
				GlobalData.OnFXSoundPlay (125, m_pGameObject, 0.6f);
				break;
				// 망토
			case 117:
				GlobalData.OnFXSoundPlay (199, m_pGameObject, 1.0f);
				GlobalData.OnFXSoundPlay (126, m_pGameObject, 0.7f);
				break;
				// 호박
			case 118:
				GlobalData.OnFXSoundPlay (130, m_pGameObject, 0.6f);
				break;
			case 119:
				GlobalData.OnFXSoundPlay (130, m_pGameObject, 0.6f);
				break;
				// 특수몹
			case 120:
				GlobalData.OnFXSoundPlay (200, m_pGameObject, 0.6f);
				break;
				// 고속몬스터
			case 121:
				GlobalData.OnFXSoundPlay (1010, m_pGameObject, 0.4f);
				break;
			}
		}
	}

	public void  OnAddTouch()
	{
	}

	/// <summary>
	/// A ref id of 0 means no effect; the effect is only added when there is both a map object and
	/// a target.
	/// </summary>
	public void HitTargetEffect(ushort wRefID, GameObject pTargetObject, ushort wUnitID=0)
	{
		if (wRefID == 0) return;

		if(m_pMapObject != null && pTargetObject != null)
		{
			m_pMapObject.OnAddEffect(wRefID, pTargetObject, wUnitID);
		}
	}

	public void OnAddEffect(ushort wRefID, Vector3 vPos) {
		
		if (wRefID == 0) return;
		
		if(m_pMapObject != null)
		{
			// Only the latest effect of id 27 or 28 is kept in m_pStunEffect, and its object is
			// renamed "Stun"; any other effect is not kept.
			if (wRefID == 27 || wRefID == 28 )
			{
				m_pStunEffect = m_pMapObject.OnAddEffect(wRefID, vPos, null);
				m_pStunEffect.m_pEffectObject.name = "Stun";
			}
			else
			{
				m_pMapObject.OnAddEffect(wRefID, vPos, null);
			}
		}
	}

	public void OnAddEffect(ushort wRefID, GameObject pTargetObject) {
		
		if (wRefID == 0) return;
		
		if(m_pMapObject != null && pTargetObject != null)
		{
			if (wRefID == 27 || wRefID == 28 )
			{
				m_pStunEffect = m_pMapObject.OnAddEffect(wRefID, pTargetObject);
				m_pStunEffect.m_pEffectObject.name = "Stun";
			}
			else
			{
				m_pMapObject.OnAddEffect(wRefID, pTargetObject);
			}
		}
	}

	/// <summary>
	/// Draws the hit box edges as four red debug lines, 0.1 nearer in z than the object, for use in
	/// the editor.
	/// </summary>
	public void DrawRect()
	{
		if(m_pObjectTransform == null)
		{
			return;
		}
		Vector3 vPos    				= m_pObjectTransform.position + m_vCenterOffset;
		vPos.z -= 0.1f;

		Vector3 vV1 					= vPos;
		Vector3 vV2 					= vPos;
		vV1.x 							= vPos.x - m_Rect.width / 2; 
		vV1.y 							= vPos.y - m_Rect.height / 2;
		vV2.x 							= vPos.x + m_Rect.width / 2; 
		vV2.y 							= vPos.y - m_Rect.height / 2;	
		Debug.DrawLine(vV1, vV2, Color.red);

		vV1.x 							= vPos.x - m_Rect.width / 2; 
		vV1.y 							= vPos.y + m_Rect.height / 2;
		vV2.x 							= vPos.x + m_Rect.width / 2; 
		vV2.y 							= vPos.y + m_Rect.height / 2;	
		Debug.DrawLine(vV1, vV2, Color.red);

		vV1.x 							= vPos.x - m_Rect.width / 2; 
		vV1.y 							= vPos.y - m_Rect.height / 2;
		vV2.x 							= vPos.x - m_Rect.width / 2; 
		vV2.y 							= vPos.y + m_Rect.height / 2;	
		Debug.DrawLine(vV1, vV2, Color.red);

		vV1.x 							= vPos.x + m_Rect.width / 2; 
		vV1.y 							= vPos.y - m_Rect.height / 2;
		vV2.x 							= vPos.x + m_Rect.width / 2; 
		vV2.y 							= vPos.y + m_Rect.height / 2;	
		Debug.DrawLine(vV1, vV2, Color.red);
	}

	public bool IsStonePosition()
	{
		// The object counts as on its stone while its x is within 4 units of the stone's x, e.g.
		// stone x 10 and object x 13.5 gives true.
		if ( Mathf.Abs(m_pStone.GetPosition().x - m_pObjectTransform.position.x) > 4.0f)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Scales the bar's x to fRatio of its initial scale, then moves it left by half the width
	/// lost. With an initial bound width of 2 and fDiffRatio 0.1, the bar moves 0.1 left, so a bar
	/// scaled about its centre keeps its left end in place.
	/// </summary>
	public void OnDisplayHpBar(float fRatio, float fDiffRatio)
	{
		if(m_pHpBarObject == null)
		{
			return;
		}
		Vector3 	vPos 			= m_pHpBarObject.transform.position;
		Vector3 	pScale 			= m_pHpBarObject.transform.localScale;
		pScale.x 					= m_vHpBarLocalScale.x * fRatio;
		m_pHpBarObject.transform.localScale = pScale;
		vPos.x						= vPos.x - m_InitBoundHpBar.size.x * (fDiffRatio) / 2.0f;
		m_pHpBarObject.transform.position = vPos;
	}

	public bool IsBackStoneMoveType()
	{
		// This switches on the BaseInfo id, not on m_dwID. It returns true only for the ids
		// listed, and false for every other id.
		switch (m_BaseInfo.m_dwID)
		{
		case 336:
		case 337:
		case 338:
		case 339:
		case 340:
		case 341:
		case 345:
		case 346:
		case 347:
		
		case 4: 	// 코코 갑옷
		case 5:		// 코코 뱅뱅이 투구
		case 6:		// 코코 이글이 투구
		case 7:		// 코코 포도 투구	   
		
		case 8:		// 코코 방패
		case 9:		// 코코 곡괭이
		case 10:	// 코코 망치
		
		case 11:	// 코코 우산 무기
		case 12:	// 코코 우산의 자루 무기
		
		case 303:
		case 304:
		case 305:
		case 306:
		case 307:
		case 308:
		case 309:
		case 310:
		case 311:
		{
			return true;
		}	
		}
		return false;
	}
}
