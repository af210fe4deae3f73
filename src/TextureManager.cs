using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 텍스쳐 한장에 들어있는 이미지을 조각내어 사용할 수 있게 정보를 가지고 있는 1장 의 텍스쳐 매니저.
/// </summary>
public class TextureManager
{
	//파일명.
	public string 							m_TexturePackerConfigName;
	//사용하는 텍스쳐.
	public Texture2D 						m_Texture;
	public byte								m_bType;
	//텍스쳐를 사용하는 주인 오브젝트.
	public GameObject						m_pOnwer;
	//텍스쳐의 정보 리스트.
 	protected Dictionary<string, UITextureInfo> m_TextureData;
	//텍스쳐의 크기.
	public Vector2 m_TextureSize=new Vector2(0,0);
	public int			m_nTextureCount;
    public UITextureInfo m_pFirstTextureInfo;
	
	//생성자 1.
	public TextureManager(string szTextureName)
	{
		m_TexturePackerConfigName = szTextureName;
		
		m_Texture = null;
		m_pOnwer = null;
		
		m_TextureData = new Dictionary<string, UITextureInfo>();
		
		LoadPrepare();
	}
	
	//생성자 2.
	public TextureManager(string szTextureName,GameObject pGameObject)
	{
		m_TexturePackerConfigName = szTextureName;
		
		m_Texture = null;
		m_pOnwer = pGameObject;
		
		m_TextureData = new Dictionary<string, UITextureInfo>();
		
		LoadPrepare();
	}
	
	public int GetTextureCount()													
	{
		return m_nTextureCount;
	}

	//메모리 절약을 위해서 이미지 사용전에 불러와 주는 정보.
	public void LoadPrepare()
	{
		//텍스쳐 불러오기.
		try
        {
            m_Texture = (Texture2D)Resources.Load(m_TexturePackerConfigName, typeof(Texture2D));
        }
        catch (Exception e)
        {
            Debug.Log("[Error]" + m_TexturePackerConfigName + "|" + e);
        }

        // With no texture, the frame data stays empty and m_nTextureCount stays 0.
        if (m_Texture == null)
        {
            return;
        }

        //크기 초기화.
        m_TextureSize = new Vector2(m_Texture.width, m_Texture.height);
		
		//텍스쳐 정보 불러오기.(Json 형태로 되어 있음)
		m_TextureData = LoadData( m_TexturePackerConfigName );
        if (m_TextureData == null)
        {
            // No frame data: left empty, as with no texture.
            m_TextureData = new Dictionary<string, UITextureInfo>();
            return;
        }
	}
	
	//텍스쳐 정보 가지고 오기.(Json형태의 데이터를 읽어옴)
	Dictionary<string, UITextureInfo> LoadData(string filename)
	{
		Dictionary<string, UITextureInfo> ret=new Dictionary<string, UITextureInfo>();
		//텍스쳐와 같은 이름의 텍스트 에셋을 불러온다.
		TextAsset config = Resources.Load( filename, typeof(TextAsset)) as TextAsset;
        if (config == null)
        {
            return null;
        }
		string configText = config.text;
		
		//MiniJson 라이브러리에 있는 함수를 이용하여 해석.(내부적으로 Hashtable list 타입으로 해석됨.)
		var hash =(Hashtable)MiniJSON.JsonDecode(configText);
		//해석한 결과에서 데이터를 가지고 옴.
		Hashtable metaHash =(Hashtable)hash["meta"];
		//해석한 결과에서 텍스쳐의 크기 데이터를 가지고 옴.
		Hashtable sizeHash = (Hashtable)metaHash["size"];
		//텍스쳐 크기 멤버변수에 넣어준다.
		m_TextureSize.x= int.Parse(sizeHash["w"].ToString());
		m_TextureSize.y= int.Parse(sizeHash["h"].ToString());
		
		//해석한 결과에서 텍스쳐의 정보 데이터를 가지고 옴.
		var textures = (Hashtable)hash["frames"];
		
		//반복 사용 될 변수 초기화.
        int nCheck = 0;
		//텍스쳐정보의 갯수 만큼 반복.
		foreach (DictionaryEntry data in textures)
		{
			//UITextureInfo 생성 및 초기화.
			var d  = (Hashtable)((Hashtable)data.Value)["frame"];
			int x =int.Parse(d["x"].ToString());
			int y =int.Parse(d["y"].ToString());
			int w =int.Parse(d["w"].ToString());
			int h =int.Parse(d["h"].ToString());

			var uiTextureInfo = new UITextureInfo();
			//화면 표시 영역의 크기 설정.
			uiTextureInfo.rect = new Rect(x, y, w, h);
			//uv좌표 계산.
			uiTextureInfo.uvRect = new UIUVRect(x, y, w, h, m_TextureSize);

			//리스트에 추가.
			ret.Add(data.Key.ToString(), uiTextureInfo);
			
            // The first entry follows Hashtable enumeration order, which is not the order of the
            // file.
            if (nCheck++ == 0)
            {
                m_pFirstTextureInfo = uiTextureInfo;
            }
		}
		
		//정보를 가지고 온 인스턴스들에 대해서 리턴.
		config = null;
        // config is released first so that the TextAsset can be freed here.
        Resources.UnloadUnusedAssets();

		//텍스쳐 정보의 갯수 저장.
		m_nTextureCount = ret.Count;
		
		return ret;
	}
	
	//파일의 이름(Json형태의 데이터의 이름임)을 이용하여 텍스쳐 정보를 가져옴.
	public UITextureInfo GetUITextureInfo(string filename)
	{
		// An unknown name throws KeyNotFoundException, and so do the three getters below.
		return m_TextureData[filename];
	}
	
	//파일의 이름(Json형태의 데이터의 이름임)을 이용하여 텍스쳐의 uv 정보를 가져옴.
	public UIUVRect GetUIUVRect(string filename)
	{
		return m_TextureData[filename].uvRect;
	}
	
	//파일의 이름(Json형태의 데이터의 이름임)을 이용하여 텍스쳐의 크기 정보를 가져옴.
	public Rect GetRect(string filename)
	{
		return m_TextureData[filename].rect;
	}
	
	//파일의 이름(Json형태의 데이터의 이름임)을 이용하여 텍스쳐의 texture2D를 가져옴.
	public Texture2D GetTexture2D(string filename)
	{
		if (m_Texture == null)
			return null;
		//이미지를 전체 texture로 부터 분할하여 사용하기 위해서 분할 될 이미지의 정보를 가져온다.
		var tex = m_TextureData[filename].rect; 
		
		//원본 텍스쳐.
		Texture2D t = m_Texture;
		//원본 텍스쳐에서 지정한 영역 만큼 색상값을 가지고 옴.
		Color[] c = t.GetPixels( 
						(int)tex.x, 
						(int)(m_TextureSize.y-(tex.y+tex.height)),
						(int)tex.width, 
						(int)tex.height);
		
		//새로운 텍스쳐 생성.
		Texture2D tt = new Texture2D((int)tex.width, (int)tex.height);
		//위에서 가지고 온 색상값을 텍스쳐에 적용.
		tt.SetPixels( c ); 
		//색상값을 적용한 결과물을 적용( 이 함수 호출 시에 결과물이 텍셋쳐에 적용 됨.)
		tt.Apply(true);
		
		return tt;
	}
	
	//사용한 텍스쳐 제거.
	public void UnloadUnusedAssets()
	{
		if (m_Texture != null)
		{
			Resources.UnloadAsset(m_Texture);
			m_Texture = null; 
		}		
	}
}
