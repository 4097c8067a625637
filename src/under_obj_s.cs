using UnityEngine;

/// <summary>
/// Selection marker under a unit or building (the under_obj prefab). Enemy robots and buildings
/// send set_red to theirs.
/// </summary>
[System.Serializable]
public class under_obj_s : MonoBehaviour
{
	public void set_red ()
	{
	renderer.material.color = new Color(1, 0, 0, 1);
	}
}
