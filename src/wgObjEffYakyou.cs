/*
 * Animates a piece launched from an offset to a target point. SetTarget stores the target and
 * picks a 16-direction sprite table by gun type, then _Step runs a state machine in m_Step0. The
 * piece launches with a speed derived from the offset, spins and falls under gravity, and then
 * takes one of two paths. In the old effect it releases on landing or after a timeout. In the new
 * effect it bounces once, comes to rest, and releases after a wait that blinks the sprite in its
 * last 30 steps.
 */
using System;

public class wgObjEffYakyou : wgObjEffect
{
    private wgObjPlayer.GunType m_GunType;

    private UnityEngine.Vector3 m_TgtPos;

    private float m_AglZ;

    private float m_AglSpd;

    private float m_Frame;

    private float m_Wait;

    /// <summary>
    /// Three tables of 16 sprites, one entry per 22.5 degrees of rotation.
    /// </summary>
    private int[][] SprTbl = new int[][]
    {
        new int[16]
        {
            76, 77, 78, 79, 80, 81, 74, 75, 76, 77,
            78, 79, 80, 81, 74, 75
        },
        new int[16]
        {
            84, 85, 86, 87, 88, 89, 90, 91, 92, 93,
            94, 95, 96, 97, 82, 83
        },
        new int[16]
        {
            102, 103, 104, 105, 106, 107, 108, 109, 110, 111,
            112, 113, 98, 99, 100, 101
        }
    };

    private int[] m_SprTbl;

    /// <summary>
    /// Must be called before the first _Step, which reads m_SprTbl. The old effect always uses the
    /// first table, whatever the gun.
    /// </summary>
    public void SetTarget(UnityEngine.Vector3 TgtPos, wgObjPlayer.GunType GunType)
    {
        m_TgtPos = TgtPos;
        m_GunType = GunType;
        switch (GunType)
        {
            case wgObjPlayer.GunType.SGun:
                m_SprTbl = SprTbl[1];
                break;
            case wgObjPlayer.GunType.GGun:
            case wgObjPlayer.GunType.VGun:
                m_SprTbl = SprTbl[2];
                break;
            default:
                m_SprTbl = SprTbl[0];
                break;
        }
        if (!GameMain.isNewEffect)
        {
            m_SprTbl = SprTbl[0];
        }
    }

    public override void _Step()
    {
        switch (m_Step0)
        {
            // Speed's x comes from the vertical offset and its y from the horizontal distance plus
            // 64, so the piece always starts upward. For example, an offset of (32, 0) gives (0,
            // 3), normalised to (0, 1), scaled by 4 plus a random amount, and then given 1 more in
            // y.
            case 0:
                if (GameMain.isNewEffect)
                {
                    m_Wait = 60f + (float)GameMain.GetRandom(30);
                }
                else
                {
                    m_Wait = 15f + (float)GameMain.GetRandom(15);
                }
                UnityEngine.Vector3 vector = m_TgtPos - base.transform.position;
                m_Spd.x = vector.y * (1f / 32f);
                m_Spd.y = (UnityEngine.Mathf.Abs(vector.x) + 64f) / 32f;
                m_Spd.z = 0f;
                if (vector.x > 0f)
                {
                    DFlagHRev = true;
                    m_Spd.x = 0f - m_Spd.x;
                }
                m_Spd = UnityEngine.Vector3.Normalize(m_Spd) * (4f + GameMain.GetRandomF(1f));
                m_Spd.y += 1f;
                m_Spd.x *= 0.5f;
                m_AglSpd = GameMain.GetRandomFPM(1f);
                m_AglZ = 30f;
                m_Frame = GameMain.GetRandom(16);
                // Moves 2% of the horizontal and 5% of the vertical offset toward the target, and
                // one unit along z.
                base.transform.AddPosX(vector.x * (1f / 50f));
                base.transform.AddPosY(vector.y * 0.05f);
                base.transform.AddPosZ(1f);
                Step0Inc();
                break;
            case 1:
                // Spin decays by 5% per step, and gravity takes 0.5 from the y speed.
                m_AglSpd *= 0.95f;
                m_AglZ += m_AglSpd * 4f;
                m_Spd *= 0.999f;
                m_Spd.y -= 0.5f;
                base.transform.AddPos(m_Spd.x, m_Spd.y, 0f);
                // In the old effect the wait counts down during flight, and any landing also
                // releases the piece.
                if (!GameMain.isNewEffect)
                {
                    m_Wait -= 1f;
                    if (m_Wait < 0f)
                    {
                        Release();
                        return;
                    }
                }
                if (m_Spd.y < 0f && base.transform.position.y < (float)(StageRoot.Ground + 4))
                {
                    if (!GameMain.isNewEffect)
                    {
                        Release();
                        return;
                    }
                    // Bounce: x speed keeps a quarter of its value plus random jitter, and y speed
                    // reverses at half strength.
                    m_Spd.x = m_Spd.x * 0.25f + GameMain.GetRandomFPM(0.5f);
                    m_Spd.y *= -0.5f;
                    base.transform.SetPosY(StageRoot.Ground + 4);
                    m_AglSpd = GameMain.GetRandomFPM(1f);
                    Step0Inc();
                }
                break;
            case 2:
                m_Spd *= 0.99f;
                m_Spd.y -= 0.5f;
                m_AglSpd *= 0.95f;
                m_AglZ += m_AglSpd * 4f;
                base.transform.AddPos(m_Spd.x, m_Spd.y, 0f);
                if (m_Spd.y < 0f && base.transform.position.y < (float)(StageRoot.Ground + 4))
                {
                    m_AglSpd = GameMain.GetRandomFPM(1f);
                    m_Spd.x = GameMain.GetRandomFPM(1f) * 0.05f;
                    // On the second landing the piece lies at a random multiple of 180 plus 90
                    // degrees, with a small random slide.
                    m_AglZ = (float)(GameMain.GetRandom(2) * 180) + 90f;
                    base.transform.SetPosY(StageRoot.Ground + 4);
                    Step0Inc();
                }
                break;
            case 3:
                // Resting: the piece is pinned to the ground, and every gun except GGun keeps
                // rolling and sliding. In the new effect the wait counts down only here.
                base.transform.SetPosY(StageRoot.Ground + 4);
                if (m_GunType != wgObjPlayer.GunType.GGun)
                {
                    m_AglZ += m_AglSpd;
                    base.transform.AddPosX(m_Spd.x);
                }
                m_Wait -= 1f;
                if (m_Wait < 0f)
                {
                    Release();
                    return;
                }
                break;
        }
        // Wait values stay whole numbers, so in the last 30 steps sprite 0 shows every third step.
        // Otherwise the angle picks one of 16 frames; e.g. 30 degrees rounds to index 1, and -22.5
        // wraps to 15 through the & 0xF mask.
        if (m_Wait < 30f && m_Wait % 3f == 0f)
        {
            m_SpriteRenderer.m_SpriteNum = 0;
        }
        else
        {
            m_SpriteRenderer.m_SpriteNum = m_SprTbl[UnityEngine.Mathf.RoundToInt(m_AglZ / 22.5f) & 0xF];
        }
    }
}
