/// <summary>
/// One timed buff on a unit: its type, its length and its ratio. It ends once its time has run.
/// </summary>
public class BuffInfo
{
	// Attack power down by the ratio (Monster.OnEatPosion builds it with 1).
	public const byte POSION		= 1;
	// Move speed down by the ratio (the missiles of the slowing defences send 2).
	public const byte SPEEDDOWN		= 2;
	// Stands still for the time (the missiles of the ice defences send 3).
	public const byte STOP			= 3;
	// The stun that the rare tyranno's head attack sends; Character and Defence react to it under
	// their own names, so they are one value.
	public const byte HITTED		= 4;
	public const byte TYPE_STUNGING	= HITTED;

	public byte			m_bType;
	public float		m_fTime;
	public float		m_fRatio;
	public float		m_fCurTime;
	public bool			m_flagEnd;

	public BuffInfo(byte bType, float fTime, float fRatio)
	{
		m_bType		= bType;
		m_fTime		= fTime;
		m_fRatio	= fRatio;
		m_fCurTime	= 0.0f;
		m_flagEnd	= false;
	}

	/// <summary>
	/// Runs the time; true only on the tick it ends.
	/// </summary>
	public bool OnUpdate(float fDeltaTime)
	{
		if (m_flagEnd)
		{
			return false;
		}

		m_fCurTime += fDeltaTime;
		if (m_fCurTime >= m_fTime)
		{
			m_flagEnd = true;
			return true;
		}
		return false;
	}
}
