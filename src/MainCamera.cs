/*
 * Keeps a 960x540 picture at 16:9 by shrinking the camera viewport each frame into a centred
 * letterbox or pillarbox.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {
	private Camera cam;
	//確保する画面のサイズ
	float width = 960;
	float height = 540;
	float pixelPerUnit = 100;

	void Update () {
		// 画面のアスペクト比
		float windowAspect = (float)Screen.height / (float)Screen.width;
		// 目的のアスペクト比
		float targetAspect = height / width;
		cam = GetComponent<Camera> ();
		//カメラが写す範囲を決める
		cam.orthographicSize = height / 2 / pixelPerUnit * 50;
		// Wider window, e.g. 2560x1080: magRate 0.5, newWidth 960/1280 = 0.75, x 0.125.
		if ( targetAspect > windowAspect ) {
			//表示倍率(画面の高さから逆算した目的のサイズの倍率)
			float magRate = height / Screen.height;
			//目的サイズを画面サイズの倍率で割る=目的の幅
			float newWidth = width / ( Screen.width * magRate ) ;
			cam.rect = new Rect( ( 1f - newWidth ) / 2 , 0f , newWidth , 1f);
		}
		else{
			// Taller window, e.g. 1920x1200: newHeight 540/600 = 0.9, bars of 0.05.
			float magRate = width / Screen.width;
			float newHeight = height / ( Screen.height * magRate ) ;
			cam.rect = new Rect( 0f, ( 1f - newHeight ) / 2 , 1f, newHeight );
		}
	}
}
