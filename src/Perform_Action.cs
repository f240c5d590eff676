/*
 * Turns one input button into an action. A press arms it when the player can act. Holding the
 * button builds charge_time, shrinks the sprite and signals once when the charge threshold is
 * reached. Release fires charge_action if it is charged and its object is active, or still_action
 * otherwise, and pays mana when a mana bar is set. is_charging is published each frame for
 * Fractal_Movement, and a release made while time is paused is remembered and handled on the first
 * unpaused frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Perform_Action : MonoBehaviour
{
	public Fractal_Scaler scaler;
	public string action_input;
	public Bar_Modifier mana_bar;
	public Action still_action;
	public Action charge_action;
	public Action move_action;
	public float charge_time;
	/// <summary>
	/// Starts true, so nothing fires until a fresh press is seen.
	/// </summary>
	private bool has_acted = true;
	public AudioClip a_charge;
	public AudioClip a_noAct;
	public float charge_screen_shake = 10;
	public float noAct_screen_shake = 20;
	public float noAct_shake_time = 0.5f;
	public ParticleBurstSettings particleCharge;
	public bool is_charging;
	private bool is_shaking;
	private bool releasedOnPause;

	// Start is called before the first frame update
	private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
	    bool canAct = false;
	    if (mana_bar)
	    {
		    // && binds before ||: still actions with zero cost are always allowed, and otherwise
		    // the bar needs mana above zero and must not be refilling from empty.
		    if (still_action.GetCost() <= 0 || mana_bar.GetCur() > 0 && !mana_bar.isEmptyRefilling())
		    {
			    canAct = true;   
		    }
	    }
	    else
	    {
		    canAct = true;
	    }
	    is_charging = false;
	    if (Input.GetButtonDown(action_input) && canAct)
	    {
	    	releasedOnPause = false;
		    EventManager.Catch("playerMelee");
		    EventManager.Catch("playerChargeMelee");
		    EventManager.Catch("playerDashed");
		    EventManager.Catch("playerChargeDashed");
		    EventManager.Catch("playerCharged");
		    has_acted = false;
	    }
	    
        if (Time.timeScale == 0)
        {
        	if (Input.GetButtonUp(action_input) && !releasedOnPause && canAct)
                {
		    releasedOnPause = true;
                }
	    	return;
        }
	    
	    if (Input.GetButton(action_input) && canAct && !has_acted)
	    {
	    	charge_time += Time.deltaTime;
                if (charge_time < charge_action.GetCharge())
            	{
		    // The sprite shrinks linearly to half width at the threshold: with a 1 s charge,
		    // holding for 0.5 s gives 0.75, and it stays at 0.5 after the threshold.
		    scaler.Scale(1 - charge_time / charge_action.GetCharge() / 2, 0.05f);
            	}
		else
		{
		    scaler.Scale(0.5f, 0.05f);
		}
            	// This is true only on the frame charge_time crosses the threshold, so the charge
            	// sound, shake and burst happen once per hold.
            	if (charge_time >= charge_action.GetCharge() 
                            && (charge_time - Time.deltaTime) < charge_action.GetCharge() 
                            && charge_action.gameObject.activeSelf)
            	{
                	GetComponent<AudioSource>().clip = a_charge;
                	GetComponent<AudioSource>().Play();
				    // This lasting shake is undone by the negative call on release.
				    ScreenShake.permaShake(charge_screen_shake);
				    is_shaking = true;
					ParticleCreator.CreateBurst(particleCharge, gameObject);

			    }
                is_charging = true;
        }
        if (Input.GetButtonUp(action_input) || releasedOnPause)
	{
		// A release remembered during pause is answered once.
		releasedOnPause = false;
		if (is_shaking)
		{
		    ScreenShake.permaShake(-charge_screen_shake);
		    is_shaking = false;
		}
	    if (!canAct)
	    {
			GetComponent<AudioSource>().clip = a_noAct;
			GetComponent<AudioSource>().Play();
			ScreenShake.AddShake(noAct_screen_shake, noAct_shake_time);
	    }
            if (mana_bar)
            {
                if (canAct)
                {
                    // The still action is used when the charge threshold was not reached or the
                    // charge action's object is inactive.
                    if (charge_time < charge_action.GetCharge() || !(charge_action.gameObject.activeSelf))
                    {
                        if (!has_acted)
                        {
                            mana_bar.AlterBar(-still_action.GetCost());
                            still_action.Activate();
                        }
                    }
                    else
                    {
                        if (!has_acted)
                        {
							EventManager.HardThrow("playerCharged");
							mana_bar.AlterBar(-charge_action.GetCost());
                            charge_action.Activate();
                        }
                    } 
                    // With a mana bar, a release while unable to act leaves charge_time and
                    // has_acted unchanged.
                    charge_time = 0;
                    has_acted = true;
                }
            }
            else
            {
                if (charge_time < charge_action.GetCharge() || !(charge_action.gameObject.activeSelf))
                {
                    if (!has_acted)
                    {
                        still_action.Activate();
                    }
                }
                else
                {
                    if (!has_acted)
                    {
						EventManager.HardThrow("playerCharged");
						charge_action.Activate();
                    }
                }
                charge_time = 0;
                has_acted = true;
            }
        }
	}
}
