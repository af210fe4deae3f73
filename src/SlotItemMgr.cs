/*
 * Builds and drives a column or grid of SlotItem objects under one container GameObject, handling
 * selection highlights, shades for unaffordable or cooling items, and the mapping of screen
 * touches to slot indexes. OnCreateContainerObject must run first, since it stores the prefabs and
 * the container that the slot builders use. The builders then fill m_listSlotItem and set
 * m_RectSlot, the screen area that GetSlotItemNum tests. SetupSlotItem fills the slots in list
 * order, and OnCoolTimeObject starts a cooldown on the selected slot, which OnCheckResource then
 * leaves shaded.
 */
using System.Collections;
using System;
using UnityEngine;

public class SlotItemMgr 
{
	public GameObject m_pContainer;
	GameObject m_pPrefabSlotItem;
	GameObject m_pPrefabIconItem;
	GameObject m_pPrefabCoolTimeObject;
	Material m_pMatSelect;
	GameObject m_pCostBGObject;
	
	public Rect m_RectSlot;
	
	/// <summary>
	/// Rows made by OnCreateSlot, four slots per row.
	/// </summary>
	int m_nLine;
	
	public ArrayList m_listSlotItem;
	ArrayList m_listSlot;
	
	public SlotItem m_pSelectSlotItem;
	/// <summary>
	/// Index of the selected slot, -1 until one is chosen; OnUnSelectSlotItem does not reset it.
	/// </summary>
	public int m_nSelectSlotItemIndex;
	
	public byte m_bSlotCount;
	
	TextureManager m_pTextureMgr;
	Texture m_CostTexture;
	
	/// <summary>
	/// The count is the requested one plus the character's extra slots, capped at 8; GetSlotItemNum
	/// uses 8 as its miss value, so valid indexes run 0 to 7.
	/// </summary>
	public SlotItemMgr( byte bSlotCount = 8 )
	{
		m_listSlot 		= new ArrayList();
		m_listSlotItem = new ArrayList();
		
		m_pSelectSlotItem = null;
		m_nSelectSlotItemIndex = -1;

		m_bSlotCount = ( byte )( bSlotCount + SingleTon.MyChar.m_bAddSlotCount );
		if( m_bSlotCount > 8 )
		{
			m_bSlotCount = 8;
		}
		
		
		// Texture 가져오기
		m_pTextureMgr = new TextureManager( "Item/Item" );
		m_CostTexture = m_pTextureMgr.GetTexture2D( "ui_slot_costbg.png" );
		m_pTextureMgr.UnloadUnusedAssets();		
	}
	
	public SlotItem GetSlotItem( int nNum )
	{
		if( m_listSlotItem.Count <= nNum )
		{
			return null;	
		}
		
		if( nNum < 0 )
		{
			return null;
		}
		
		SlotItem pSlotItem = ( SlotItem )m_listSlotItem[ nNum ];
		if( pSlotItem == null )
		{
			return null;		
		}
		
		return pSlotItem;
	}

	public int GetLine()
	{
		return m_nLine;
	}
	
	/// <summary>
	/// Lays out slots four per row with the row count rounded up: 6 slots make 2 rows and so 8 slot
	/// objects, while m_bSlotCount keeps 6. Names run Slot_0 upward, row by row, and the returned
	/// rect starts one row below the last row, lowered a further 20.
	/// </summary>
	public Rect OnCreateSlot( Vector3 vMakePos, int nSlotCount )
	{
		float fPosX = vMakePos.x;
		float fPosY = vMakePos.y;
		
		float fCellWidth = 120;
		float fCellHeight = 80;
		
		m_bSlotCount = ( byte )nSlotCount;
		m_nLine = 0;
		if( nSlotCount % 4 == 0 )
		{
			m_nLine = nSlotCount / 4; 
		}
		else
		{
			m_nLine = nSlotCount / 4 + 1; 
		}
		
		for( int i = 0; i < m_nLine; i++ )
		{
			for( int j = 0; j < 4; j++  )
			{
				Vector3 vPos = new Vector3( fPosX + (fCellWidth * j), fPosY, vMakePos.z );
				string szSlotName = "Slot_" + ( ( i * 4 ) + j ).ToString();
				
				GameObject pGameObject = ( GameObject )GameObject.Instantiate( m_pPrefabSlotItem );
				SizeControl.initObj( pGameObject, vPos, 128, 128 );
			
				pGameObject.name = szSlotName;
				pGameObject.transform.parent = m_pContainer.transform;
				
				SlotItem pSlotItem = new SlotItem( pGameObject );
				m_listSlotItem.Add( pSlotItem );
				m_listSlot.Add( pGameObject );
			}
			
			fPosY -= fCellHeight;
		}
		
		
		
		return SizeControl.GetWorldRect( fPosX, fPosY-20, 480, 80 * m_nLine ); 
	}
	
