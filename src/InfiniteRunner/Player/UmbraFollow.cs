/*
 * Keeps this object under the player. Each frame it casts a ray straight down from the player onto
 * the Platform layer and places itself at the player's x and z, 0.01 above the hit point. With no
 * hit, it falls back to the player's own height plus 0.01, but only while PlayerController reports
 * onGround; otherwise it stays where it is.
 */
using UnityEngine;
using System.Collections;

namespace InfiniteRunner.Player 
{
	public class UmbraFollow : MonoBehaviour {

		private Transform playerTransform;
		private PlayerController playerController;
		void Start () {
			StartCoroutine(this.InitPlayer());
		}

		//Attach to the player, so we can see where I look!
		IEnumerator InitPlayer()
		{
			
			playerController = PlayerController.instance;
			GameObject character = GameObject.Find("Character");
			// Polls once per frame until a GameObject named "Character" exists; Update does
			// nothing until playerTransform is set.
			while(character==null)
			{
				yield return null;
				character = GameObject.Find("Character");
			}
			playerTransform = character.transform;
			
		}
		void Update () {

			if(playerTransform!=null)
			{

			RaycastHit hit;
			
				if(Physics.Raycast(playerTransform.position, -Vector3.up, out hit, Mathf.Infinity, ( 1 << LayerMask.NameToLayer("Platform"))))
				{
					Debug.DrawLine(this.transform.position, -Vector3.up, Color.red);
					this.transform.position = new Vector3( 
				                                      playerTransform.position.x
				                                      , hit.point.y+0.01f, 
				                                      playerTransform.position.z );

				} else if ( playerController.onGround ){
				
					this.transform.position = new Vector3(  playerTransform.position.x
					                                      , playerTransform.position.y+0.01f, 
					                                      playerTransform.position.z );
				
				
			}
		}
		}
	}
}
