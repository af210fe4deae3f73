/*
 * Keeps a minimap dot for one game object. The constructor instantiates the dot from UI template 5
 * and picks the texture and starting x by the monster flag. OnMove then slides the dot
 * horizontally on each call, relative to the camera. ResetPositionY followed by ResetPositionX
 * place the dot by stone number. RemoveObject or OnDestroy destroys the dot.
 */
using UnityEngine;
	//미니맵
public class MiniMapObject
{
	public GameObject m_pMiniMapObject;
	private GameObject m_pGameObject;

	private Vector3 vPosMap;
	private Vector3 vMax;
	private Vector3 vMin;
	
	public MiniMapObject(GameObject pGameObject,Vector3 vPos,bool flagMonster = false)
	{
		m_pGameObject = pGameObject;
		InitPosition(vPos,flagMonster);
		// flagIsMonster is assigned only after InitPosition returns, so InitPosition works from
		// its flagMonster argument rather than this field.
		flagIsMonster = flagMonster;
	}
	
	public void OnDestroy()
	{
		Object.Destroy(m_pMiniMapObject);
	}

	public void OnMove(float fSpeed)
	{
		Vector3 vCamera = Camera.mainCamera.transform.position;

		if(flagIsMonster == true)
		{
			// Each call moves the dot 0.0588 * 25 = 1.47 units per unit of fSpeed: monster dots
			// toward lower x, others toward higher x.
			vPosMap.x -= 0.0588f * (fSpeed * 25f);
		}
		else{
			vPosMap.x += 0.0588f * (fSpeed * 25f);
		}

		Vector3 vTemp = vPosMap;
		vTemp.x += vCamera.x;

		// A camera-relative x outside vMin.x..vMax.x gets z -10 and one inside gets z -7. vMin and
		// vMax are recomputed only at the end of this method, so the test uses the previous call's
		// bounds, which are zero vectors before the first call.
		if(vTemp.x < vMin.x)
		{
			vTemp.z = -10f;
		}
		else if(vTemp.x > vMax.x)
		{
			vTemp.z = -10f;
		}
		else
		{
			vTemp.z = -7f;
		}

		if(m_pMiniMapObject == null)
		{
			return;
		}
		m_pMiniMapObject.transform.position = vTemp;
		
		Vector3 vMaxAdd = new Vector3(600,678);
		vMax = (SizeControl.WorldPoint(vMaxAdd));
		
		Vector3 vMinAdd = new Vector3(450,624);
		vMin = (SizeControl.WorldPoint(vMinAdd));	
	}

	public void InitPosition(Vector3 vPos,bool flagMonster)
	{
		UITemplate pUITemplate = GlobalData.g_TemplateMgr.m_UITemplateMgr.GetUITemplate(5);

		pUITemplate.OnLoadResource();

		if(flagMonster == true)
		{
			m_pMiniMapObject = (GameObject)GameObject.Instantiate(pUITemplate.GetGameObject(0));
			GlobalData.ChangeTexture(m_pMiniMapObject,GlobalData.g_TexDot[1],0);
			vPosMap.x = 4.3f;
			vPosMap.z = -7f;
		}
		else
		{
			m_pMiniMapObject = (GameObject)GameObject.Instantiate(pUITemplate.GetGameObject(0));
			GlobalData.ChangeTexture(m_pMiniMapObject,GlobalData.g_TexDot[0],0);
			vPosMap.x = -1.3f;
			vPosMap.z = -7f;
		}
	
		
		SizeControl.initObj(m_pMiniMapObject, 0, 0, -10, 6f, 6f);
		
		m_pMiniMapObject.name = "DOT";

		if(m_pGameObject == null)
		{
			return;
		}
	}


	public void ResetPositionY(byte bStoneNumber)
	{
		
		
		// Stones are grouped in rows of ten (0-9, 10-19, up to 40-49), each with a fixed y, and 50
		// or above leaves y unchanged. bNum keeps the column: stone 23 gives y 8.653743 and bNum
		// 3.
		if(bStoneNumber < 10)
		{
			vPosMap.y = 8.020456f;

		}
		else if(bStoneNumber < 20)
		{
			vPosMap.y = 8.343909f;
		
		}
		else if(bStoneNumber < 30)
		{
			vPosMap.y = 8.653743f;
		
		}
		else if(bStoneNumber < 40)
		{
			vPosMap.y = 8.976231f;
		
		}
		else if(bStoneNumber < 50)
		{
			vPosMap.y = 9.3065f;
		}

		

	
		bNum = (byte)(bStoneNumber % 10);
	}

	public void ResetPositionX(byte bStoneNumber)
	{
		
		// x comes from the bNum stored by ResetPositionY, not from this argument, so
		// ResetPositionY must run first. For bNum 3, x = -0.5 + 1.44 = 0.94 plus the camera x.
		vPosMap.x = -0.5f + bNum*0.48f+Camera.mainCamera.transform.position.x;

		if(m_pMiniMapObject == null)
		{
			return;
		}

		m_pMiniMapObject.transform.position = vPosMap;
	}

	public void RemoveObject()
	{
		if(m_pMiniMapObject != null)
		{	
			Object.Destroy(m_pMiniMapObject);
		}
		


	}

	bool flagIsMonster;
	private byte bNum = 0;
}
