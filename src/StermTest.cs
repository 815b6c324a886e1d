using UnityEngine;

/// <summary>
/// Holds no state and every method body is empty, so it does nothing.
/// </summary>
public class StermTest : MonoBehaviour
{
	public StermTest()
	{	
	}


	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
