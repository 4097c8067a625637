/*
 * Draws a fixed music credits text across the whole screen in the inspector-assigned GUIStyle.
 */
using UnityEngine;

[System.Serializable]
public class info_s:MonoBehaviour{
	
	public GUIStyle font;
	
	public virtual void Start(){
		
	}
	
	public virtual void Update(){
		
	}
	
	public virtual void OnGUI(){
		GUI.Label(new Rect(0,0,Screen.width,Screen.height),"Music:\nRoayalty Free 4.0:\nMachinimasound\nAlex Sample\nJordan Example",font);
	}
}
