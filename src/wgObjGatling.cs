using UnityEngine;

/// <summary>
/// Burst shown when rapid-fire mode starts. It shrinks quadratically from scale 256 and goes from
/// clear orange to opaque white over 40 steps.
/// </summary>
public class wgObjGatling : wgObjPlShot
{
    private float m_Fade;

    private MeshRenderer m_MeshRenderer;

    public override void _Init()
    {
        base._Init();
        m_MeshRenderer = GetComponent<MeshRenderer>();
        m_MeshRenderer.enabled = false;
    }

    public override void _Step()
    {
        switch (m_Step1)
        {
            case 1:
                // Pauses every other object on every step while the burst plays.
                wgObjSys.Pause(wgObjSys.PAUSE_MASK.Gatling, false);
                m_MeshRenderer.enabled = true;
                base.transform.SetLocalSclX(256f * m_Fade * m_Fade);
                base.transform.SetLocalSclY(256f * m_Fade * m_Fade);
                m_MeshRenderer.material.color = Vector4.Lerp(new Vector4(1f, 1f, 1f, 1f), new Vector4(1f, 0.5f, 0f, 0f), m_Fade);
                m_Fade -= 0.025f;
                if (m_Fade <= 0f)
                {
                    m_MeshRenderer.enabled = false;
                    Step1Set(0);
                }
                break;
        }
    }

    /// <summary>
    /// Calling again while it plays restarts the burst at full size.
    /// </summary>
    public void StartGatlingMode()
    {
        m_Fade = 1f;
        Step1Set(1);
    }
}
