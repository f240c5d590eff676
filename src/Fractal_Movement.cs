/*
 * Moves the player by adding force from the Horizontal and Vertical axes on each physics step.
 * Speed is reduced while either of two Perform_Action components is charging. The player turns
 * toward target, or toward the input direction when there is no target, and has_input in
 * Fractal_States records whether there was input this step.
 */
using UnityEngine;

public class Fractal_Movement : MonoBehaviour
{
    public float speed_norm = 60f;
    public float chargeSlowDown = 5f;
    public float speed_min = 10f;
    private Rigidbody2D my_rigidbody;
    public GameObject target;
    private float speed_cur;
    private float speed_cur_x;
    private float speed_cur_y;
    private Perform_Action Melee;
    private Perform_Action Range;
    private Fractal_States my_status;

    // Start is called before the first frame update
    private void Start()
    {
	    // The first Perform_Action found is treated as melee and the second as range, so at least
	    // two are needed.
	    Perform_Action[] Actions = GetComponents<Perform_Action>();
		my_status = gameObject.GetComponent<Fractal_States>();
	    my_rigidbody = gameObject.GetComponent<Rigidbody2D>();
	    Melee = Actions[0];
	    Range = Actions[1];
    }

    // Update is called once per frame
    private void FixedUpdate()
    {
	    my_status.has_input = false;
	    speed_cur = speed_norm;
	    UpdateRotation();
	    if (Melee && Melee.is_charging)
	    {
		    // Speed is divided by 1 + charge_time × chargeSlowDown: 60 with 0.5 s of charge and a
		    // slow-down of 5 gives about 17. Two charges compound, and speed_min is the floor.
		    speed_cur /= 1 + Melee.charge_time * chargeSlowDown;
	    }
	    if (Range && Range.is_charging)
	    {
		    speed_cur /= 1 + Range.charge_time * chargeSlowDown;
	    }
	    if (speed_cur < speed_min)
	    {
		    speed_cur = speed_min;
	    }
		float iX = Input.GetAxis("Horizontal");
        float iY = Input.GetAxis("Vertical");
        
        if (iX != 0 || iY != 0)
        {
	        my_status.has_input = true;
        }
	    // Diagonal input is scaled by 1/√2, so full input on both axes has length 1 rather than
	    // about 1.41.
	    if (iX != 0 && iY != 0)
	    {
		    iX /= Mathf.Sqrt(2);
		    iY /= Mathf.Sqrt(2);
	    }
	    Vector2 myInput = new Vector2(iX, iY);
	    my_rigidbody.AddForce(myInput * speed_cur);
    }

	/// <summary>
	/// With no target, rotation snaps to one of eight 45° steps from the sign of each axis; no
	/// input leaves the rotation unchanged.
	/// </summary>
	private void UpdateRotation()
	{
	    if (target)
	    {
		    Vector3 diff = target.transform.localPosition - transform.localPosition;
		    float rot = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		    transform.rotation = Quaternion.Euler(0f,0f, rot);
        }
        else if(Input.GetAxis("Horizontal") < 0)
        {
            if (Input.GetAxis("Vertical") < 0)
                my_rigidbody.rotation = -135;
            else if (Input.GetAxis("Vertical") > 0)
                my_rigidbody.rotation = 135;
            else
                 my_rigidbody.rotation = 180;
        }
        else if(Input.GetAxis("Horizontal") > 0)
        {
            if (Input.GetAxis("Vertical") < 0)
                my_rigidbody.rotation = -45;
            else if (Input.GetAxis("Vertical") > 0)
                my_rigidbody.rotation = 45;
            else
                my_rigidbody.rotation = 0;
        }
        else if(Input.GetAxis("Vertical") < 0)
            my_rigidbody.rotation = -90;
        else if(Input.GetAxis("Vertical") > 0)
            my_rigidbody.rotation = 90;
	}
}
