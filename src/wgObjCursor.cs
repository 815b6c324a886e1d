/*
 * Draws and moves a player's aiming cursor each step. It pulses a shared tint, hides itself while
 * the pad is inactive or the player is dead, and picks a cursor animation from the player's
 * character, gun and state. While the player's MoveCursor flag is set, pad bits move a stored
 * position that is clamped to the view and kept above the ground. For the Dolis character it also
 * spreads sub-cursors around the cursor, and for the Bullet character it can ease toward the
 * nearest suitable enemy within 64 units.
 */
using System;
using UnityEngine;

public class wgObjCursor : wgObjEffect
{
    public wgObjPlayer m_Player;

    public SFCGSpriteRenderer m_CursorIndex;

    public SFCGSpriteRenderer[] m_DorisSub;

    public SFCGSpriteRenderer m_BulletRangeCursor;

    public GameObject m_DorisSubCnt;

    /// <summary>
    /// Per-step cursor movement, converted from a fixed-point value.
    /// </summary>
    private float SpdX = wgObjBase.Fix2Float(1024);
    private float SpdY = wgObjBase.Fix2Float(1024);

    /// <summary>
    /// Margins used when clamping: CursorW is passed to ClipScreenX, and CursorH is subtracted from
    /// the top limit.
    /// </summary>
    private int CursorW = 4;
    private int CursorH = 4;

    /// <summary>
    /// Pad-driven cursor position; the drawn transform can differ from it while BulletCursor eases
    /// toward a target.
    /// </summary>
    private Vector3 m_Pos;

    /// <summary>
    /// Spread of the sub-cursors from 0 to 1; it rises by 0.1 per step and restarts at 0 when power
    /// increases.
    /// </summary>
    private float m_DorisSubFade;

    /// <summary>
    /// Power seen on the previous DolisCursor call, used to detect an increase.
    /// </summary>
    private int m_DorisPowOld;

    /// <summary>
    /// Sound ids indexed by power minus one, so they cover power 1 to 6.
    /// </summary>
    private int[] SETbl = new int[] {
        16480, 16481, 16482, 16483, 16484, 16485
    };

    /// <summary>
    /// Phase of the tint pulse in the range 0 to 1; one cycle takes 30 steps.
    /// </summary>
    private float m_FlashTimer;

    /// <summary>
    /// The renderer's material instance, also assigned to the sub-cursor and range-cursor renderers
    /// so that one tint call pulses them all.
    /// </summary>
    private Material m_Material;

    public override void _Init()
    {
        base._Init();
        m_SpriteRenderer.m_Atb = m_Player.m_PlIndex;
        m_CursorIndex.m_SpriteNum = m_Player.m_PlIndex + 1;
        // Offsets the pulse phase by a quarter cycle per player index, so several cursors do not
        // pulse together.
        m_FlashTimer = m_Player.m_PlIndex / 4f;
        m_Material = GetComponent<Renderer>().material;
        // Movement starts from wherever the cursor was placed.
        m_Pos = base.transform.position;
        if (m_DorisSubCnt != null)
        {
            m_DorisSubCnt.transform.position = base.transform.position;
        }
        // Null entries are skipped here and in ClearDolisCursor, but DolisCursor indexes entries
        // directly.
        for (int i = 0; i < m_DorisSub.Length; i++)
        {
            if (m_DorisSub[i])
            {
                m_DorisSub[i].m_Renderer.material = m_Material;
            }
        }
        if ((bool)m_BulletRangeCursor)
        {
            m_BulletRangeCursor.m_Renderer.material = m_Material;
        }
    }

