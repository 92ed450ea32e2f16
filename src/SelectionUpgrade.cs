/*
 * Switches between an armor object set and a power-up object set each time OnSelectionButtonPress
 * runs. It keeps its own upgradeNumber rather than DataManager's and raises no events.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectionUpgrade : MonoBehaviour {
	public Text selectionButtonText;
	private int upgradeNumber;
	public  GameObject[] objectForPowerUps;//0-Sprites
	public  GameObject[] objectForArmors;//0-Sprites

	void Start () 
	{

		this.upgradeNumber = 0;

	

	}
	
	void ActivateGameObject()
	{

		if (this.upgradeNumber == 0) 
		{

			for(int i=0;i<objectForArmors.Length;i++)
			{

				this.objectForArmors[i].SetActive(true);	
			}

			for(int i=0;i<objectForPowerUps.Length;i++)
			{
				
				this.objectForPowerUps[i].SetActive(false);	
			}



		} 
		else 
		{
			for(int i=0;i<objectForArmors.Length;i++)
			{
				
				this.objectForArmors[i].SetActive(false);	
			}
			
			for(int i=0;i<objectForPowerUps.Length;i++)
			{
				
				this.objectForPowerUps[i].SetActive(true);	
			}




		}
	}

	

	public void OnSelectionButtonPress()
	{

		// Flips between 0 and 1, so the first press after Start shows the power-ups and sets the
		// label to "Armors".
		this.upgradeNumber = 1 - upgradeNumber;

		if (this.upgradeNumber == 0) 
		{

			this.selectionButtonText.text="Power Ups";
		
		} 
		else 
		{

			this.selectionButtonText.text="Armors";
		
		}

		this.ActivateGameObject();
	
	}
}