	public void OnSetCoolTimeObject( GameObject pPrefabCoolTimeObject )
	{
		m_pPrefabCoolTimeObject = pPrefabCoolTimeObject;
	}
	
	/// <summary>
	/// Must run before the slot builders, which instantiate m_pPrefabSlotItem and parent to
	/// m_pContainer.
	/// </summary>
	public void OnCreateContainerObject( string szName, Vector3 vPos, GameObject pPrefabSlotItem, GameObject pPrefabIconItem,Material pMatSelect, GameObject pCostBG )
	{
		m_pContainer = new GameObject( szName );
		m_pContainer.transform.position = vPos;
		GlobalData.SetBillBoardRation( m_pContainer );
	
		m_pPrefabSlotItem = pPrefabSlotItem;
		m_pPrefabIconItem = pPrefabIconItem;
		m_pMatSelect = pMatSelect;
		m_pCostBGObject = pCostBG;
	}

	/// <summary>
	/// Item_Base_Container 아래 자식들로 들어갈 빈 슬롯들을 만든다.
	/// </summary>
	////////////////////////////////////////////////////////////////////////  
	public void OnCreateEmptySlot()
	{
		// Slots stack downward from y 658 in steps of 79, and the hit rect covers that column;
		// with 8 slots its bottom is 658 - 632 - 26 = 0.
		float fShiftStartPosX  = 3f;
		float fShiftStartPosY  = 147 + 511f;
		
		float fCellWidth 	  = 120f;
		float fCellHeight 	  = 79f;
		
		for( byte i = 0; i < m_bSlotCount; i++ )
		{
			Vector3 vPos = new Vector3( fShiftStartPosX, fShiftStartPosY - (i * fCellHeight), 5f );
            
			string szSlotName = "slot_" + i.ToString();
			
			GameObject pSlotObject = OnMakeUIGameObject( m_pPrefabSlotItem, szSlotName, vPos, 128, 128 );
			if( pSlotObject != null )
			{
				pSlotObject.layer = 20;
				
				SlotItem pSlotItem = new SlotItem( pSlotObject );
				m_listSlotItem.Add( pSlotItem );
				
			}
		}
		
		m_RectSlot = new Rect( GlobalData.CalScreenWidth( fShiftStartPosX ), GlobalData.CalScreenHeight( fShiftStartPosY - (fCellHeight * m_bSlotCount) - 26f),
								GlobalData.CalScreenWidth( fCellWidth ), 	 GlobalData.CalScreenHeight( fCellHeight * m_bSlotCount ) );

	}

	public void OnCreateEmptySack()
	{
		// Same column as OnCreateEmptySlot, but the hit rect is 110 wide and is not lowered by 26.
		float fShiftStartPosX  = 3f;
		float fShiftStartPosY  = 147 + 511f;
		
		float fCellWidth      = 110f;
		float fCellHeight     = 79f;
		
		for( byte i = 0; i < m_bSlotCount; i++ )
		{
			Vector3 vPos = new Vector3( fShiftStartPosX, fShiftStartPosY - (i * fCellHeight), 5f );
            
			string szSlotName = "slot_" + i.ToString();
			
			GameObject pSlotObject = OnMakeUIGameObject( m_pPrefabSlotItem, szSlotName, vPos, 128, 128 );
			if( pSlotObject != null )
			{
				pSlotObject.layer = 20;
				
				SlotItem pSlotItem = new SlotItem( pSlotObject );
				m_listSlotItem.Add( pSlotItem );
				
			}
		}

		
		// Hit area spans the cells of the slots made, so GetSlotItemNum's rows match them.
		m_RectSlot = new Rect( GlobalData.CalScreenWidth( fShiftStartPosX ), GlobalData.CalScreenHeight( fShiftStartPosY - (fCellHeight * m_bSlotCount) ),
								GlobalData.CalScreenWidth( fCellWidth ), 	 GlobalData.CalScreenHeight( fCellHeight * m_bSlotCount ) );

	}

