/*
 * Drives one projectile from its owner toward a target. One SetUp overload builds an
 * AnimationEffect that flies to a fixed offset above the target or a spawn stone. FixedUpdate then
 * waits until the effect may start and advances it each physics step. On every step it tests for a
 * hit: against the king monster for KingMob bullets, and otherwise through OnHit, which walks the
 * owner's chain of stones. When the flight ends or something is hit, OnExplode spawns an effect,
 * applies the owner's attack power and any slow or stop buff, and destroys the projectile. SetUp
 * needs an owner whose m_pStone and stone line are already set.
 */
using UnityEngine;
using System.Collections;

public class MissileObject : MonoBehaviour {

	public BaseObject m_pOwner = null;  
	public BaseObject m_pTarget = null; 

	public AnimationEffect m_pMove = null; 



	public bool m_flagDie = false;

	public Object m_pExplodeFX = null;


	public ushort m_wEffectRefID = 2; 

	public bool m_flagMove = false;

	public Rect m_Rect;

	public StoneLine	m_pStoneLine = null;
	public Stone		m_pStone=null; 

	public Vector3 m_vNorDir;

	
	private void SetRect()
	{
		float x,y, width, height;

		// Converts a 100 x 100 screen size to world units. The Rect's position stays at zero, and
		// only its width and height (taken from the z of the scale vector) are used later to
		// offset the hit point.
		Vector3 vSize = SizeControl.GetWorldScale(100f,100f);

		x = 0.0f;
		y = 0.0f;
		width = vSize.x;
		height = vSize.z;
		
		m_Rect = new Rect(x,y, width, height);
	}

	public void SetUp(BaseObject pOwner, BaseObject pTarget, byte bType, float fSpeed=1.0f)
	{
		// Returning here leaves m_pMove null, so FixedUpdate returns on every step and the
		// projectile never moves.
		if(pTarget == null)
		{
			return;
		}

		
		m_pOwner = pOwner;
		m_pTarget = pTarget;

		m_pStoneLine = m_pOwner.m_pStone.m_pStoneLine;
		m_pStone = pOwner.m_pStone; 

		if(m_pTarget.m_pGameObject == null){return;}
		Vector3 vTargetPosition = m_pTarget.m_pObjectTransform.position;
		// A mob target is aimed at its current transform position, and any other target at the
		// stone line's spawn stone.
		if (pTarget.m_bType == (byte)ObjectType.Mob)
		{
		}
		else
		{
            vTargetPosition = m_pStoneLine.m_pSpawnStone.m_vPos;
		}

		// The same fixed offset as the other overload.
		vTargetPosition.x -= 0.2f;
		vTargetPosition.y += 2f;
		// The projectile's own z is kept, so flight stays in its own depth layer.
		vTargetPosition.z = this.gameObject.transform.position.z;

		m_pMove = new AnimationEffect(this.gameObject,bType,false);
		m_pMove.m_fSpeed = fSpeed;
		// FixedUpdate polls IsCanStart with this start time before the first OnPlay.
		m_pMove.m_fStartTime = 0.5f;
		m_pMove.SetTargetPosition(vTargetPosition );		
	
		
	}

	public void SetUp(BaseObject pOwner, byte bTargetType, byte bType, float fSpeed=1.0f)
	{
		m_pOwner = pOwner;
		m_pTarget = null;
		
		m_pStoneLine = m_pOwner.m_pStone.m_pStoneLine;
		m_pStone = pOwner.m_pStone; 
		
		Vector3 vTargetPosition;

		// Aims at a stone instead of an object, so no target is recorded: m_pTarget stays null
		// until a hit sets it, and OnExplode does nothing but destroy the projectile when the
		// flight ends without one.
		if(bTargetType == (byte)ObjectType.Mob)
		{		
			vTargetPosition = m_pStoneLine.m_pMobSpawnStone.m_vPos;
		}
		else
		{		
			vTargetPosition = m_pStoneLine.m_pSpawnStone.m_vPos;
		}
		
		vTargetPosition.x -= 0.2f;
		vTargetPosition.y += 2;
		vTargetPosition.z = this.gameObject.transform.position.z;
		
		m_pMove = new AnimationEffect(this.gameObject,bType,false);
		m_pMove.m_fSpeed = fSpeed;
		m_pMove.m_fStartTime = 0.5f;
		m_pMove.SetTargetPosition(vTargetPosition );		
	
	}

	public void SetTargetPosition(Vector3 vPosTarget)
	{
        m_pMove.SetTargetPosition(vPosTarget);
        // The direction is taken from the current position, so calling this before the projectile
        // moves points it along the whole path.
        m_vNorDir = vPosTarget - gameObject.transform.position;
		m_vNorDir.Normalize();
		SetHeadRotation();
	}

	public void SetHeadRotation()
	{
		// Atan2 gives the heading in the XY plane in radians, for example direction (0, 1) gives
		// pi / 2. RotateAround adds to the current rotation rather than setting an absolute one.
		float fAngle = Mathf.Atan2(m_vNorDir.y,m_vNorDir.x);
		this.gameObject.transform.RotateAround(new Vector3(0f, 0f, 1f), fAngle);
	}



