// The host's enemy camps of missions 2-5.
using UnityEngine;

public static partial class Scenes
{
	static void EnemyCamps(int n)
	{
	}
}
