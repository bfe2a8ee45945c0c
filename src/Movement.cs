/*
 * Runs a guessing game in which the player is given a random creature, moves it around, and then
 * guesses which creature it is. OnGUI checks its flags in a fixed order (concept page, directions
 * page, start menu, guess buttons, end screen) and draws only the first one that is true. Pressing
 * Start calls pickChar. It picks a name from charList, places marker prefabs on tagged scene
 * objects, and spawns that creature's model under this transform. The trigger button switches
 * guess mode on and off. winTest checks a guess against isChar.
 */
using UnityEngine;
using System.Collections.Generic;

public class Movement : MonoBehaviour {
	string charGuess = "";
	string isChar = "";
	string topComm = "";
	/// <summary>
	/// While this is true, Update stops moving the player and OnGUI shows the guess buttons.
	/// </summary>
	bool isGuess;
	bool isEnd;
	bool isConcept;
	bool isDirect;
	/// <summary>
	/// Stays true until Start is pressed. While it is true, OnGUI never reaches the guess or end
	/// branches.
	/// </summary>
	bool isStart = true;
	/// <summary>
	/// These strings must match the case labels in pickChar and the strings passed to winTest.
	/// </summary>
	string[] charList = new string[]{"dog","ant","rabbit","snake","person"};

	public GameObject startPoint;
	

	/// <summary>
	/// These four prefabs are spawned by makePart, one on each object whose tag is in the matching
	/// list.
	/// </summary>
	public GameObject showFear;
	public GameObject showHung;
	public GameObject showAttr;
	public GameObject showPois;

	//Character objects
	public GameObject dogChar; //dog
	public GameObject antChar; //ant
	public GameObject rabbitChar; //rabbit
	public GameObject snakeChar; //snake
	public GameObject humanChar;//person

