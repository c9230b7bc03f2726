using UnityEngine;

/// <summary>
/// Logo splash that moves on to MainGame on a tap or after 1.5 seconds.
/// </summary>
public class SceneElroroLogo : MonoBehaviour {

	
	public float nT;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp (0))
			Application.LoadLevel ("MainGame");
		
		// nT adds up elapsed seconds until the 1.5 s limit is reached.
		if(nT < 1.5f)
		{
			nT += Time.deltaTime;
		}
		else
		{
			Application.LoadLevel ("MainGame");
		}
	}
}