	/// <summary>
	///  인자에 들어온 Resouce Object를 Hierachy에 보여질 객체로 만든다.
	/// </summary>
	////////////////////////////////////////////////////////////////////////  
	GameObject OnMakeUIGameObject( GameObject pResouceObject, string szName, Vector3 vPos, ushort wPiexelWidth, ushort wPiexelHeight )
	{
		// Returns null without a prefab; if no container exists yet, the object stays at the scene
		// root.
		if( pResouceObject == null )
		{
			return null;
		}
			
		GameObject pGameObject = ( GameObject )GameObject.Instantiate( pResouceObject );
		SizeControl.initObj( pGameObject, vPos, (float)wPiexelWidth, (float)wPiexelHeight );
    
		pGameObject.name              = szName;
    
		if( m_pContainer != null )
		{
			pGameObject.transform.parent = m_pContainer.transform;
		}
		
		return pGameObject;
	}
	
	/// <summary>
	/// Clears every item, then puts item i in slot i; items past the end of the slot list are
	/// dropped because GetSlotItem returns null for them.
	/// </summary>
	public void SetupSlotItem( ArrayList listItem, byte bType = 1, byte bMode = 1 )
	{		
		ClearAllSlotItem();
		for( byte i = 0; i < listItem.Count; i++ )
		{
			Item pItem = ( Item )listItem[ i ];
			AddSlotItem( pItem, i, bType );	
		}

		// 생산이면,
		if( bMode == 2 )
		{
			// Mode 2 walks down from the last slot; decrementing a byte past 0 wraps it to 255,
			// which fails i < 9 and ends the loop. Each empty slot has its object destroyed and
			// the count set to its index, so the count ends at the lowest empty slot. With 5 slots
			// and items in 0 to 2, slots 4 and 3 go and the count becomes 3; the SlotItem entries
			// stay in the list.
			for( byte i = (byte)( m_bSlotCount-1 ); i < 9; i-- )
			{
				SlotItem pSlot = GetSlotItem( i );
				if( pSlot != null )
				{
					Item pItem = pSlot.GetItem();
					if( pItem == null )
					{
						pSlot.DestroySlot();
						
						m_bSlotCount = i;
						
					}
				}
			}
			
			float fShiftStartPosX  = 3f;
			float fShiftStartPosY  = 147f + 511f;
			
			float fCellWidth = 130f;
			float fCellHeight = 79f;			
			// Rect rebuilt for the remaining slots, 130 wide.
			m_RectSlot = new Rect( GlobalData.CalScreenWidth(fShiftStartPosX), GlobalData.CalScreenHeight(fShiftStartPosY - (fCellHeight*m_bSlotCount) - 26),
									GlobalData.CalScreenWidth(fCellWidth), GlobalData.CalScreenHeight(fCellHeight*m_bSlotCount) );
		}
	}
	
	public void AddSlotItem( Item pItem, byte bCnt, byte bType = 1 )
	{
		SlotItem pSlot = GetSlotItem( bCnt );
		
		if( pSlot != null )
		{
			pSlot.m_CostTexture = m_CostTexture;
			pSlot.AddItem( pItem, m_pPrefabIconItem, m_pCostBGObject, bType );
		}
	}
	
	public void RemoveSlotItem( byte bCnt )
	{
		SlotItem pSlot = GetSlotItem( bCnt );

		if( pSlot != null )
		{
			pSlot.RemoveItem();
		}
	}
	
	/// <summary>
	/// Byte overload, chosen for byte arguments; it checks only the upper bound.
	/// </summary>
	public SlotItem GetSlotItem( byte bCnt )
	{
		if( m_listSlotItem.Count <= bCnt )
		{
			return null;
		}
		
		return ( SlotItem )m_listSlotItem[ bCnt ];
	}
	
