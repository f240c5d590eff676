/*
 * Dash action: it plays its clip, raises the dash events and pushes my_Object's Rigidbody2D toward
 * the mouse cursor with a force of fixed size dashForce.
 */
using UnityEngine;

public class Action_Dash : Action
{
	public AudioClip a_dash;
	public GameObject my_Object;
	public float dashForce;

	// Start is called before the first frame update
	private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    public override void Activate()
    {
	    GetComponent<AudioSource>().clip = a_dash;
	    GetComponent<AudioSource>().Play();
	    if (EventManager.HardCatch("playerCharged"))
	    {
		    EventManager.Throw("playerChargeDashed");
	    }
	    EventManager.Throw("playerDashed");
	    Vector3 mousePos = Input.mousePosition;
	    mousePos = Camera.main.ScreenToWorldPoint(mousePos);
	    Vector3 myPos = my_Object.transform.position;
	    // Matching z and converting to Vector2 keep the direction in the play plane, and
	    // normalizing makes the push size independent of how far away the cursor is.
	    mousePos.z = myPos.z;
	    Vector2 dashDir = mousePos - myPos;
		dashDir.Normalize();
	    my_Object.GetComponent<Rigidbody2D>().AddForce(dashForce * dashDir);
    }
}
