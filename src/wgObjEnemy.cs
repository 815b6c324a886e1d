using UnityEngine;

/// <summary>
/// Enemy (and item): the step table, whose slots are 0 init, 1 strike, 2 damage (stun), 3 dead
/// and 4 on the enemy's own steps, the common steps, death with score and item drop, and the
/// attack on the players.
/// </summary>
public class wgObjEnemy : wgObjCharacter {
	public enum ScoreType {
		Non,
		Score100,
		Score200,
		Score300,
		Score500,
		Score1000,
		Score2000,
		Score3000,
		Score5000,
		Score10000,
	}
	static int[] ScoreTbl = new int[] { 0, 100, 200, 300, 500, 1000, 2000, 3000, 5000, 10000 };

	/// <summary>
	/// Common events the scripts send: a quake of Val steps, the item it drops, its score, or death.
	/// </summary>
	public enum CommonEvent {
		Non,
		Quake,
		Item,
		Score,
		Dead,
	}

	public const int DStepStrike = 1;
	public const int DStepDamage = 2;
	public const int DStepDead = 3;
	public const int DStepMain = 4;

	public static int	m_ItemCount;				// 落としたアイテムの数
	[System.NonSerialized]
	public ItemType	m_Item;
	[System.NonSerialized]
	public ScoreType	m_Score;
	[System.NonSerialized]
	public float	m_LimitL;
	[System.NonSerialized]
	public float	m_LimitR;
	wgObjPlayer	m_DeadPlayer;
	int	m_DeadCombo;
	bool	m_Dead;		// GoDead has run: a dead step off slot 3 (wgObjEnSt4A's 2) takes no more damage
	StepDelegate[]	m_StepTbl;	// the step table last run: a stun goes to slot 2 only where it runs StepDamage

	public override void SetDamage(wgObjPlayer Player, float Damage, AtbBit Bit, int Combo = 1) {
		if (m_Step0 == DStepDead || m_Dead || ChkAtb(Bit)) {
			return;
		}
		base.SetDamage(Player, Damage, Bit, Combo);
		if (m_Shibire > 0 && m_Step0 != DStepDamage && m_StepTbl != null && m_StepTbl.Length > DStepDamage && m_StepTbl[DStepDamage] == (StepDelegate)StepDamage) {
			Step0Set(DStepDamage);
		}
		if (m_HP <= 0) {
			m_DeadPlayer = Player;
			m_DeadCombo = Combo;
			GoDead();
		}
	}

	/// <summary>
	/// Enters the dead step. A player's kill scores m_Score (times the combo) and drops m_Item.
	/// </summary>
	public virtual void GoDead() {
		m_Dead = true;
		Step0Set(DStepDead);
		m_Shibire = 0;
		SetAtb(AtbBit.Shot | AtbBit.Bomb | AtbBit.NormalBomb | AtbBit.OptionBomb | AtbBit.Player | AtbBit.Lasso);
		if (m_DeadPlayer == null) {
			return;
		}
		m_DeadPlayer.AddScore(ScoreTbl[(int)m_Score] * Mathf.Max(1, m_DeadCombo));
		if (m_Item != ItemType.Non) {
			GameObject obj = ObjGen("ObjItem", transform.position, 0);
			obj.GetComponent<wgObjItem>().m_ItemType = m_Item;
			m_ItemCount++;
		}
	}

	/// <summary>
	/// Runs the step m_Step0 of the table. A hit stop holds the whole table for its steps.
	/// </summary>
	public void Step0TblJumpEnemy(StepDelegate[] tbl) {
		m_StepTbl = tbl;
		if (m_HitStop > 0) {
			m_HitStop--;
			return;
		}
		if (m_Step0 >= 0 && m_Step0 < tbl.Length) {
			tbl[m_Step0]();
		}
	}

