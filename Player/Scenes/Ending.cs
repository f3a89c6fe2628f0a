using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>The ending scene (asked for as "Ending" by stage 20 and as "ED" by the clear screen's next button).</summary>
		static void EndingScene()
		{
		}
	}
}
