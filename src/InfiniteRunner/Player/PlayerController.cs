using UnityEngine;

namespace InfiniteRunner.Player
{
	public class PlayerController : MonoBehaviour {

		public static PlayerController instance;

		// The lives: one life slot each.
		public int maxCollisions;
		public bool onGround;

		void Awake()
		{
			instance = this;
		}
	}
}
