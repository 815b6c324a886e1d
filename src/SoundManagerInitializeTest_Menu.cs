/*
 * Test menu that steps the sound manager through initialization on button input, polling each
 * frame until it reports ready and then playing one sound, while OnGUI shows the current step.
 */
using UnityEngine;

public class SoundManagerInitializeTest_Menu : MonoBehaviour
{
	private enum State : int
	{
		None = 0,
		Initialize,
		Initializing,
		Initialized
	}

	private State _state = State.None;
	private int _soundBankNo = 0;

	void Start()
	{
	}

	void Update()
	{
		// Buttons are read only while idle or initialized, so a press during initialization cannot
		// restart it.
		if(_state == State.None || _state == State.Initialized)
		{
			if(Input.GetButtonDown("P1 RR"))
			{
				_state = State.Initialize;
			}
			if(Input.GetButtonDown("P1 RD"))
			{
				// Flips the bank number between 0 and 1 and passes it to the sound manager at
				// once.
				_soundBankNo = _soundBankNo == 0 ? 1 : 0;
				SoundManager.SetSoundBankNo(_soundBankNo);
			}
		}

		switch(_state)
		{
		case State.None:
			break;
		case State.Initialize:
			SoundManager.Initialize();
			_state = State.Initializing;
			break;
		case State.Initializing:
			if(SoundManager.IsInitialized())
			{
				_state = State.Initialized;
				SoundManager.StartSound(16389);
			}
			break;
		case State.Initialized:
			break;
		}
	}

	public void OnGUI()
	{
		string msg;

		switch(_state)
		{
		case State.Initialize:
			msg = "初期化します！";
			break;
		case State.Initializing:
			msg = "初期化中です...";
			break;
		case State.Initialized:
			msg = "初期化しました！";
			break;
		// Covers None, the step before any button press.
		default:
			msg = "初期化してください！";
			break;
		}
		GUI.Label(new Rect(10, 10, 320, 40), msg);
	}
}
