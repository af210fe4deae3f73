/*
 * Builds and queries the stone grid of one map: a background object made from a template, up to
 * five horizontal lines of ten stone objects each kept in a StoneLineMgr, and a PlayObjectMgr for
 * the objects placed on the map. OnLoadResource loads and instantiates the background once, then
 * calls SetupStoneInfo, which creates the stone lines from m_bLineOption and parents each stone
 * under the background, so the background must exist before any stone is made. Afterwards GetStone
 * maps a world position to a stone, and the GetList methods collect stones by column range.
 * GetSpawnStone picks a line's mob spawn stone, rotating and balancing the lines through counters
 * kept on this instance.
 */
using System.Collections;
using System;
using UnityEngine;

[System.Serializable]
public class DinoMapInfo 
{
	public ushort m_wMapID;
	public string m_szName;
	public MapTemplate m_pMapTemplate;

	/// <summary>
	/// Base world y of the stone grid. Line n sits 3 units above it, less 0.9 at placement, and the
	/// area spans 15 units upward, which is room for five lines.
	/// </summary>
	float m_fMapHeight = -7.1f;

    /// <summary>
    /// Set only after a full load in OnLoadResource; while it is true, later OnLoadResource calls
    /// return at once.
    /// </summary>
    public bool m_flagLoad;
	public GameObject m_pGameObject;
	
	public StoneLineMgr m_pStoneLineMgr;
	
	
	/// <summary>
	/// Corners of the stone area, written by SetupStoneInfo and used by GetStone as its bounds; end
	/// x lies nine column widths past start x.
	/// </summary>
	public Vector3 m_vPosStart;
	public Vector3 m_vPosEnd;
	public float m_fWidth;
	public float m_fHeight;
	/// <summary>
	/// Bit mask handed to SetupStoneInfo on load: bit i creates line i, and 0 means all five lines.
	/// </summary>
	public byte m_bLineOption;


    public PlayObjectMgr m_pPlayObjectMgr;

	/// <summary>
	/// With a null template the constructor returns before creating either manager, so every field
	/// keeps its default.
	/// </summary>
	public DinoMapInfo( MapTemplate pMapTemplate )
	{
		if( pMapTemplate == null )
		{
			return;
		}
		
		m_pMapTemplate = pMapTemplate;
		m_wMapID = pMapTemplate.m_wRefID;
		m_szName = m_pMapTemplate.m_szName;
		
		m_pStoneLineMgr = new StoneLineMgr();
		m_pPlayObjectMgr = new PlayObjectMgr();
	}

	public int GetWorkerCount()
	{
		return m_pPlayObjectMgr.GetWorkerCount();
	}

	public void AddPlayObject( BaseObject pBaseObject )
	{
		m_pPlayObjectMgr.AddPlayObject( pBaseObject );
	}

	public void RemovePlayObject( BaseObject pBaseObject )
	{
		m_pPlayObjectMgr.RemovePlayObject( pBaseObject );		
	}	
	
	/// <summary>
	/// Loads the template resource and falls back to a fixed chapter prefab path when nothing was
	/// loaded, then instantiates and sizes the background and builds the stones. If instantiation
	/// yields null it returns before setting m_flagLoad, so a later call tries again.
	/// </summary>
	public void OnLoadResource()
	{ 
		if( m_flagLoad == true )
		{
			return;
		}
		
		m_pMapTemplate.OnLoadResource();
	
		if( m_pMapTemplate.m_pResourceObject == null )
		{
			m_pMapTemplate.m_szResource = "BG/Map/Chap02/Prefab/Chap02";
			m_pMapTemplate.OnLoadResource();
		}
		
		m_pGameObject = ( GameObject )GameObject.Instantiate( m_pMapTemplate.m_pResourceObject );
		if( m_pGameObject == null )
		{
			return;
		}
		m_pGameObject.name = m_szName;
		SizeControl.initObj( m_pGameObject, 0f, 824.5f, 10, 1024, 1024 );
		
		Vector3 vPos = m_pGameObject.transform.position;
		
		m_pGameObject.transform.position = vPos;
		
		// Must follow the Instantiate above, because every stone is parented to m_pGameObject's
		// transform.
		SetupStoneInfo( m_bLineOption );
	
		m_flagLoad = true;
	}
	
