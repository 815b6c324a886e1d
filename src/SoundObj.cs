using UnityEngine;

public class SoundObj : MonoBehaviour {

	AudioSource _AudioSource;
	// Use this for initialization
	void Start () {

		_AudioSource = GetComponent<AudioSource> ();

		_AudioSource.Play ();

	
	}
	
	// Update is called once per frame
	void Update () {

		// Once the clip ends the object destroys itself; it needs an AudioSource on it.
		if (_AudioSource.isPlaying == false) {


			Destroy (this.gameObject);
		}
	
	}
}