	//Tutorial pages
	public Texture conceptPage;
	public Texture directionPage;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!isGuess){
			// At full axis input this moves 10 units per second. The turn on the next line is 2
			// degrees per frame, not scaled by deltaTime.
			transform.position += transform.forward * 10 * Input.GetAxis("Vertical") * Time.deltaTime;
			transform.Rotate(Vector3.up * Input.GetAxis("Horizontal") * 2f);
			if (Input.GetButtonDown("trigger")){
				isGuess = true;
			}
		}
		else if (Input.GetButtonDown("trigger") && isGuess){
			Debug.Log(charGuess);
			charGuess = "";
			isGuess = false;
		}
	}

	void pickChar(){//pick and generate character
		string[] fearList = new string[0];
		string[] hungList = new string[0];
		string[] attList = new string[0];
		string[] poiList = new string[0];
		GameObject chaMod = new GameObject();
		// The integer overload of Random.Range excludes its upper bound, so the index is 0 to 4.
		isChar = charList[Random.Range(0,charList.Length)];

		switch(isChar)
		{
		case "dog":
			chaMod = dogChar;
			fearList = new string[]{"snake"};
			hungList = new string[]{"rabbit","pizza"};
			attList = new string[]{"person","dog","frisbee"};
			poiList = new string[]{"chocolate"};
			break;
		case "ant":
			chaMod = antChar;
			fearList = new string[]{};
			hungList = new string[]{"chocolate","fruit","pizza","bread"};
			attList = new string[]{"anthill"};
			poiList = new string[]{};
			break;
		case "rabbit":
			chaMod = rabbitChar;
			fearList = new string[]{"snake","person","dog"};
			hungList = new string[]{"vegetable"};
			attList = new string[]{"rabbit"};
			poiList = new string[]{};
			break;
		case "snake":
			chaMod = snakeChar;
			fearList = new string[]{"dog","person"};
			hungList = new string[]{"rabbit"};
			attList = new string[]{};
			poiList = new string[]{};
			break;
		case "person":
			chaMod = humanChar;
			fearList = new string[]{"snake"};
			hungList = new string[]{"pizza","fruit","bread","chocolate"};
			attList = new string[]{"dog","rabbit","person"};
			poiList = new string[]{};
			break;
		default:
			break;
		}
		// Each list string is used as a tag, and an empty list spawns nothing.
		makePart (fearList, showFear);
		makePart (hungList, showHung);
		makePart (attList, showAttr);
		makePart (poiList, showPois);

		GameObject go = Instantiate(chaMod, startPoint.transform.position, Quaternion.identity) as GameObject;
		// The prefab needs a ViewFind with viewPoint set. This transform moves to that point
		// before the model is parented, so the model keeps its offset from it.
		transform.position = go.GetComponent<ViewFind> ().viewPoint.transform.position;
		transform.rotation = go.GetComponent<ViewFind> ().viewPoint.transform.rotation;
		go.transform.parent = transform;
	}

	/// <summary>
	/// Matches are gathered for all tags first. A repeated tag adds its objects twice and spawns
	/// duplicate markers.
	/// </summary>
	void makePart (string[] targList, GameObject thisPart) {
		var targs = new List<GameObject>();
		foreach (var t in targList) 
		{
			targs.AddRange(GameObject.FindGameObjectsWithTag(t));
		}
		foreach (var t in targs) 
		{
			Instantiate(thisPart, t.transform.position, Quaternion.identity);
		}
	}

	void OnGUI () {

		GUI.Box (new Rect ((Screen.width * 0.5f) - 75, Screen.height * 0.1f, 150, 30), topComm);

		if (GUI.Button (new Rect (Screen.width * 0.8f, Screen.height * 0.1f, 100, 30), "Exit")) {
			Application.Quit ();
		}

		if (isConcept) {
			GUI.DrawTexture(new Rect (0,0,Screen.width,Screen.height), conceptPage);
			if(GUI.Button (new Rect (Screen.width * 0.9f -50, Screen.height * 0.9f, 100, 20), "Back")){
				isConcept = false;
			}
		}
		else if (isDirect) {
			GUI.DrawTexture(new Rect (0,0,Screen.width,Screen.height), directionPage);
			if(GUI.Button (new Rect (Screen.width * 0.9f -50, Screen.height * 0.9f, 100, 20), "Back")){
				isDirect = false;
			}
		}
		else if (isStart){
			if(GUI.Button (new Rect (Screen.width * 0.5f -50, Screen.height * 0.2f, 100, 20), "Concept")){
				isConcept = true;
			}
			if(GUI.Button (new Rect (Screen.width * 0.5f -50, Screen.height * 0.40f, 100, 20), "Directions")){
				isDirect = true;
			}
			if(GUI.Button (new Rect (Screen.width * 0.5f -50, Screen.height * 0.6f, 100, 50), "Start")){
				isStart = false;
				pickChar ();
			}

		}
		else if (isGuess) {
			topComm = "Who are you?";
		
			// Buttons sit at 30% to 70% of screen width. Subtracting 27.5 centres each 55-wide
			// button on its mark.
			if(GUI.Button (new Rect (Screen.width * 0.3f-27.5f,  Screen.height * 0.9f,55, 30), "Ant")){
				winTest("ant");
			}
			if(GUI.Button (new Rect (Screen.width * 0.4f-27.5f, Screen.height * 0.9f, 55, 30), "Rabbit")){
				winTest("rabbit");
			}
			if(GUI.Button (new Rect (Screen.width * 0.5f-27.5f, Screen.height * 0.9f,55, 30), "Human")){
				winTest("person");
			}
			if(GUI.Button (new Rect (Screen.width * 0.6f-27.5f,Screen.height * 0.9f,55, 30), "Snake")){
				winTest("snake");
			}
			if(GUI.Button (new Rect (Screen.width * 0.7f-27.5f,Screen.height * 0.9f,55, 30), "Dog")){
				winTest("dog");
			}
		}
		else if (isEnd) {
				if(GUI.Button (new Rect (Screen.width * 0.5f -50, Screen.height * 0.6f, 100, 100), "Restart?")){
					Application.LoadLevel(0);
			}
		}
	}

	/// <summary>
	/// A wrong guess only changes the message and returns to movement. A correct guess sets isEnd,
	/// so the Restart button shows once isGuess is cleared.
	/// </summary>
	void winTest(string guess){
		if (guess == isChar) {
			isEnd = true;
			topComm = "I believe you're correct";
		}
		else {
			topComm = "Hmm, I don't think so";
		}
		isGuess = false;
	}

}
