/*
 * Holds three UI Text references, label, coins and price, and has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;


public class Pack : MonoBehaviour {

	public Text label;

	public Text coins;
	public Text price;



}