	public void OnUnloadResource()
	{
		UnityEngine.Object.DestroyImmediate( m_pGameObject );
	}
		
	public void SetupStoneInfo( byte bLineOption )
	{
		if( bLineOption == 0 )
		{
			SetupStoneInfo();
			return;
		}
		
		bool[] bMake = new bool[5];
		for( byte i = 0; i < 5; i++ )
		{
			byte bValue = 1;
			if( i > 0 )
			{
				// For i = 0 the default of 1 already equals 1 << 0, so bValue is always the single
				// bit for line i.
				bValue = ( byte )( 1 << i );
			}
			
			byte bOP = ( byte ) ( bLineOption & bValue );

			if( bOP > 0 )
			{
				bMake[ i ] = true;
				
				StoneLine pStoneLine = m_pStoneLineMgr.AddStoneLine( i );
			}
			else
			{
				bMake[ i ] = false;
			}
		}
		
		byte bMax = 5;
		byte bMin = 1;
		for( byte i = 0; i < 5; i++ )
		{
			if( bMake[ i ] == true )
			{
				byte bLineCount = ( byte )( i + 1 );
				
				if( bMin < bLineCount )
				{
					bMin = bLineCount; 
				}
				
				if( bMax > bLineCount )
				{
					bMax = bLineCount;
				}
			}
		}
		
		// Stone prefabs of the template. Each stone picks one at random; with none, a bare
		// GameObject named stone is made instead.
		ArrayList listStoneResource = m_pMapTemplate.GetListStoneResource();
		byte bStoneKinds = ( byte )listStoneResource.Count;
		
		
		
		// Column spacing equals the screen aspect, so the ten columns stretch with the screen
		// width.
		float fAspect = SizeControl.CalAspect();
		
		
		float fMinX = -1.2f;
		
		m_vPosStart = new Vector3( fMinX + 0 * fAspect, m_fMapHeight, -2f );
		m_vPosEnd = new Vector3( fMinX + 9 * fAspect, m_fMapHeight + (15), -2f );
		m_fWidth  = m_vPosEnd.x - m_vPosStart.x;
		m_fHeight = m_vPosEnd.y - m_vPosStart.y;
		
		ArrayList listStoneLine = m_pStoneLineMgr.GetStoneLineList();
		Vector3 vScale = SizeControl.GetWorldScale( 100, 100 );
		for( byte i = 0; i < listStoneLine.Count; i++ )
		{
			StoneLine pStoneLine = ( StoneLine )listStoneLine[ i ];
			if( pStoneLine != null )
			{

				for( byte j = 0; j < 10; j++ )
				{
					GameObject pStone;
					
					// Height comes from the line's own number, but the small z step uses its index
					// in the list, so each line keeps its height even when lines below it were not
					// made.
					Vector3 vPos = new Vector3( fMinX + j * fAspect, m_fMapHeight + ( 3 * pStoneLine.m_bLineNumber ), -2f + (i * 0.01f) );
					vPos.y -= 0.9f;

					if( bStoneKinds > 0 )
					{					
						// Random.Range with int arguments excludes the upper bound, so the index
						// stays inside the resource list.
						byte bRand = ( byte )( UnityEngine.Random.Range( 0, bStoneKinds ) );
						UnityEngine.Object pGameObject = ( UnityEngine.Object )listStoneResource[ bRand ];
						
						pStone = ( GameObject )GameObject.Instantiate( pGameObject, vPos, Quaternion.identity );
					}
					else
					{
						pStone = new GameObject("stone");
						pStone.transform.position = vPos;						
					}						

					if( pStone != null )
					{
						pStone.transform.localScale = vScale;	
						GlobalData.SetBillBoardRation( pStone );
						
						if( pStoneLine != null )
						{
							Stone pStone01 = pStoneLine.AddStone( pStone );
							if( pStone01 != null )
							{
								// The name takes the number the line gave the stone, for example
								// stone3.
								pStone.name = "stone" + pStone01.m_bStoneNumber.ToString();
							}
							
							
							pStone.transform.parent = m_pGameObject.transform;
						}
					}
				}				
			}
		}
	}
	
