/*
 * Plays the closing screen: it fades in from black over 1.5 s, holds for 3 s, fades out over 1.5 s
 * and then loads the Title scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ThankYouForPlaying : MonoBehaviour
{
	public Image m_BackGround;
	void Awake()
	{
		Common.LoadScene();
	}

	// Use this for initialization
	void Start ()
	{
		m_BackGround.gameObject.SetActive(true);
		StartCoroutine("StartSeq");
	}
	
	public IEnumerator StartSeq()
	{
		// A zero-length fade-out starts the screen black before the fade-in.
		Common.FadeOut(0);
		yield return new WaitForSeconds(0.5f);
		Common.FadeIn(1.5f);
		while(!Common.FadeSync()) yield return null;

		yield return new WaitForSeconds(3.0f);
		Common.FadeOut(1.5f);
		while(!Common.FadeSync()) yield return null;
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("Title");
	}
}
