/*
 * Holds one inventory slot: its slot GameObject, the item placed in it, an icon child showing the
 * item's texture with a cost badge, and a cooldown flag. Owners set m_CostTexture and then call
 * AddItem, which replaces any earlier item and builds the icon and cost display. RemoveItem
 * destroys the icon, and the badge with it.
 */
using System;
using UnityEngine;

public class SlotItem
{
	public Item m_pItem;							//아이템의 정보.
	public float m_fCurCoolTime;					//현재 진행된 최소 시간.
	public bool m_flagCoolTime;						//만들어지기 까지 쿨타임이 진행 중인지 아닌지에 대한 Flag
	public GameObject m_pGameObject;               //슬롯 객체
	GameObject m_pIconGameObject;                   //아이템의 봉투에 대한 아이콘.
	public Texture m_CostTexture;
	
	
	
	public SlotItem( GameObject pGameObject )
	{
		m_pGameObject = pGameObject;
		
		m_pItem = null;
		
		m_fCurCoolTime = 0f;
		m_flagCoolTime = false;
		
		m_pIconGameObject = null;
	}
	
	public GameObject GetGameObject()
	{
		return m_pGameObject;
	}
	
	public void DestroySlot()
	{
		UnityEngine.Object.Destroy( m_pGameObject );
	}
	
	public void AddItem( Item pItem, GameObject pPrefabItemIcon, GameObject pCostBG, byte bType = 1 )
	{
		if( m_pItem != null )
		{
			RemoveItem();
		}
		
		m_pItem = pItem;
		
		Vector3 vShiftPos = m_pGameObject.transform.position;
		vShiftPos.z -= 0.01f;
	    Quaternion qRotate = Quaternion.identity;
		// Placed 0.01 in front of the slot and parented to it, so the icon draws over the slot and
		// moves with it.
		m_pIconGameObject = ( GameObject )GameObject.Instantiate( pPrefabItemIcon, vShiftPos, qRotate );
		GlobalData.SetBillBoardRation( m_pIconGameObject );
		
		m_pIconGameObject.transform.parent = m_pGameObject.transform;
		
		if( m_pItem != null && m_pItem.m_pItemTemplate != null )
		{
            m_pIconGameObject.renderer.material.mainTexture = m_pItem.m_pItemTemplate.m_IconTexture;
		}
		
		AddItemCost( pItem, m_pIconGameObject, pCostBG, bType );
		
	}
	
	/// <summary>
	/// Type 0 adds nothing. The slot name must be a prefix, an underscore and a number (slot_3
	/// gives 3), or Convert.ToByte throws. Type 1 puts the price digits at a fixed y of 589 minus
	/// 79 per slot, for example 431 for slot 2; type 2 puts them relative to the slot; any other
	/// type leaves them at zero.
	/// </summary>
	public void AddItemCost( Item pItem, GameObject pParantObject, GameObject pCostBGObject, byte bType = 0 )
	{
		if( bType == 0 )
		{
			return;
		}		
		
		uint dwResourcePrice = pItem.m_pItemTemplate.m_wNeedResource;
		string[] szName = m_pGameObject.name.Split('_');
		
		byte bSlotNumber = Convert.ToByte( szName[1] );
		
		Vector3 vPos = SizeControl.WorldPoint( 0f, 0f, 0f );
		Vector3 vStartPos = m_pGameObject.transform.position;
		
		Vector3 vTemp = SizeControl.WorldPoint( 29f, -20f, -0.1f );
		Vector3 vBGPos = vStartPos + (vTemp - vPos);
		
		Vector3 vStart;
		vStart = new Vector3( );
		if( bType == 1 )
			vStart = new Vector3( 115f, (float)(589 - ( bSlotNumber * 79 )  ), 4f );
		else
		if( bType == 2 )
		{
			vStart = new Vector3( vStartPos.x + 1.1f, vStartPos.y - 0.65f, vStartPos.z - 0.2f );
		}
		
		Quaternion qRotate2 = Quaternion.identity;
		GameObject pCostObject = ( GameObject )GameObject.Instantiate( pCostBGObject, vBGPos, qRotate2 );
		pCostObject.transform.localScale = SizeControl.GetWorldScale( 64, 32 );
		
		GlobalData.ChangeTexture( pCostObject, m_CostTexture, 0 );
		SizeControl.SetSEE( pCostObject );
		
		// The badge is parented to the icon, so RemoveItem's destruction of the icon also removes
		// the badge.
		pCostObject.transform.parent = pParantObject.transform;
		pCostObject.name = "CostBG";
		
		GlobalData.ShowNumber( dwResourcePrice, vStart, pCostObject, 1 );
	}
	
	public void RemoveItem()
	{
		m_pItem = null;
		
		if( m_pIconGameObject != null )
		{
			UnityEngine.Object.Destroy( m_pIconGameObject );
			m_pIconGameObject = null;
		}
	}
	
	public Item GetItem()
	{
		if( m_pItem != null )
		{
			return m_pItem;
		}

		return null;
	}
	
	public void RemoveMaterial( Material pMaterial )
	{
		GlobalData.RemoveMaterial( m_pGameObject, pMaterial );		
	}
	
	public void AddMaterial( Material pMaterial )
	{
		GlobalData.AddMaterial( m_pGameObject, pMaterial );			
	}
	
	/// <summary>
	/// True while no cooldown runs; SlotItemMgr.OnCoolTimeObject sets the flag.
	/// </summary>
	public bool IsCreateObject()
	{
		return !m_flagCoolTime;
	}
}
