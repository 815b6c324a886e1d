/*
 * Scrolls the object each step by m_ScrollSpd. When looping, it pulls the object back by
 * m_ScrollSpdMax once its world position passes that value.
 */
using UnityEngine;

//-------------------------------------------------
//
//-------------------------------------------------
public class	wgObjEnSt7Scroll : wgObjEnemy {
	public	Vector3	m_ScrollSpd;
	public	Vector3	m_ScrollSpdMax;
	public	bool	m_isLoop=true;

	public wgObjEnSt7Scroll(){
	}
	public override void _Init(){
		base._Init();
	}
	public override void _Step(){
		this.transform.AddPosX(m_ScrollSpd.x);
		this.transform.AddPosY(m_ScrollSpd.y);
		if(m_isLoop){		
			// Only the upper bound is checked, so each max value is both the limit and the wrap
			// distance.
			if(this.transform.position.x>m_ScrollSpdMax.x){
				this.transform.AddPosX(-m_ScrollSpdMax.x);
			}
			if(this.transform.position.y>m_ScrollSpdMax.y){
				this.transform.AddPosY(-m_ScrollSpdMax.y);
			}
		}
	}
}