    public override void _Step()
    {
        // Advances the pulse, giving a tint brightness between 0.9 and 1.1; e.g. a timer of 0.25
        // gives sin(pi/2) = 1 and a tint of 1.1.
        m_FlashTimer += 1f / 30f;
        if (m_FlashTimer > 1f)
        {
            m_FlashTimer -= 1f;
        }
        float num = Mathf.Sin(m_FlashTimer * (float)Math.PI * 2f) * 0.1f + 1f;
        m_Material.SetColor("_TintColor", new Color(num, num, num, 1f));
        // Every part starts hidden each step and is re-enabled only below, so the early return
        // leaves the cursor invisible.
        m_SpriteRenderer.enabled = false;
        m_CursorIndex.enabled = false;
        if (m_BulletRangeCursor != null)
        {
            m_BulletRangeCursor.enabled = false;
        }
        if (!GameMain.ChkPadActive() || m_Player.ChkFlag(wgObjPlayer.Flag.Dead))
        {
            ClearDolisCursor();
            return;
        }
        m_CursorIndex.enabled = true;
        m_SpriteRenderer.enabled = true;
        // The order of checks sets priority: step 6 first, then dynamite or step 11, then
        // character, then gatling mode, and finally 20 plus the gun type. The old path uses 32 or
        // 10 plus the gun.
        if (GameMain.isNewEffect)
        {
            if (m_Player.Step0() == 6)
            {
                ClearDolisCursor();
                if (m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis)
                {
                    AnmSetChk(32);
                }
                else
                {
                    AnmSetChk(29);
                }
            }
            else if (m_Player.isDynamiteCursor || m_Player.Step0() == 11)
            {
                ClearDolisCursor();
                AnmSetChk(28);
            }
            else if (m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis)
            {
                DolisCursor();
            }
            else if (m_Player.PlayerInfo().isGatlingMode)
            {
                ClearDolisCursor();
                AnmSetChk(26);
            }
            else
            {
                if (m_Player.m_ChrIndex == GameMain.ChrIndex.Bullet)
                {
                    BulletCursor();
                }
                AnmSetChk(20 + (int)m_Player.GetGun());
            }
        }
        else if (m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis)
        {
            if (m_Player.Step0() == 6)
            {
                ClearDolisCursor();
                if (m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis)
                {
                    AnmSetChk(32);
                }
            }
            else
            {
                DolisCursor();
            }
        }
        else
        {
            AnmSetChk(10 + (int)m_Player.GetGun());
        }
        // Bits 1 and 2 move left and right, and bits 4 and 8 move up and down; opposite bits held
        // together cancel.
        if (m_Player.ChkFlag(wgObjPlayer.Flag.MoveCursor))
        {
            if (m_Player.PadLev(1))
            {
                m_Pos.x += 0f - SpdX;
            }
            if (m_Player.PadLev(2))
            {
                m_Pos.x += SpdX;
            }
            if (m_Player.PadLev(4))
            {
                m_Pos.y += SpdY;
            }
            if (m_Player.PadLev(8))
            {
                m_Pos.y -= SpdY;
            }
        }
        m_Pos.x = ClipScreenX(m_Pos.x, CursorW);
        // The top limit follows the sub camera's height. The ground limit is checked last, so it
        // wins if the two limits cross.
        float num2 = GameMain.ScrH / 2 + GameMain.GetSubCamera().transform.position.y - (float)CursorH;
        if (m_Pos.y > num2)
        {
            m_Pos.y = num2;
        }
        if (m_Pos.y < (float)(StageRoot.Ground + 48))
        {
            m_Pos.y = StageRoot.Ground + 48;
        }
        // Bullet places the transform itself so it can ease toward a locked enemy; other
        // characters snap to the pad position.
        if (m_Player.m_ChrIndex == GameMain.ChrIndex.Bullet)
        {
            BulletCursor();
        }
        else
        {
            base.transform.position = m_Pos;
        }
    }

