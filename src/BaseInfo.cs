using UnityEngine;

/// <summary>
/// A unit's stats, taken from its template: hp, attack power, attack time, cool time, move speed
/// and grade. The m_fInit values are the start values (after AdjustSetUp), which the end of a
/// poison or slow buff puts back.
/// </summary>
public class BaseInfo
{
	public uint			m_dwID;
	public byte			m_bGrade;
	public float		m_fHp;
	public float		m_fHpMax;
	public float		m_fHpRatio;
	public float		m_fAP;
	public float		m_fInitAP;
	public float		m_fAttackTime;
	public float		m_fCoolTime;
	public float		m_fMoveSpeed;
	public float		m_fInitMoveSpeed;

	/// <summary>
	/// A unit with no template: full hp, grade 1, normal speed and no attack. Its type and kind
	/// choose no stat.
	/// </summary>
	public BaseInfo(uint dwID, byte bType, byte bKind)
	{
		m_dwID				= dwID;
		m_bGrade			= ObjectBaseInfo.GRADE_LV1;
		m_fHpMax			= 1.0f;
		m_fHp				= m_fHpMax;
		m_fMoveSpeed		= 1.0f;
		m_fInitMoveSpeed	= m_fMoveSpeed;
		OnCalRatio();
	}

	public BaseInfo(ObjectTemplate pTemplate)
	{
		m_dwID				= pTemplate.m_wRefID;
		m_bGrade			= pTemplate.m_bGrade;
		m_fHpMax			= pTemplate.m_fHP;
		m_fHp				= m_fHpMax;
		m_fAP				= pTemplate.m_fAP;
		m_fInitAP			= m_fAP;
		m_fAttackTime		= pTemplate.m_fAttackTime;
		m_fCoolTime			= pTemplate.m_fCoolTime;
		m_fMoveSpeed		= pTemplate.m_fMoveSpeed;
		m_fInitMoveSpeed	= m_fMoveSpeed;
		// A template with no hp (the pumpkin bombs) starts dead, ratio 0.
		OnCalRatio();
	}

	/// <summary>
	/// Scales the stats by the difficulty factors: hp, attack power, attack time and move speed.
	/// The hp ratio stays as it was.
	/// </summary>
	public void AdjustSetUp(float fHP, float fAP, float fAT, float fMS)
	{
		m_fHpMax			*= fHP;
		m_fHp				*= fHP;
		m_fAP				*= fAP;
		m_fInitAP			= m_fAP;
		m_fAttackTime		*= fAT;
		m_fMoveSpeed		*= fMS;
		m_fInitMoveSpeed	= m_fMoveSpeed;
	}

	/// <summary>
	/// Takes the damage off the hp; true when no hp is left. With flagClamp the hp stops at 0, so
	/// the ratio (and the hp bar drawn from it) never goes below 0.
	/// </summary>
	public bool OnDamage(float fDamage, bool flagClamp = true)
	{
		m_fHp -= fDamage;
		if (flagClamp && m_fHp < 0.0f)
		{
			m_fHp = 0.0f;
		}
		OnCalRatio();

		return IsDie();
	}

	public bool IsDie()
	{
		return m_fHp <= 0.0f;
	}

	private void OnCalRatio()
	{
		if (m_fHpMax <= 0.0f)
		{
			m_fHpRatio = 0.0f;
			return;
		}
		m_fHpRatio = m_fHp / m_fHpMax;
	}
}
