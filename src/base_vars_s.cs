using UnityEngine;

/// <summary>
/// Mission state on the "base_vars" object: the player's money (uranium) and the mission number.
/// </summary>
[System.Serializable]
public class base_vars_s : MonoBehaviour
{
	public float money;
	public int mission;
}
