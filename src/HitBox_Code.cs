using UnityEngine;

/// <summary>
/// A trigger that launches anything Launchable it touches and follows its parent by the parent's
/// movement each frame.
/// </summary>
public class HitBox_Code : MonoBehaviour
{
    public float Active_Time;
    public Vector2 Launch_Direction;
    public float Launch_Speed;
    public float Launch_Time;
    public float Launch_Damage;
    public GameObject Parent;
    Vector3 Parent_OldPos;
    bool toSetParent = true;

    bool toDie = true;

	// Use this for initialization
	void Start () {
        //if the hitbox does not die
        if (Active_Time <= 0f){
            // A zero or negative active time makes the hitbox live until something else destroys
            // it.
            toDie = false;
        }
        //set previous parent position to zero
        Parent_OldPos.x = 0.0f;
        Parent_OldPos.y = 0.0f;
        Parent_OldPos.z = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        //if there is a parent
        if (Parent){
            //if the parent position has not been set
            if (toSetParent){
                //set the parent position to parents current position
                Parent_OldPos = Parent.transform.position;
                // The first frame with a parent only records its position, so the hitbox is not
                // jumped by the parent's whole offset from the origin.
                toSetParent = false;
            }

            //move the hitbox with the parent object
            Vector3 newpos = Parent.transform.position - Parent_OldPos;
            // Only the parent's movement since last frame is applied, e.g. a parent moving from
            // (2,0) to (3,0) shifts the hitbox by (1,0).
            transform.position += newpos;
            Parent_OldPos = Parent.transform.position;
        }
		//decrement the active time
        Active_Time -= Time.deltaTime;
        //if the active time is below zero and it should die
        if (Active_Time <= 0f && toDie){
            //destroy the object
            Destroy(gameObject);
        }
	}

    /// <summary>
    /// The parent is skipped so an attacker never launches itself.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other) {
        //if the parent triggered the hitbox
        if(other.gameObject == Parent){
            //exit function
            return;
        }
        //if the object that collided can be launched
        if(other.gameObject.GetComponent<Launchable>()){
            //launch the object
            other.gameObject.GetComponent<Launchable>().Launch(Launch_Direction, Launch_Speed, Launch_Time, Launch_Damage);
        }
    }
}
