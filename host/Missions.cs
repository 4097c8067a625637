// The host's mission scenes scene1..scene5.
using UnityEngine;

public static partial class Scenes
{
	static void MissionScene(int n)
	{
	}
}
