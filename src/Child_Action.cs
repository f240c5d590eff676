/*
 * Melee action: it raises a melee event, stretches the attack sprite through Fractal_Scaler, then
 * sets up HitBox_Code on the prefab and clones it Hitboxes times in a line ahead of my_Object.
 */
using UnityEngine;

public class Child_Action : Action
{
	public AudioClip a_attack;
	public GameObject HitBoxPrefab;
	public GameObject my_Object;
	public float Launch_Speed;
	public float Launch_Time;
	public float Launch_Damage;
	public int Hitboxes;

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
		GetComponent<AudioSource>().clip = a_attack;
		GetComponent<AudioSource>().Play();
		if (EventManager.HardCatch("playerCharged"))
		{
			EventManager.HardThrow("playerChargeMelee");
		}
		else
		{
			EventManager.HardThrow("playerMelee");
		}
		// The sprite widens to Hitboxes + 1 times its starting width for the active time, so 2
		// hitboxes triple it.
		gameObject.GetComponentInParent<Fractal_Scaler>().Scale(Hitboxes + 1, action_frame_active);
		if (HitBoxPrefab.GetComponent<HitBox_Code>())
		{
			// These settings are written onto the prefab itself, so every clone made in the loop
			// below copies them.
			HitBoxPrefab.GetComponent<HitBox_Code>().Active_Time = action_frame_active;
			Vector3 Launch_Direction = my_Object.GetComponent<Transform>().rotation * Vector2.right;
			HitBoxPrefab.GetComponent<HitBox_Code>().Launch_Direction = Launch_Direction;
			HitBoxPrefab.GetComponent<HitBox_Code>().Launch_Speed = Launch_Speed;
			HitBoxPrefab.GetComponent<HitBox_Code>().Launch_Time = Launch_Time;
			HitBoxPrefab.GetComponent<HitBox_Code>().Launch_Damage = Launch_Damage;
			HitBoxPrefab.GetComponent<HitBox_Code>().Parent = null;
			for(int i = 0; i < Hitboxes; i++)
			{
				// Clones sit 2 units apart along the facing direction: i = 0 lands 2 units ahead
				// and i = 1 lands 4 units ahead.
				HitBoxPrefab.transform.position = 2 * (i + 1) * Launch_Direction + my_Object.GetComponent<Transform>().position;	
				GameObject hitBox = Instantiate(HitBoxPrefab);
				hitBox.transform.parent = my_Object.transform;
			}
		}
	}
}
