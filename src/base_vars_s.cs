using UnityEngine;

/// <summary>
/// Mission state on the "base_vars" object: the player's money (uranium), the mission number, the
/// pause menu (Escape, or Continue sending "pause_press") and the mission's goal, whose completion
/// opens the next mission and returns to mission select.
/// </summary>
[System.Serializable]
public class base_vars_s : MonoBehaviour
{
	public float money;
	public int mission;
	public GameObject pause_continue;
	public GameObject pause_exit;
	public GUIStyle font;
	private int paused;
	private GameObject my_pause_continue;
	private GameObject my_pause_exit;
	private string lang;

	void Start ()
	{
	lang = PlayerPrefs.GetString("lang");
	}

	void Update ()
	{
	if (Input.GetKeyDown(KeyCode.Escape)) pause_press();
	}

	void FixedUpdate ()
	{
	// Goals as the briefings give them: uranium for missions 1 and 2, the enemy buildings for 3
	// and 4, the buildings and the robots for 5.
	bool won = false;
	if (mission == 1) won = money >= 2000;
	if (mission == 2) won = money >= 3000;
	if ((mission == 3) || (mission == 4) || (mission == 5)) won = GameObject.FindGameObjectsWithTag("enemy_building").Length == 0;
	if (mission == 5) won = won && GameObject.FindGameObjectsWithTag("enemy").Length == 0;
	if (won)
		{
		if (mission < 5) PlayerPrefs.SetString("level" + (mission + 1), "open");
		Application.LoadLevel("mission_select");
		}
	}

	void OnGUI ()
	{
	if (lang == "rus") GUI.Label(new Rect(Screen.width*0.01f, Screen.height*0.01f, Screen.width*0.2f, Screen.height*0.05f), "УРАН: " + money, font);
	else GUI.Label(new Rect(Screen.width*0.01f, Screen.height*0.01f, Screen.width*0.2f, Screen.height*0.05f), "URANIUM: " + money, font);
	}

	// Toggles the pause: time stops, every object gets "pause" and the menu is shown; or the menu
	// goes, every object gets "play" and time runs again.
	public void pause_press ()
	{
	string message = paused == 0 ? "pause" : "play";
	paused = 1 - paused;
	Time.timeScale = paused == 1 ? 0 : 1;
	foreach (GameObject obj in FindObjectsOfType(typeof(GameObject)))
		obj.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	if (paused == 1)
		{
		my_pause_continue = (GameObject)Instantiate(pause_continue, Vector3.zero, Quaternion.Euler(0, 0, 0));
		my_pause_exit = (GameObject)Instantiate(pause_exit, Vector3.zero, Quaternion.Euler(0, 0, 0));
		}
	else
		{
		Destroy(my_pause_continue);
		Destroy(my_pause_exit);
		}
	}
}