    /// <summary>
    /// Builds all five lines whatever m_bLineOption holds, starting x at 4.2 rather than -1.2.
    /// Otherwise the layout matches the masked overload, except that every stone sits at z = -2.
    /// </summary>
    public void SetupStoneInfo()
    {
        ArrayList listStoneResource = m_pMapTemplate.GetListStoneResource();
        byte bStoneKinds = (byte)listStoneResource.Count;

        float fAspect = SizeControl.CalAspect();


        float fMinX = 4.2f;

        m_vPosStart = new Vector3(fMinX + 0 * fAspect, m_fMapHeight, -2f);
        m_vPosEnd = new Vector3(fMinX + 9 * fAspect, m_fMapHeight + (15), -2f);
        m_fWidth = m_vPosEnd.x - m_vPosStart.x;
        m_fHeight = m_vPosEnd.y - m_vPosStart.y;

        Vector3 vScale = SizeControl.GetWorldScale(100, 100);
        for (byte i = 0; i < 5; i++)
        {
            StoneLine pStoneLine = m_pStoneLineMgr.AddStoneLine(i);

            for (byte j = 0; j < 10; j++)
            {
                Vector3 vPos = new Vector3(fMinX + j * fAspect, m_fMapHeight + (3 * i), -2f);
                vPos.y -= 0.9f;
                
				GameObject pStone;
                if (bStoneKinds > 0)
                {
                    byte bRand = (byte)(UnityEngine.Random.Range(0, bStoneKinds));
                    UnityEngine.Object pGameObject = (UnityEngine.Object)listStoneResource[bRand];

                    pStone = (GameObject)GameObject.Instantiate(pGameObject, vPos, Quaternion.identity);
                }
                else
                {
                    pStone = new GameObject("stone");
                    pStone.transform.position = vPos;
                }

                if (pStone != null)
                {
                    pStone.transform.localScale = vScale;
                    GlobalData.SetBillBoardRation(pStone);

                    if (pStoneLine != null)
                    {
                        Stone pStone01 = pStoneLine.AddStone(pStone);
                        if (pStone01 != null)
                        {
                            pStone.name = "stone" + pStone01.m_bStoneNumber.ToString();
                        }


                        pStone.transform.parent = m_pGameObject.transform;
                    }
                }
            }
        }
    }
		
	public Stone GetStone( Vector3 vPos )
	{	
		if( ( m_vPosStart.x > vPos.x + 1.5f ) )
		{
			return null;
		}
		
		
		if( ( m_vPosStart.y > vPos.y + 1.5f ) )
		{
			return null;
		}
		
		if( ( m_vPosEnd.x < vPos.x - 1.5f ) )
		{
			return null;
		}
		
		if( ( m_vPosEnd.y < vPos.y - 1.5f ) )
		{
			return null;
		}
		
		float fShiftedX = vPos.x - m_vPosStart.x + 1.5f;
		float fShiftedY = vPos.y - m_vPosStart.y + 1.5f;
		
		float fAspect = SizeControl.CalAspect();
		
		byte bLineNumber = 0;
		
		if( fShiftedY > 0 )
		{
			bLineNumber = ( byte )( fShiftedY / 3f );
		}
		
		byte bStoneNumber = 0;
		if( fShiftedX > 0 )
		{
			bStoneNumber = ( byte )( bLineNumber * 10 + ( byte )( fShiftedX / fAspect ) );
		}

		Stone pStone = m_pStoneLineMgr.SelectStone( bStoneNumber );
		
		return pStone;
	}
	
