/*
 * Base component for a player action: it stores a mana cost, a charge threshold and frame timings,
 * exposes them through getters, and leaves Activate empty for subclasses to override.
 */
using UnityEngine;

public class Action : MonoBehaviour
{
	public float action_cost;
	public float action_charge;
	public float action_frame_startup;
	public float action_frame_active;
	public float action_frame_recovery;

	// Start is called before the first frame update
	private void Start()
	{
		
	}

    // Update is called once per frame
    private void Update()
    {
        
    }

	/// <summary>
	/// Does nothing here; Perform_Action calls it when the action button is released.
	/// </summary>
	public virtual void Activate()
	{
		
	}

	public float GetCost()
	{
		return action_cost;
	}
	
	public float GetCharge()
        {
                return action_charge;
        }
	public float GetFrames_Startup()
        {
                return action_frame_startup;
        }
	public float GetFrames_Active()
        {
                return action_frame_active;
        }
	public float GetFrames_Recovery()
        {
                return action_frame_recovery;
        }
}
