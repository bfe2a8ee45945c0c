using UnityEngine;

/// <summary>
/// Marks the eye position on each creature model so the player camera can snap to it.
/// </summary>
public class ViewFind : MonoBehaviour {

	public GameObject viewPoint;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