	/// <summary>
	/// Returns null when no line has that number, otherwise that line's own stone list.
	/// </summary>
	public ArrayList GetListStone( byte bStoneLine = 0 )
	{
		StoneLine pStoneLine = m_pStoneLineMgr.GetStoneLine( bStoneLine );
		if( pStoneLine == null )
		{
			return null;
		}
		
		return pStoneLine.GetStoneList();
	}
	
	public byte GetStoneLineCount()
	{
		return m_pStoneLineMgr.GetStoneLineCount();
	}
	
	/// <summary>
	/// Collects stones 2 to 6 of each line, the middle five of its ten, and skips any stone a line
	/// lacks.
	/// </summary>
	public ArrayList GetListObstacleSpawnStone()
	{
		ArrayList listSpawnStone = new ArrayList();
		
		byte bLineCount = GetStoneLineCount();
		
		for( byte i = 0; i < bLineCount; i++ )
		{
			StoneLine pStoneLine = m_pStoneLineMgr.GetStoneLine( i );
			if( pStoneLine != null )
			{
				for( byte j = 2; j < 7; j++ )
				{
					Stone pStone = pStoneLine.GetStone( j );
					if( pStone != null )
					{
						listSpawnStone.Add( pStone );
					}
				}
			}
		}
		
		return listSpawnStone;
	}
	
	/// <summary>
	/// bStart is inclusive and bEnd exclusive; with bEnd at or below bStart the list comes back
	/// empty.
	/// </summary>
	public ArrayList GetListSpawnStone( byte bStart, byte bEnd )
	{
		ArrayList listSpawnStone = new ArrayList();
		
		byte bLineCount = GetStoneLineCount();
		
		for( byte i = 0; i < bLineCount; i++ )
		{
			StoneLine pStoneLine = m_pStoneLineMgr.GetStoneLine( i );
			if( pStoneLine != null )
			{
				for( byte j = bStart; j < bEnd; j++ )
				{
					Stone pStone = pStoneLine.GetStone( j );
					if( pStone != null )
					{
						listSpawnStone.Add( pStone );
					}
				}
			}
		}
		
		return listSpawnStone;
	}
	
	/// <summary>
	/// 버섯 나무에서 캐릭터가.
	/// 생성될 수 있는 지역들.
	/// </summary>
	public ArrayList GetListMushroomSpawnStone()
	{
		// Unlike the obstacle list, this takes all ten columns of each line.
		ArrayList listSpawnStone = new ArrayList();
		
		byte bLineCount = GetStoneLineCount();
		
		for( byte i = 0; i < bLineCount; i++ )
		{
			StoneLine pStoneLine = m_pStoneLineMgr.GetStoneLine( i );
			if( pStoneLine != null )
			{
				for( byte j = 0; j < 10; j++ )
				{
					Stone pStone = pStoneLine.GetStone( j );
					if( pStone != null )
					{
						listSpawnStone.Add( pStone );
					}
				}
			}
		}
		
		return listSpawnStone;
	}
	
	/// <summary>
	/// Spawn state shared by all GetSpawnStone calls on this map. m_nSpawnCount counts mob spawns,
	/// and m_flagCheckSpawnLine is false when the next pick should be random. bSpawnedLineArray
	/// holds each line's spawns since its last reset, and m_bSpawnStoneLine is the last line used.
	/// </summary>
	int m_nSpawnCount;
	bool m_flagCheckSpawnLine;

	byte[] bSpawnedLineArray = new byte[5];
	byte bSpawnedLineCnt;
	byte m_bSpawnStoneLine = 0;
    