	/// <summary>
	/// Runs the set-up of animation 0 (HP, rects, attributes) and goes to step 4.
	/// </summary>
	public void StepInit() {
		AnmSet(0);
		Step0Set(DStepMain);
	}
	public void StepStrike() {
		AnmSetChk(DStepStrike);
		if (AnmSync()) {
			Step0Set(DStepMain);
		}
	}
	/// <summary>
	/// Stunned: blinks until the stun runs out, then back to step 4.
	/// </summary>
	public void StepDamage() {
		AnmSetChk(DStepDamage);
		if (m_Shibire > 0) {
			m_Shibire--;
		}
		m_ShibireFlash = m_Shibire & 4;
		if (m_Shibire <= 0) {
			m_ShibireFlash = 0;
			Step0Set(DStepMain);
		}
	}
	/// <summary>
	/// Plays the death animation, blinking for m_Dying steps, and is released when both are over.
	/// </summary>
	public void StepDead() {
		AnmSetChk(DStepDead);
		m_DyingFlash = 0;
		if (m_Dying > 0) {
			m_Dying--;
			m_DyingFlash = (int)m_Dying & 2;
		}
		if (m_Dying <= 0 && AnmSync()) {
			Release();
		}
	}
	/// <summary>
	/// The script-driven step: animation = step, x speed with acceleration, attack.
	/// </summary>
	public void StepCommon() {
		AnmSetChk();
		transform.AddPosX(m_Spd.x);
		m_Spd.x += m_Acc.x;
		AttackSub();
	}
	public void StepCommonXY() {
		AnmSetChk();
		transform.AddPos(m_Spd.x, m_Spd.y, 0);
		m_Spd.x += m_Acc.x;
		m_Spd.y += m_Acc.y;
		AttackSub();
	}
	/// <summary>
	/// Ground movement along its facing.
	/// </summary>
	public void CommonMove() {
		XCalcMuki(m_Spd.x);
	}
	/// <summary>
	/// Hits every live player whose defence rect (or position) its attack rect touches. Dead, it hits no one.
	/// </summary>
	public void AttackSub() {
		if (m_Dead || m_AtkRect.width <= 0 || m_AtkRect.height <= 0) {
			return;
		}
		Rect atk = GetWorldRect(m_AtkRect);
		for (int i = 0; i < GameMain.GetPlayerNum(); i++) {
			wgObjPlayer pl = GameMain.GetPlayer(i);
			if (!pl || pl.ChkFlag(wgObjPlayer.Flag.Dead)) {
				continue;
			}
			bool hit;
			if (pl.m_DefRectArray.Length != 0) {
				hit = ChkRectHit(atk, pl.GetWorldRect(pl.m_DefRectArray[0]));
			}
			else {
				Vector3 pos = pl.transform.position;
				hit = ChkRectHit(atk, new Rect(pos.x, pos.y, 0, 0));
			}
			if (hit) {
				pl.SetDamage(null, 1, AtbBit.Init, 1);
			}
		}
	}
	/// <summary>
	/// Enemies fire only while the stage runs: the pad is live and the stage is not cleared.
	/// </summary>
	public bool EnShotChk() {
		return GameMain.ChkPadActive() && !GameMain.ChkStageClear();
	}
	public void SetCommonEvent(CommonEvent e, int v) {
		switch (e) {
		case CommonEvent.Quake:
			GameMain.SetQuake(v);
			break;
		case CommonEvent.Item:
			m_Item = (ItemType)v;
			break;
		case CommonEvent.Score:
			m_Score = (ScoreType)v;
			break;
		case CommonEvent.Dead:
			GoDead();
			break;
		}
	}
	public Vector3 GetNearPlPos() {
		wgObjPlayer pl = GetNearPlayerX();
		return pl ? pl.transform.position : transform.position;
	}
	public Vector3 GetRandPlPos() {
		wgObjPlayer pl = GameMain.GetRandPlayer();
		return pl ? pl.transform.position : transform.position;
	}
	/// <summary>
	/// A chance by game rank: one draw of 0..65535 against the rank's threshold.
	/// </summary>
	public bool RankRand(params int[] tbl) {
		return GameMain.GetRandom() < tbl[GameMain.GetGameRank()];
	}
}
