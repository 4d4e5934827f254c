/*
 * On Awake, loads the opponent prefab named by ControllerScript.team2, makes it a child of this
 * object at a fixed local scale, position and rotation, then asks this object to play its idle
 * animation.
 */
using UnityEngine;

public class EnemyInstantiationScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GameObject opponent= Instantiate(Resources.Load("Prefabs/Opponents/Opponent_"+ControllerScript.team2))as GameObject;
		opponent.name="mixamorig:Hips";
		opponent.transform.parent=gameObject.transform;
		opponent.transform.localScale =new Vector3(0.8372937f,0.8372937f,0.8372937f);
		opponent.transform.localPosition=new Vector3(0,1.142179f,0);
		opponent.transform.eulerAngles=new Vector3(0,0.0001f,0);
		gameObject.SendMessage("playIdleAnimation");
	}
}
