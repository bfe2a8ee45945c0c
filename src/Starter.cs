using UnityEngine;

/// <summary>
/// Scene 0 entry point: any key loads scene 1.
/// </summary>
public class Starter : MonoBehaviour {
	public static string stuffList = "Listed String";
	public GameObject Circle;
	static GameObject kept;

	// Use this for initialization
	void Start () {
		// Keeps one Circle alive through the scene switch below.
		if (kept == null) DontDestroyOnLoad(kept = Circle);
		else Destroy(Circle);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown){
			Application.LoadLevel(1);
		}
	}
}
