using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug keys: a full heal and an instant wave clear.
/// </summary>
public class CheatCodes : MonoBehaviour
{
    public Bar_Modifier hpBar;
    public Enemy_Controller eController;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    //if the healing cheat is pressed
		if(Input.GetButtonDown("CHEATheal")){
			//heal the player
			hpBar.SetValues(100f,100f);
		}	
		//if the wave cheat is pressed and the enemy controller is active
		if(Input.GetButtonDown("CHEATwave") && eController.isActiveAndEnabled){
			//set the remaining count of the current wave to zero then clear it
			eController.enemiesToKill = 0;
			// Adding zero plays no clear sound and logs nothing, but still runs the zero check, so
			// the wave ends at once.
			eController.addToKillCount(0);
		}
	}
}