	// Use this for initialization
	void Start () {
		SetRect();
		Vector3 vPosition = this.gameObject.transform.position;
		// Moves the projectile one unit toward the camera, for example z -3 becomes -4.
		vPosition.z--;
		this.gameObject.transform.position = vPosition;
	}
	
	void FixedUpdate () {
		
		if(!m_flagMove)
		{
			if(m_pMove == null)
			{
				return;
			}
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
			if(m_pMove.IsCanStart(Time.deltaTime))
			{
				m_flagMove = true;
			}
			else
			{
				return;
			}
			
		}
		
		
		m_pMove.OnPlay(Time.deltaTime);
			
		// KingMob bullets test only the king monster, and only while it is shown. A hit sets
		// m_flagEnd so the explosion happens on this same step.
		if(m_pMove.m_bType == (byte)BulletType.KingMob)
		{
			if(m_pOwner.m_pMapObject == null){return;}

			if(m_pOwner.m_pMapObject.m_flagViewKing == true && m_pOwner.m_pMapObject.m_pKingMonster != null)
			{
                float fleft = gameObject.transform.position.x - m_Rect.width / 2.0f;
                float fbottom = gameObject.transform.position.y - m_Rect.height / 2.0f;

                Vector2 vLocalPos = new Vector2(fleft, fbottom);
                // The hit point is the lower-left corner of the projectile's rect, its position
                // minus half the width and height.
                if (m_pOwner.m_pMapObject.m_pKingMonster.IsHitted(vLocalPos))
                {
    		
					m_pTarget = m_pOwner.m_pMapObject.m_pKingMonster;
					
                    m_pMove.m_flagEnd = true;
                }
			}
			
		}
		else
		{
			// Other bullets stop at the first object OnHit returns, which becomes the damage
			// target.
			BaseObject pBObject = OnHit();

			if (pBObject != null)
			{
				m_pTarget = pBObject;
				m_flagDie = true;
			}
		}
		
		if(m_pMove.m_flagEnd == true || m_flagDie == true)
		{
			if(m_flagDie == false)
			{
				m_flagDie = true;
			}
				
			OnExplode();
		}
		

	}
	
	public BaseObject OnHit()
	{
		if (m_pOwner == null) { return null; }


		float fleft = gameObject.transform.position.x - m_Rect.width / 2.0f;
		float fbottom = gameObject.transform.position.y - m_Rect.height / 2.0f;

		Vector2 vLocalPos =  new Vector2(fleft, fbottom);

		// Defence-owned projectiles look for monsters. The king monster is checked first, then
		// each stone from the owner's own stone backward, then the line's mob spawn stone. The
		// first hit in list order wins.
		if (m_pOwner.m_bType == (byte)ObjectType.Defence && m_pOwner.m_pMapObject != null)
		{
			Stone pSpawnStone = m_pStone;

            if (m_pOwner.m_pMapObject.m_flagViewKing == true && m_pOwner.m_pMapObject.m_pKingMonster != null)
            {
                if (m_pOwner.m_pMapObject.m_pKingMonster.IsHitted(vLocalPos))
                {
					m_pTarget = m_pOwner.m_pMapObject.m_pKingMonster;
					
                    return m_pOwner.m_pMapObject.m_pKingMonster;
                }
            }
	

			while(pSpawnStone != null)
			{

				ArrayList pMOBObjectArr = pSpawnStone.m_listPlayObject;
				
				for (int i = 0; i < pMOBObjectArr.Count; i++)
				{
					BaseObject pBaseObject;


					pBaseObject = (BaseObject)pMOBObjectArr[i];

					if (pBaseObject.m_bType == (byte)ObjectType.Mob)
					{
						Monster pMonster = (Monster)pBaseObject;
						// Obstacle monsters with ID 122 are passed over and cannot be hit.
						if (pMonster.IsObstacleMonster() && pMonster.m_dwID == 122)
						{
							continue;
						}

                        if (pBaseObject.IsHitted(vLocalPos))
						{

							return pBaseObject;
						}
					}
				}
				pSpawnStone = pSpawnStone.m_pBackStone;
			}
			

			if(m_pStoneLine.m_pMobSpawnStone != null)
			{
				ArrayList pMOBObjectArr = m_pStoneLine.m_pMobSpawnStone.m_listPlayObject;
				
				for (int i = 0; i < pMOBObjectArr.Count; i++)
				{
					BaseObject pBaseObject;


					pBaseObject = (BaseObject)pMOBObjectArr[i];

					if (pBaseObject.m_bType == (byte)ObjectType.Mob)
					{
                        if (pBaseObject.IsHitted(vLocalPos))
						{

							return pBaseObject;
						}
					}
				}
			}



		
		}
		else
		{
			// Every other owner, including a Defence owner without a map object, looks for non-mob
			// objects, walking forward from its own stone.
			Stone pSpawnStone = m_pStone;
			
			while(pSpawnStone != null)
			{
				
				ArrayList pMOBObjectArr = pSpawnStone.m_listPlayObject;
				
				for (int i = 0; i < pMOBObjectArr.Count; i++)
				{
					BaseObject pBaseObject;
					pBaseObject = (BaseObject)pMOBObjectArr[i];
					
					if (pBaseObject.m_bType != (byte)ObjectType.Mob)
					{
                        if (pBaseObject.IsHitted(vLocalPos))
						{
							
							return pBaseObject;
						}
					}
				}

				
				pSpawnStone = pSpawnStone.m_pFrontStone;
			}
		}

		return null;
	}