    /// <summary>
    /// In step 5, eases the drawn cursor toward the nearest enemy aim point within 64 units of the
    /// pad position, or back to that position when no enemy qualifies, and shows an animated range
    /// marker at the pad position. In other steps it snaps to the pad position.
    /// </summary>
    private void BulletCursor()
    {
        if (m_Player.Step0() == 5)
        {
            Vector3 _TgtPos;
            _TgtPos = default(Vector3);
            bool _Lock = false;
            float _MinLen = float.MaxValue;
            // Skips non-enemies, uninitialised enemies, those with the Strike or Map attribute,
            // those with both Shot and Bomb, and those with no defence rect. The callback returns
            // false in every case and reports its result only through the captured locals.
            wgObjSys.CrawObject(8, delegate(wgObjBase wgObj, object Data)
            {
                wgObjEnemy wgObjEnemy = wgObj as wgObjEnemy;
                if (wgObjEnemy == null)
                {
                    return false;
                }
                if (!wgObjEnemy.isInit)
                {
                    return false;
                }
                if (wgObjEnemy.ChkAtb(wgObjCharacter.AtbBit.Strike))
                {
                    return false;
                }
                if (wgObjEnemy.ChkAtb(wgObjCharacter.AtbBit.Map))
                {
                    return false;
                }
                if (wgObjEnemy.ChkAtb(wgObjCharacter.AtbBit.Shot) && wgObjEnemy.ChkAtb(wgObjCharacter.AtbBit.Bomb))
                {
                    return false;
                }
                if (wgObjEnemy.m_DefRectArray.Length == 0)
                {
                    return false;
                }
                Vector3 position = wgObjEnemy.transform.position;
                // The aim point is the first defence rect's offset, mirrored in x when the enemy
                // is flipped.
                position.x += wgObjEnemy.m_DefRectArray[0].x * (wgObjEnemy.m_DFlagHRev ? (-1f) : 1f);
                position.y += wgObjEnemy.m_DefRectArray[0].y;
                // Distance ignores z. For example, candidates at 40 and 30 units leave the 30-unit
                // one locked, and one at 70 units is ignored.
                Vector3 vector = position - m_Pos;
                vector.z = 0f;
                float magnitude = vector.magnitude;
                if (magnitude > 64f)
                {
                    return false;
                }
                if (magnitude >= _MinLen)
                {
                    return false;
                }
                _MinLen = magnitude;
                _TgtPos = position;
                _Lock = true;
                return false;
            }, null);
            if (!_Lock)
            {
                _TgtPos = m_Pos;
            }
            // Closes 30% of the remaining gap per step, so the cursor slides rather than jumps; z
            // is then forced to the pad position's depth.
            base.transform.position = Vector3.Lerp(base.transform.position, _TgtPos, 0.3f);
            base.transform.SetPosZ(m_Pos.z);
            m_BulletRangeCursor.enabled = true;
            m_BulletRangeCursor.transform.position = m_Pos;
            // Cycles four frames, changing every four ticks and offset by player index; e.g. timer
            // 13 and index 1 give (14 >> 2) & 3 = 3, which is frame 97.
            m_BulletRangeCursor.m_SpriteNum = 94 + ((GameMain.SystemTimer + m_Player.m_PlIndex >> 2) & 3);
        }
        else
        {
            base.transform.position = m_Pos;
        }
    }

    /// <summary>
    /// Deactivates every non-null sub-cursor; DolisCursor calls this before reactivating the ones
    /// it needs.
    /// </summary>
    private void ClearDolisCursor()
    {
        for (int i = 0; i < m_DorisSub.Length; i++)
        {
            if ((bool)m_DorisSub[i])
            {
                m_DorisSub[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows one sub-cursor per Doris cursor slot, offset by that slot's position scaled by the
    /// fade. After a power increase they spread out from the centre over ten steps.
    /// </summary>
    private void DolisCursor()
    {
        AnmSetChk(30);
        // The cast throws if the player is not a wgObjPlayerDoris; both callers reach here only
        // for the Dolis character.
        wgObjPlayerDoris wgObjPlayerDoris = (wgObjPlayerDoris)m_Player;
        m_DorisSubFade += 0.1f;
        if (m_DorisSubFade > 1f)
        {
            m_DorisSubFade = 1f;
        }
        // On a power increase, plays the sound for the new power and restarts the spread; a
        // decrease only updates the stored power.
        if (m_DorisPowOld < wgObjPlayerDoris.m_Pow)
        {
            SoundManager.StartSound(SETbl[wgObjPlayerDoris.m_Pow - 1]);
            m_DorisSubFade = 0f;
        }
        m_DorisPowOld = wgObjPlayerDoris.m_Pow;
        ClearDolisCursor();
        float num = 1f - (1f - m_DorisSubFade) * (1f - m_DorisSubFade);
        // The container trails the cursor transform as it was at the end of the previous step,
        // closing 30% of the gap each call.
        m_DorisSubCnt.transform.position = Vector3.Lerp(m_DorisSubCnt.transform.position, base.transform.position, 0.3f);
        // Requires m_DorisSub to have at least as many non-null entries as m_CurPos.
        for (int i = 0; i < wgObjPlayerDoris.m_CurPos.Length; i++)
        {
            m_DorisSub[i].gameObject.SetActive(true);
            m_DorisSub[i].m_SpriteNum = 105;
            if (GameMain.isNewEffect)
            {
                // New effects animate the sub-cursors over four frames, with the same timing as
                // the range marker.
                m_DorisSub[i].m_SpriteNum += ((GameMain.SystemTimer + m_Player.m_PlIndex >> 2) & 3);
            }
            Vector2 curPos = wgObjPlayerDoris.GetCurPos(i);
            m_DorisSub[i].transform.SetLocalPosX(curPos.x * m_DorisSubFade);
            m_DorisSub[i].transform.SetLocalPosY(curPos.y * m_DorisSubFade);
        }
    }
}