	/// <summary>
	/// 슬롯 객체가 가득했는지 아닌지 확인.
	/// </summary>
	////////////////////////////////////////////////////////////////////////
	public bool IsFullSlot( byte bSlotCount  = 8 )
	{
		// Each slot from 0 below bSlotCount is dereferenced, so all of them must exist; one empty
		// slot makes the result false.
		for( byte i = 0; i < bSlotCount; i++ )
		{
			SlotItem pSlot = GetSlotItem( i );
			if( pSlot.m_pItem == null )
			{
				return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// Removes the items and icons but keeps the slot objects.
	/// </summary>
	public void ClearAllSlotItem()
	{
		for( byte byPos = 0; byPos < m_listSlotItem.Count; byPos++ )
		{
			SlotItem pSlot = ( SlotItem )m_listSlotItem[ byPos ];
			if( pSlot != null )
			{
				if( pSlot.m_pItem != null )
				{
					pSlot.RemoveItem();
				}
			}
		}
	}

	// 기존에 만들었던 Slot들을 다지운다.
	public void DelAllSlot()
	{
		// Destroying the container also destroys the slot objects parented under it; the lists
		// still hold their SlotItem entries.
		UnityEngine.Object.Destroy( m_pContainer );
	}

	public void OnUnSelectSlotItem()
	{
		if( m_pSelectSlotItem != null )
		{
			m_pSelectSlotItem.RemoveMaterial( m_pMatSelect );
			m_pSelectSlotItem = null;
		}
	}	
	
	/// <summary>
	/// Drops the highlight but keeps m_pSelectSlotItem, unlike OnUnSelectSlotItem.
	/// </summary>
	public void RemoveSelectItem()
	{
		if( m_pSelectSlotItem != null )
		{
			m_pSelectSlotItem.RemoveMaterial( m_pMatSelect );
		}
	}
	
	/// <summary>
	/// Returns null for an out-of-range or empty slot; picking the slot that is already selected
	/// returns it without touching the highlight.
	/// </summary>
	public SlotItem OnSelectSlotItem( int nSelectNumber )
	{
		
		SlotItem pSlotItem = GetSlotItem( nSelectNumber );
		if( pSlotItem == null )
		{
			return null;
		}
		
		if( pSlotItem.m_pItem != null )
		{
			if( m_pSelectSlotItem != pSlotItem )
			{
				RemoveSelectItem();
				
				m_pSelectSlotItem = pSlotItem;
				m_nSelectSlotItemIndex = nSelectNumber;
				
				if( m_pSelectSlotItem != null )
				{
					m_pSelectSlotItem.AddMaterial( m_pMatSelect );
				}
				
			}
		}
		else
		{
			return null;
		}

		return pSlotItem;
	}
	
	/// <summary>
	/// Unlike the index overload, this returns empty slots too, but it returns null for a miss or
	/// for a slot covered by a Close shade, so shaded slots cannot be picked. A new pick also plays
	/// sound effect 995.
	/// </summary>
	public SlotItem OnSelectSlotItem( Vector2 vPos )
	{ 
		byte bNum = GetSlotItemNum( vPos );
		if( bNum == 8 )
		{
			return null;
		}
		
		SlotItem pSlotItem = GetSlotItem( bNum );
		if( pSlotItem.m_pGameObject.transform.FindChild( "Close" ) == true )
		{
			return null;
		}

		if( pSlotItem.m_pItem != null )
		{
			if( m_pSelectSlotItem != pSlotItem )
			{
				if( m_pSelectSlotItem != null )
				{
					m_pSelectSlotItem.RemoveMaterial( m_pMatSelect );
				}
				
				m_pSelectSlotItem = pSlotItem;
				m_nSelectSlotItemIndex = bNum;

				if( m_pSelectSlotItem != null )
				{
					m_pSelectSlotItem.AddMaterial( m_pMatSelect );
					
					// 이펙트 소리.
					GlobalData.OnFXSoundPlay( 995, pSlotItem.m_pGameObject, 0.6f );
				}
			}
		}

		return pSlotItem;
	}
	
	/// <summary>
	/// Returns 8 for a point outside m_RectSlot or beyond the active rows. The row is the distance
	/// above the rect's y in 80-pixel steps, then flipped so slot 0 is at the top: with 8 slots,
	/// row 0 gives slot 7 and row 7 gives slot 0.
	/// </summary>
	public byte GetSlotItemNum( Vector2 vPos )
	{
		if( m_RectSlot.Contains( vPos ) == false )
		{
			return 8;
		}
		
		int nResult =( byte )( ( vPos.y - m_RectSlot.y ) / GlobalData.CalScreenHeight( 80f ) );
		// 활성화된 슬롯 보다 더 큰 숫자.
		if( nResult >= m_bSlotCount )
		{
			return 8;
		}
		
		byte bNumber = (byte)( Mathf.Abs( nResult - (m_bSlotCount-1) ) ); 
		return bNumber;
	}
		
	/// <summary>
	/// Shades each item that costs more than dwGainResource and unshades the rest, except that a
	/// slot under cooldown keeps its shade. Reads the first m_bSlotCount entries of the list.
	/// </summary>
	public void OnCheckResource( uint dwGainResource )
	{
		for( int i = 0; i < m_bSlotCount; i++ )
		{
			SlotItem pSlotItem = ( SlotItem )m_listSlotItem[ i ];
			if( pSlotItem == null )
			{
				continue;
			}
			
			Item pItem = pSlotItem.GetItem();
			GameObject pGameObject = pSlotItem.GetGameObject();
			
			if( pItem == null )
			{
				continue;
			}
			
			if( dwGainResource < pItem.GetNeedResourceAmount() )
			{
				// 음영.
				OnAddShade( pGameObject );
			}
			else
			{
				if( pSlotItem.m_flagCoolTime == true )
				{
					continue;
				}
				// 음영 지우기.
				OnDelShade( pGameObject );
			}
		}
	}
	
	/// <summary>
	/// Adds a Close child made from the cooldown prefab: type 0 is 98 by 60 pixels raised 0.07,
	/// type 1 is 58 by 58 and centered, both 0.01 in front. Nothing is added when a Close child
	/// already exists, so repeated calls do not stack.
	/// </summary>
	public void OnAddShade( GameObject pGameObject, byte bType = 0 )
	{	
		if( pGameObject == null )
		{
			return;
		}

		Vector3 vObjectPos = pGameObject.transform.position;
		
		Vector2 vPiexl;
		vPiexl = new Vector2();
		switch( bType )
		{
			case 0:
			{
				vObjectPos.x = vObjectPos.x;
				vObjectPos.y += 0.07f;
				vObjectPos.z -= 0.01f;
				
				vPiexl = new Vector2( 98, 60 );
			} break;
		
			case 1:
			{
				vObjectPos.x = vObjectPos.x;
				vObjectPos.y = vObjectPos.y;
				vObjectPos.z -= 0.01f;
				
				vPiexl = new Vector2( 58, 58 );
			}break;
		}

		if( pGameObject.transform.FindChild( "Close" ) == false )
		{
			GameObject pShadeGameObject = ( GameObject )GameObject.Instantiate( m_pPrefabCoolTimeObject, vObjectPos, Quaternion.identity );
			SizeControl.initObj( pShadeGameObject, vObjectPos, vPiexl.x, 	vPiexl.y );
			pShadeGameObject.transform.position = vObjectPos;
			
			pShadeGameObject.transform.parent = pGameObject.transform;
			
			pShadeGameObject.name = "Close";
		}
	}
	
	// 음영 지우기.
	public void OnDelShade( GameObject pGameObject )
	{
		Transform pShade = pGameObject.transform.FindChild( "Close" );
		if( pShade != null )
		{
			UnityEngine.Object.Destroy( pShade.gameObject );
		}
		
		
	}
	
	/// <summary>
	/// Needs a selected slot whose item has a template. Adds a CoolTime child 1.5 in front of the
	/// slot, shades the slot, and sets the timer duration by bType: 0 uses the item template's cool
	/// time, while 1, 2 and 3 use GameConfig's trap, bomb and plant values. Any other type leaves
	/// Setup uncalled.
	/// </summary>
	public void OnCoolTimeObject( GameObject pControlObject, byte bType = 0 )
	{
		if( m_pSelectSlotItem == null )
		{
			return;
		}
		
		GameObject pGameObject = m_pSelectSlotItem.GetGameObject();
		if( pGameObject == null )
		{
			return;
		}
		
		Vector3 vPos = pGameObject.transform.position;
		vPos.x = vPos.x;
		vPos.z -= 1.5f;
		
		Quaternion qRotate = Quaternion.identity;
		GameObject pCoolTimeGameObject = ( GameObject )GameObject.Instantiate( m_pPrefabCoolTimeObject, vPos, qRotate );
		pCoolTimeGameObject.name = "CoolTime";
		GlobalData.SetBillBoardRation( pCoolTimeGameObject );
		
		pCoolTimeGameObject.transform.parent = pGameObject.transform;	
		
		CoolTimeObject pCoolTimeObject = pCoolTimeGameObject.AddComponent<CoolTimeObject>();
		
		if( pCoolTimeObject != null )
		{
			OnAddShade( pGameObject );
			
			float fCoolTime = m_pSelectSlotItem.m_pItem.m_pItemTemplate.GetCoolTime();
			
			switch( bType )
			{
				
				// 아이템.
				case 0:
				{				
					pCoolTimeObject.Setup( pControlObject, ( byte )m_nSelectSlotItemIndex, fCoolTime );	
				}break;
				case 1:
				{
					pCoolTimeObject.Setup( pControlObject, ( byte )m_nSelectSlotItemIndex, GameConfig.GetCoolTimeTrap() );					
				}break;
				
				case 2:
				{
					pCoolTimeObject.Setup( pControlObject, ( byte )m_nSelectSlotItemIndex, GameConfig.GetCoolTimeBomb() );					
				}break;
				// 밭 심기
				case 3:
				{
					pCoolTimeObject.Setup( pControlObject, ( byte )m_nSelectSlotItemIndex, GameConfig.GetCoolTimePlant() );
				}break;				
				
				


			}
			
			
		}
		
		// Marks the slot as cooling even if the component could not be added, so IsCreateObject
		// returns false and OnCheckResource leaves the shade in place.
		m_pSelectSlotItem.m_flagCoolTime = true;
	}
}
