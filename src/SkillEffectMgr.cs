using UnityEngine;
using System.Collections;

/// <summary>
/// The magics cast on a stone (skill 0 thunder, 1 fire): the effect plays on the stone and, when
/// the magic lands, the dinosaurs on it get its result. Thunder hurts each of them and stuns the
/// ones that live through it; fire sets them burning (a king only takes damage).
/// </summary>
public class SkillEffectMgr
{
	public const ushort SKILL_THUNDER	= 0;
	public const ushort SKILL_FIRE		= 1;

	// by skill ID: effect template, seconds until the magic lands
	private static readonly ushort[] SKILL_EFFECT_ID	= { 600, 601 };
	private static readonly float[] SKILL_HIT_TIME		= { 0.3f, 0.5f };

	private const float THUNDER_DAMAGE		= 50.0f;
	private const float THUNDER_STUN_TIME	= 3.0f;
	private const float FIRE_KING_DAMAGE	= 30.0f;
	private const float EFFECT_Z			= -1.85f;	// as MapObject draws effects above 99

	// a magic on its way
	private class SkillEffect
	{
		public ushort		m_wSkillID;
		public Stone		m_pStone;
		public PlayGameMain	m_pPlayGameMain;
		public float		m_fCurTime;
	}

	private RSEffectMgr	m_pEffectMgr;
	private ArrayList	m_listSkill = new ArrayList();

	public SkillEffectMgr(GameObject pGameObject)
	{
		m_pEffectMgr = new RSEffectMgr(pGameObject);
	}

	public void OnStartSkill(ushort wSkillID, Stone pStone, PlayGameMain pPlayGameMain)
	{
		EffectTemplate pEffectTemplate = GlobalData.g_TemplateMgr.m_EffectTemplateMgr.GetEffectTemplate(SKILL_EFFECT_ID[wSkillID]);
		if (pEffectTemplate != null)
		{
			RSEffect pEffect = m_pEffectMgr.CreateRSEffect(pStone.m_pGameObject, pEffectTemplate);
			if (pEffect != null)
			{
				Vector3 vPos = pStone.m_vPos;
				vPos.z = EFFECT_Z;
				pEffect.OnPlay(vPos, pEffectTemplate.m_fPlayTime);
			}
		}

		SkillEffect pSkill = new SkillEffect();
		pSkill.m_wSkillID = wSkillID;
		pSkill.m_pStone = pStone;
		pSkill.m_pPlayGameMain = pPlayGameMain;
		pSkill.m_fCurTime = 0.0f;
		m_listSkill.Add(pSkill);
	}

	public void OnUpdate(float fDeltaTime)
	{
		m_pEffectMgr.OnUpdate(fDeltaTime);

		for (int i = m_listSkill.Count - 1; i >= 0; i--)
		{
			SkillEffect pSkill = (SkillEffect)m_listSkill[i];
			pSkill.m_fCurTime += fDeltaTime;
			if (pSkill.m_fCurTime < SKILL_HIT_TIME[pSkill.m_wSkillID])
			{
				continue;
			}
			m_listSkill.RemoveAt(i);
			// a magic that lands after the stage is over does nothing
			if (pSkill.m_pPlayGameMain.m_flagEnd)
			{
				continue;
			}
			OnHitSkill(pSkill.m_wSkillID, pSkill.m_pStone);
		}
	}

	// the result on the living dinosaurs of the stone; the obstacles are not hit
	private void OnHitSkill(ushort wSkillID, Stone pStone)
	{
		ArrayList listMonster = pStone.GetPlayObjectList((byte)ObjectType.Mob);
		for (int i = 0; i < listMonster.Count; i++)
		{
			Monster pMonster = (Monster)listMonster[i];
			if (pMonster.IsObstacleMonster())
			{
				continue;
			}

			switch (wSkillID)
			{
				case SKILL_THUNDER:
					if (pMonster.OnDamage(THUNDER_DAMAGE, null))
					{
						pMonster.OnDie();
					}
					else
					{
						// a king shakes off the stun
						pMonster.OnHittedBuffInfo(BuffInfo.STOP, THUNDER_STUN_TIME);
					}
					break;
				case SKILL_FIRE:
					if (pMonster.IsKingType())
					{
						if (pMonster.OnDamage(FIRE_KING_DAMAGE, null))
						{
							pMonster.OnDie();
						}
					}
					else
					{
						pMonster.OnBurnning();
					}
					break;
			}
		}
	}
}
