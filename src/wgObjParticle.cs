/*
 * Runs a ParticleSystem in step with the game's fixed 60-per-second steps. _Step counts steps and
 * releases a non-looping system once its duration has elapsed. Update scales playback speed so the
 * steps since the last frame play in that frame's time.
 */
using UnityEngine;

//パーティクル単体
public class wgObjParticle : wgObjEffect
{
	public ParticleSystem m_ParticleSystem;
	float m_LifeTime;
	float m_UpdateFrame;
    int m_Alg;
    int m_AnmNum;
    
    int m_YB1;
    int m_YB2;
    int m_YB3;
    
	float m_GroundY;


	public void SetPram(wgObjEffect Parent, int Alg, Vector3 Spd,int Anm, int YB1,int YB2,int YB3)
	{
        m_Alg = Alg;
        m_AnmNum = Anm;
		m_YB1 = YB1;
		m_YB2 = YB2;
		m_YB3 = YB3;
		m_Spd = Spd;

		
		m_GroundY = StageRoot.Ground;
		if (Parent as wgObjCharacter) {m_GroundY=((wgObjCharacter)Parent).m_StartPos.y;};
	}
    public override void _Init()
    {
        base._Init();
        m_ParticleSystem = GetComponent<ParticleSystem>();
	}

	public override void _Step ()
	{
		m_UpdateFrame++;
		
		AnmSetChk(m_AnmNum);
		

		m_LifeTime+=1.0f/60;
		if (!(m_ParticleSystem.loop) && m_LifeTime > m_ParticleSystem.duration)
		{
		Release();
		}
	}
    public override void Update()
    {
		if (isInit) {
			// Example: 2 steps during a 1/60 s frame give (2/60)/(1/60) = 2, double speed.
			m_ParticleSystem.playbackSpeed = (m_UpdateFrame/60)/Time.deltaTime;
			m_UpdateFrame = 0;
		}
        
        
    }
}
