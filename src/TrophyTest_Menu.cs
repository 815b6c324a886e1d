using UnityEngine;

public class TrophyTest_Menu : MonoBehaviour
{
	private NetSys _netSys = null;

	// Use this for initialization
	void Start()
	{
		_netSys = NetSys.Create();
		_netSys.Initialize();
	}

	// Update is called once per frame
	void Update()
	{
		// Advanced every frame before the Idle check below reads its state.
		_netSys.Update();

		// Unlock presses are ignored unless idle.
		if(_netSys.state == NetSys.State.Idle)
		{
			if(Input.GetButtonDown("P1 RR"))
			{
				_netSys.UnlockTrophy(NetSys.TrophyId.TrophyID0);
			}
		}
	}

	public void OnGUI()
	{
		GUIStyle style = new GUIStyle(GUI.skin.GetStyle("Label"));

		// Determine the arbitrary line height for the style.
		float lineHeight = style.lineHeight;
		float height = lineHeight + (style.padding.top + style.padding.bottom);
		float left=10;
		float top = left;

		// _netSys stays null until Start creates it.
		if(_netSys != null)
		{
			GUI.Label(new Rect(500, top, 300, height), "_netSys.state = " + _netSys.state);
			// The second label goes one line lower.
			top += lineHeight;
			GUI.Label(new Rect(500, top, 300, height), "_netSys.result = " + _netSys.result);
		}
	}
}
