using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>The example scene for the game's components that no scene here holds.</summary>
		static void PartsScene()
		{
		}
	}
}
