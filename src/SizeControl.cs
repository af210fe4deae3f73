using UnityEngine;

/// <summary>
/// Converts the 960 x 640 layout (pixels, origin bottom-left, y up) to screen pixels and to the
/// world that the main camera shows. A layout z is the distance in front of the camera.
/// UI quads are planes, 10 x 10 units on their local x and z, so a scale of 1 on x or z spans
/// 10 world units; their y scale stays 1.
/// </summary>
public class SizeControl
{
	private const float LAYOUT_WIDTH	= 960.0f;
	private const float LAYOUT_HEIGHT	= 640.0f;
	private const float PLANE_SIZE		= 10.0f;	// size of the plane mesh at scale 1
	private const byte  COLUMN_COUNT	= 10;		// stones in a line, one screen wide

	// layout pixel -> screen pixel
	private static float m_fRateX = Screen.width / LAYOUT_WIDTH;
	private static float m_fRateY = Screen.height / LAYOUT_HEIGHT;

	/// <summary>
	/// Reads the screen size again, so the rates follow the device's resolution.
	/// </summary>
	public SizeControl()
	{
		m_fRateX = Screen.width / LAYOUT_WIDTH;
		m_fRateY = Screen.height / LAYOUT_HEIGHT;
	}

	// world units per screen pixel of the orthographic main camera
	private static float WorldPerPixel()
	{
		return 2.0f * Camera.main.orthographicSize / Screen.height;
	}

	//------------------------------------------------------------------
	// points
	//------------------------------------------------------------------
	/// <summary>
	/// World point of a layout point, seen from the camera where it is now.
	/// </summary>
	public static Vector3 WorldPoint(float x, float y, float z)
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(x * m_fRateX, y * m_fRateY, z));
	}

	public static Vector3 WorldPoint(Vector3 vPos)
	{
		return WorldPoint(vPos.x, vPos.y, vPos.z);
	}

	/// <summary>
	/// World centre of a w x h quad whose top-left corner is at (x, y); with no size, the point.
	/// </summary>
	public static Vector3 GetWorldPostion(float x, float y, float z, float w = 0.0f, float h = 0.0f)
	{
		return WorldPoint(x + w / 2.0f, y - h / 2.0f, z);
	}

	/// <summary>
	/// World position of a number container whose digits are laid out from this layout point.
	/// </summary>
	public static Vector3 GetNumberPostion(Vector3 vPos)
	{
		return WorldPoint(vPos);
	}

	//------------------------------------------------------------------
	// sizes
	//------------------------------------------------------------------
	/// <summary>
	/// localScale of a plane that covers w x h layout pixels: width on x, height on z.
	/// </summary>
	public static Vector3 GetWorldScale(float w, float h)
	{
		float fUnit = WorldPerPixel() / PLANE_SIZE;
		return new Vector3(w * m_fRateX * fUnit, 1.0f, h * m_fRateY * fUnit);
	}

	/// <summary>
	/// Screen rect (pixels, origin bottom-left) of the layout rect whose bottom-left corner is
	/// at (x, y), to be tested against Input.mousePosition or a touch.
	/// </summary>
	public static Rect GetWorldRect(float x, float y, float w, float h)
	{
		return new Rect(x * m_fRateX, y * m_fRateY, w * m_fRateX, h * m_fRateY);
	}

	public static Rect GetWorldRect(Rect rect)
	{
		return GetWorldRect(rect.x, rect.y, rect.width, rect.height);
	}

	/// <summary>
	/// World width of one stone column: the screen holds ten of them (3 at 3:2, 3.55 at 16:9).
	/// </summary>
	public static float CalAspect()
	{
		return Screen.width * WorldPerPixel() / COLUMN_COUNT;
	}

	//------------------------------------------------------------------
	// placing quads
	//------------------------------------------------------------------
	/// <summary>
	/// Places a w x h quad with its top-left corner at layout (x, y), z in front of the camera.
	/// </summary>
	public static void initObj(Transform pTransform, float x, float y, float z, float w, float h)
	{
		pTransform.position = GetWorldPostion(x, y, z, w, h);
		pTransform.localScale = GetWorldScale(w, h);
	}

	public static void initObj(Transform pTransform, Vector3 vPos, float w, float h)
	{
		initObj(pTransform, vPos.x, vPos.y, vPos.z, w, h);
	}

	public static void initObj(GameObject pObject, float x, float y, float z, float w, float h)
	{
		initObj(pObject.transform, x, y, z, w, h);
	}

	public static void initObj(GameObject pObject, Vector3 vPos, float w, float h)
	{
		initObj(pObject.transform, vPos.x, vPos.y, vPos.z, w, h);
	}

	public static void initObj(GameObject pObject, Vector3 vPos, Vector2 vSize)
	{
		initObj(pObject.transform, vPos.x, vPos.y, vPos.z, vSize.x, vSize.y);
	}

	public static void initObj(GameObject pObject, float x, float y, float z, Vector2 vSize)
	{
		initObj(pObject.transform, x, y, z, vSize.x, vSize.y);
	}

	/// <summary>
	/// Turns a plane that was made with no rotation to face the camera, its top up.
	/// </summary>
	public static void SetSEE(GameObject pObject)
	{
		pObject.transform.rotation = Camera.main.transform.rotation;
		pObject.transform.Rotate(90.0f, 180.0f, 0.0f);
	}
}
