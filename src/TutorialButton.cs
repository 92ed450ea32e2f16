/*
 * Toggles a button between all-red and all-white normal, highlighted and pressed colors on each
 * ChangeColorButton call, starting from the unpressed state.
 */
using UnityEngine;
using UnityEngine.UI;



public class TutorialButton : MonoBehaviour {

	private bool wasPressed;
	private Button button;

	void Start () {
	
		wasPressed = false;
		button=this.gameObject.GetComponent<Button>();

	}
	
	void Update () {
	
	}

	//Change a button color
	public void ChangeColorButton()
	{
		wasPressed = !wasPressed;

		// ColorBlock is a struct, so the edited copy must be assigned back to button.colors.
		ColorBlock buttonColors =button.colors;
		if(wasPressed==true)
		{
			buttonColors.normalColor=Color.red;
			buttonColors.highlightedColor=Color.red;
			buttonColors.pressedColor=Color.red;
			button.colors=buttonColors;
		}
		else
		{
			buttonColors.normalColor=Color.white;
			buttonColors.highlightedColor=Color.white;
			buttonColors.pressedColor=Color.white;
			button.colors=buttonColors;
		}
	}
}