    /// <summary>
    /// Only mobs get a stone: a character type or any other type returns null, and so does a map
    /// with no lines. With exactly one line, that line's mob spawn stone is always used.
    /// </summary>
    public Stone GetSpawnStone(byte bBaseObjectType, byte bBaseObjectKind)
	{
		Stone pStone = null;
		switch( ( ObjectType )bBaseObjectType )
		{
			case ObjectType.Character:
			{
				
			}break;
			
			case ObjectType.Mob:
			{
				ArrayList listSpawnStoneLine = m_pStoneLineMgr.GetStoneLineList();
                if (listSpawnStoneLine.Count == 1)
                {
					StoneLine pStoneLine = ( StoneLine )listSpawnStoneLine[ 0 ];
					pStone = pStoneLine.m_pMobSpawnStone;
					m_nSpawnCount++;
					return pStone;					
				}				
				else
                if (listSpawnStoneLine.Count >= 1)
                {
					byte bSelectedLine = 0;
					
					// A rabbit mob always takes the line after the last one used, so rabbits walk
					// the lines in order.
					if( (BaseObjectKind)bBaseObjectKind == BaseObjectKind.RabbitMob )
					{
						m_flagCheckSpawnLine = true;
					}
					
					// Other mobs pick a random line on the first spawn after a reset, then follow
					// the lines in order.
					if( m_flagCheckSpawnLine == false )
					{
						bSelectedLine =  ( byte )( UnityEngine.Random.Range( 0, listSpawnStoneLine.Count ) );
						m_flagCheckSpawnLine = true;					
					}
					else
					{
						bSelectedLine = ( byte )( ( m_bSpawnStoneLine + 1 ) % listSpawnStoneLine.Count );
					}
					
					if( bSelectedLine < 0 || bSelectedLine > 5 )
					{
						bSelectedLine = 0;
					}
					
					// 선택된 라인에 오브젝트가 2개 이상 이면,
					if( (BaseObjectKind)bBaseObjectKind != BaseObjectKind.RabbitMob )
					{
						bool flagLoopMax = false;
						int nSelectedLine = 0;
						
						bSpawnedLineCnt = bSpawnedLineArray[ bSelectedLine ];
						
						// 요청 라인이 2개 미만이면 그냥 생성.
						if( bSpawnedLineCnt < 2 )
						{
							bSpawnedLineArray[ bSelectedLine ] = ++bSpawnedLineCnt;
							nSelectedLine = bSelectedLine;
							flagLoopMax = true;
						}
						else
						{
							bSpawnedLineArray[ bSelectedLine ] = 0;
							
							for( int i = 1; i < listSpawnStoneLine.Count + 1; i++ )
							{
								nSelectedLine = ( (int)bSelectedLine + i ) % listSpawnStoneLine.Count;
								
								bSpawnedLineCnt = bSpawnedLineArray[ nSelectedLine ];
								
								if( bSpawnedLineCnt < 2 )
								{
									bSpawnedLineArray[ nSelectedLine ] = ++bSpawnedLineCnt;
									flagLoopMax = true;
									break;
								}							
							}
						}

						bSelectedLine = (byte)nSelectedLine;
						
						if( flagLoopMax == true )
						{
							flagLoopMax = false;
						}
					}
					
					StoneLine pStoneLine = ( StoneLine )listSpawnStoneLine[ bSelectedLine ];
					pStone = pStoneLine.m_pMobSpawnStone;
					
					m_nSpawnCount++;
					
					// Remembering the line drives the next in-order step. Every fifth spawn for
					// rabbits, or every fourth otherwise, counted over all mob spawns, clears the
					// flag so the next non-rabbit pick is random again.
					m_bSpawnStoneLine = bSelectedLine;
					if( (BaseObjectKind)bBaseObjectKind == BaseObjectKind.RabbitMob )
					{
						if( m_nSpawnCount % 5 == 0 )
						{
							m_flagCheckSpawnLine = false;
						}						
					}
					else
					{
						if( m_nSpawnCount % 4 == 0 )
						{
							m_flagCheckSpawnLine = false;
						}						
					}
				}
			}break;
		}
        
        return pStone;
    }
}
