using UnityEngine;

public class TestCube : MonoBehaviour
{

	// Use this for initialization
	private void  Start ()
	{
	
	}
	
	// Update is called once per frame
	private void  Update ()
	{
	
	}

	private void  OnMouseDown ()
	{
		// Tapping this object's collider wipes both the plain and obscured prefs stores.
		PlayerPrefs.DeleteAll ();
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll ();
	}
}