	public void OnExplode()
	{
		
		// With no target or no map object, the projectile is only destroyed, with no effect and no
		// damage.
		if(m_pTarget != null && m_pTarget.m_pMapObject!=null)
		{
			Vector3 vTargetPosition = m_pTarget.m_pObjectTransform.position;

			if(m_pTarget.m_bType == (byte)ObjectType.Mob)
			{
                // Mob hits show the effect at the projectile's position with z -4, while other
                // targets get the effect attached to their game object.
                vTargetPosition = gameObject.transform.position;
                vTargetPosition.z = -4.0f;
				m_pTarget.m_pMapObject.OnAddEffect(m_wEffectRefID, vTargetPosition, null);
			}
			else
			{
				m_pTarget.m_pMapObject.OnAddEffect(m_wEffectRefID, m_pTarget.m_pGameObject, 0);		
			}
			
			switch((ObjectType)m_pTarget.m_bType)
			{
				case ObjectType.Mob:
				{
					
					
					Monster pMonster = (Monster)m_pTarget;
					if(pMonster != null)
					{
						if(!pMonster.IsDie())
						{
							// Damage is the owner's m_fAP at the moment of impact, not when the
							// projectile was fired.
							BaseInfo pBaseInfo = m_pOwner.m_BaseInfo;//스킬에 대한 정보를 받아온다
							

							if(pBaseInfo != null)
							{ 
								pMonster.OnDamage(pBaseInfo.m_fAP,null);
								
								if(pMonster.IsDie())
								{
									pMonster.OnDie(1);
								}
                                else if (m_pOwner.m_bType == (byte)ObjectType.Defence)
                                {
									Defence pDefence = (Defence)m_pOwner;
									// Only a monster that survives the hit gets a buff, chosen by
									// the Defence template's reference ID. IDs not listed here
									// deal damage only.
									switch(pDefence.m_pTemplate.m_wRefID)
									{
									case 315:
										pMonster.OnHittedBuffInfo(BuffInfo.SPEEDDOWN,10,0.2f);
										break;
									case 316:
										pMonster.OnHittedBuffInfo(BuffInfo.SPEEDDOWN,10,0.3f);
										break;
									case 317:
										pMonster.OnHittedBuffInfo(BuffInfo.SPEEDDOWN,10,0.5f);
										break;
									case 330:
										pMonster.OnHittedBuffInfo(BuffInfo.SPEEDDOWN,10,0.2f);
										break;
									case 331:
										pMonster.OnHittedBuffInfo(BuffInfo.SPEEDDOWN,10,0.3f);
										break;
									case 332:
										pMonster.OnHittedBuffInfo(BuffInfo.SPEEDDOWN,10,0.5f);
										break;
									case 333:
										pMonster.OnHittedBuffInfo(BuffInfo.STOP,5,0.2f);
										break;
									case 334:
										pMonster.OnHittedBuffInfo(BuffInfo.STOP,10,0.2f);
										break;
									case 335:
										pMonster.OnHittedBuffInfo(BuffInfo.STOP,25,0.2f);
										break;
									}
								} 
							
							}
						}
					}
					
					break;
				}
					
				case ObjectType.Character:
				{
					
					Character pCharacter = (Character)m_pTarget;
					if(pCharacter != null)
					{
						if(!pCharacter.IsDie())
						{
							BaseInfo pBaseInfo = m_pOwner.m_BaseInfo;//스킬에 대한 정보를 받아온다
							
							if(pBaseInfo != null)
							{
								pCharacter.OnDamage(pBaseInfo.m_fAP,null);
								
								if(pCharacter.IsDie())
								{
									pCharacter.OnDie(1);
								}	
							
							}
						}
					}		
					break;
				}		
				case ObjectType.Defence:
				{
					
					Defence pDefence = (Defence)m_pTarget;
					if(pDefence != null)
					{
						if(!pDefence.IsDie())
						{
							BaseInfo pBaseInfo = m_pOwner.m_BaseInfo;//스킬에 대한 정보를 받아온다
							
							if(pBaseInfo != null)
							{
								
								// Defence targets take damage, but no death check or OnDie call
								// follows here.
								pDefence.OnDamage(pBaseInfo.m_fAP,null);

							}
						}
					}
					break;
				}
			}
		
		}
		
		// Runs on every explode path, so each projectile explodes at most once.
		GameObject.Destroy(this.gameObject);
	}
}
