using UnityEngine;

/// <summary>
/// A numbered shape: same shapes merged by a launch add their values, reaching deathValue clears
/// it, reaching -deathValue uncleared it, and zero turns it into a ZERO that only bounces.
/// </summary>
public class Enemy_Behavior : MonoBehaviour
{
	//The different shapes an enemy can take
    public enum enemyShape {Square, Triangle, Circle, ZERO};
	//sounds to set
	public AudioClip a_combineGood;
	public AudioClip a_combineBad;
	public AudioClip a_bounce;

	//the colors to set positive and zero enemies
	public Color negativeColor;
	public Color zeroColor;
	Color normalColor;
	
	//the current shape
    public enemyShape myShape;
	//the sprites for each shape
    public Sprite squareSprite;
    public Sprite triangleSprite;
    public Sprite circleSprite;
    public Sprite ZEROSprite;

	//the original speed
    private Vector2 startDirection;
	public float Speed;
	//the current value of the enemy
	public int Value;
	//the min and max value the enemy can spawn with
    public int valMin;
    public int valMax;

	//the damage the enemy does if its value is 0
    public float damage;
	//the multiplier for enemy speed if it has a negative value 
    public float negMultiplier;

	//the enemy controller
    public Enemy_Controller controller;
    public int deathValue;
    
    //how much the size and speed change with value, and how fast it rotates with speed
    public float rotationMultiplier = .5f;
    public float scaleMultiplier = 1f;
    public float speedMultiplier = 1f;

	//how much the screen shakes on collision
    public float shakeNormal = 10f;
    public float shakeLaunch = 20f;
    Vector3 startSize;
    float curSpeed;

	//the current size
    Vector3 curSize;

    public ParticleBurstSettings partClear;
    public ParticleBurstSettings partCombine;

    //how long the object exists for
    float creationTime;
    Vector3 oldScale;


    //if the object is still alive (alive meaning
    //it hasnt destroyed itself) or destroyed in collision
    bool isAlive = true;
	
	// Use this for initialization
	void Start () {
		//get the color of the enemy sprite
		normalColor = gameObject.GetComponentInChildren<SpriteRenderer>().color;
		//get the enemies starting scale
        startSize = transform.localScale;
		//set the current speed to the starting speed
        curSpeed = Speed;
		//set the shape of the enemy
        SetShape(myShape);
		//set the value of the enemy
        setValue(Value);

        //set the existance time for the enemy
        creationTime = controller.enemyCreationTime;

        //set the enemy to be transparent
        Color col = gameObject.GetComponentInChildren<SpriteRenderer>().color;
        // Spawning starts see-through, sleeping, without collision and enlarged, then shrinks back
        // over enemyCreationTime.
        col.a = controller.enemyCreationAlpha;
        gameObject.GetComponentInChildren<SpriteRenderer>().color = col;

        //make the rigidbody sleep
        GetComponent<Rigidbody2D>().Sleep();
        //disable the colliders
        GetComponent<Collider2D>().enabled = false;

        //set the scale to be lower
        oldScale = transform.localScale;
        // e.g. time 1.0 and scale 1.5 adds 1.5 to each axis at spawn, shrinking linearly to none.
        transform.localScale += creationTime * controller.enemyCreationScale * Vector3.one;
	}
	
	// Update is called once per frame
	void Update () {
        //decrement the creation time
        creationTime -= Time.deltaTime;
		//if spawning is in progress
        if (creationTime > 0){
            //move scale towards normal
            transform.localScale = oldScale + (creationTime * controller.enemyCreationScale * Vector3.one);
        }
		//if spawning has just made it to the end
        if (creationTime <= 0 && creationTime + Time.deltaTime > 0){
			//make scale what it would be
            transform.localScale = oldScale;
            //make the sprite solid
            Color col = gameObject.GetComponentInChildren<SpriteRenderer>().color;
            // Runs only on the frame the countdown crosses zero, since the previous value was
            // still above it.
            col.a = 1.0f;
            gameObject.GetComponentInChildren<SpriteRenderer>().color = col;
            //make the rigidbody be awake
            GetComponent<Rigidbody2D>().WakeUp();
            //enable the colliders
            GetComponent<Collider2D>().enabled = true;

            //set the speed of the enemy to a random diretion
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.right;
            gameObject.GetComponent<Rigidbody2D>().velocity.Normalize();
            // Rotating the 3D right vector by a random rotation gives a 2D direction of random
            // length under 1; FixedUpdate then renormalizes it to curSpeed.
            gameObject.GetComponent<Rigidbody2D>().velocity = Random.rotation
				* gameObject.GetComponent<Rigidbody2D>().velocity;
            gameObject.GetComponent<Rigidbody2D>().velocity *= curSpeed;
		}
    }

    /// <summary>
    /// Enemies move at a constant curSpeed unless a launch is in control of the velocity.
    /// </summary>
    private void FixedUpdate() {
        //if the enemy is not launched
        if (!gameObject.GetComponent<Launchable>().isLaunched){
            //normalize the enemies speed
            Vector2 speed = gameObject.GetComponent<Rigidbody2D>().velocity;
            speed.Normalize();
            //set the enemies velocity to the normalized velocity * current speed
            gameObject.GetComponent<Rigidbody2D>().velocity = speed * curSpeed;
            //rotate it around for fun, not necessary
            transform.Rotate(Vector3.forward * curSpeed * rotationMultiplier);
        }
    }

    /// <summary>
    /// With add set, newValue is a change applied to Value; otherwise it replaces Value. Clears,
    /// unclears, scaling, color, speed, particles and sound all follow the resulting value.
    /// </summary>
    public void setValue(int newValue, bool add = false) {
		//bool to see if the sound has already been set
		bool hasChanged = false;
		//if the value changes by adding/subtracting
        if (add){
			//alter the value by adding the amount passed in
            Value += newValue;
        }
		//if the value changes by resetting
        else{
			//set the value to the passed in value
            Value = newValue;
        }
		//if the value is greater than the death value
        if (Value > deathValue){
			//if the value was not already over the death value, let the game know it has just been over loaded
			if(Value - newValue < deathValue && newValue < deathValue)
				EventManager.Throw("enemyJustOverloaded");
			//if the passed in value is negative
			if(newValue < 0)
				//set the object to use the good sound
				gameObject.GetComponent<AudioSource>().clip = a_combineGood;
			//if the passed in value is not negative
			else
				//set the object to use the bad sound
				gameObject.GetComponent<AudioSource>().clip = a_combineBad;
			//set has changed to true
			hasChanged = true;
			//set the objects scale to be the starting and an altered amount depending on its current value
            curSize.x = startSize.x + (Value * scaleMultiplier);
            curSize.y = startSize.y + (Value * scaleMultiplier);
            curSize.z = startSize.z;
            transform.localScale = curSize;
        }
		//if the value is less than the death value
        else if (Value < -deathValue){
			//set the scale the same as it would be if it was above the death value
            curSize.x = startSize.x + (-Value * scaleMultiplier);
            curSize.y = startSize.y + (-Value * scaleMultiplier);
            curSize.z = startSize.z;
            transform.localScale = curSize;
        }
		//if the value is between these amounts
        else{
			//set the object to its starting size
            curSize = startSize;
            transform.localScale = curSize;
        }
		//get the textmesh and change the text to be the current value
        TextMesh txt = gameObject.GetComponentInChildren<TextMesh>();
        txt.text = Value.ToString();
        
		//if the values has come to 10 and it is still alive
        if(Value == deathValue && isAlive){
			//throw a signal to let the game know an enemy has been cleared
			EventManager.Throw("enemyCleared");
			//if this enemy was cleared by combination to get to 10 or over
			if(newValue < 0 || newValue > deathValue)
				//throw a signal to let the game know an enemy has been cleared by reverse charing
				EventManager.Throw("enemyReverseCleared");
			//add to the overall clear count
            controller.addToKillCount(1);
			//destroy this object
            Destroy(gameObject);
			//make it not alive
            isAlive = false;
        }
		//if the values has come to -10 and it is still alive
        else if(Value == -deathValue && isAlive){
			//throw a signal to let the game know an enemy has been reverse cleared
			EventManager.Throw("enemyUncleared");
            //subtract from the overall clear count
            controller.addToKillCount(-1);
			//destroy this object
            Destroy(gameObject);
			//make it not alive
			isAlive = false;
        }
		//if the objects value is greater than 0
        if (Value > 0){
			gameObject.GetComponentInChildren<SpriteRenderer>().color = normalColor;
			//set the speed to the normal speed + how much the object has changed in its value
            curSpeed = Speed + (Value * speedMultiplier);
        }
		//if the object has a lower value than 0
        else if (Value < 0){
			gameObject.GetComponentInChildren<SpriteRenderer>().color = negativeColor;
			//set the speed to the normal speed + how much the object has changed in its value
			//then multiplied by a percentage to reflect a higher threat level
            curSpeed = (Speed + (-Value * speedMultiplier)) * negMultiplier;
        }
		//if the objects value is equal to 0
        else{
			//set the object to play the bad sound
			gameObject.GetComponent<AudioSource>().clip = a_combineBad;
			//the sound has been set
			hasChanged = true;
			// ZERO is set after the clear checks, so a deathValue of 0 would clear instead.
			gameObject.GetComponentInChildren<SpriteRenderer>().color = zeroColor;
			//set the speed to 0
            curSpeed = 0f;
			//have the object no longer be moving
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			//set the object to be the ZERO shape
            SetShape(enemyShape.ZERO);
        }

        //if it is alive
        if(isAlive){
            //make the particle color the object color and make a combine burst
            partCombine.color = gameObject.GetComponentInChildren<SpriteRenderer>().color;
            // isAlive is false here only when this call cleared or uncleared the enemy.
            ParticleCreator.CreateBurst(partCombine, gameObject);
        }
        //if it is not alive
        else {
            //make the particle color the object color and make a clear burst
            partClear.color = gameObject.GetComponentInChildren<SpriteRenderer>().color;
            ParticleCreator.CreateBurst(partClear, gameObject);
        }

		//if the sound isnt already set and the value was added to
		if(hasChanged == false && add){
			//if a negative value was added to a negative value
			if(Value - newValue < 0 && newValue < 0)
				//set the object to play the bad sound
				gameObject.GetComponent<AudioSource>().clip = a_combineBad;
			else
				//set the object to play the good sound
				gameObject.GetComponent<AudioSource>().clip = a_combineGood;
		}
			
		//play the sound
		gameObject.GetComponent<AudioSource>().Play();
		
    }

	/// <summary>
	/// Merging happens only from the launched enemy's side, and it destroys itself, so one merge
	/// per pair.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D other) {
		//if the object is a ZERO
        if (myShape == enemyShape.ZERO){
            //if the object is launched
            if(gameObject.GetComponent<Launchable>().isLaunched){
                //add a set amount of pre-determined shake
                ScreenShake.AddShake(shakeLaunch);
            }
            else{
                //add a set amount of pre-determined shake
                ScreenShake.AddShake(shakeNormal);
            }
			//if the sound already isnt playing
			if(!GetComponent<AudioSource>().isPlaying){
				//play the bounce sound
				GetComponent<AudioSource>().clip = a_bounce;
				GetComponent<AudioSource>().Play();
			}
			//exit function
			return;
		}

        //if this object is not alive
        if (!isAlive)
            //exit function
            return;
        //if the collision was with an enemy
        if (other.gameObject.GetComponent<Enemy_Behavior>()){
            //If they are the same shape, this object is launched, and the other one is still alive
            if (other.gameObject.GetComponent<Enemy_Behavior>().myShape == myShape 
				&& gameObject.GetComponent<Launchable>().isLaunched && other.gameObject.GetComponent<Enemy_Behavior>().isAlive){
				//throw a signal to let the game know an enemy has been combined
				EventManager.Throw("enemyCombined");
				//add the value of this to the collided
                other.gameObject.GetComponent<Enemy_Behavior>().setValue(Value, true);
				//destroy this
                Destroy(gameObject);
				//make it not alive
                isAlive = false;
            }
        }
        //if they collided with the player and they are not a ZERO
        else if (other.gameObject.tag == "Player" && damage != 0f){
            // check change in damage
            // if positive
            if (Value > 0)
            {
                other.gameObject.GetComponent<Player_Controller>().lowerHealth(Value + damage);
            }
            // if negative
            else
            {
                other.gameObject.GetComponent<Player_Controller>().lowerHealth((-Value + damage) * negMultiplier);
            }
            
            //stop the player from moving
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;

			//throw a signal to let the game know an enemy has hit a player
			EventManager.Throw("enemyHitPlayer");

			//destroy the object
            Destroy(gameObject);
			//make it not alive
            isAlive = false;
        }
		//for all other collisions
        else {
            //if it is launched
            if(gameObject.GetComponent<Launchable>().isLaunched){
                //add the launch shake
                ScreenShake.AddShake(shakeLaunch);
            }
            else{
                //add the normal shake
                ScreenShake.AddShake(shakeNormal);
            }
			//if the sound already isnt playing
			if(!GetComponent<AudioSource>().isPlaying){
				//play the bounce sound
				gameObject.GetComponent<AudioSource>().clip = a_bounce;
				gameObject.GetComponent<AudioSource>().Play();
			}
        }
    }

    /// <summary>
    /// Sets the tag, sprite and child size for a shape; each call multiplies the child's current
    /// scale, so it is meant to run once per enemy plus once when becoming ZERO.
    /// </summary>
    private void SetShape(enemyShape Shape) {
        // set a variable so i always know what the current shape is
        myShape = Shape;

        // get child
        GameObject child = transform.GetChild(0).gameObject;

        //Square
        if (Shape == enemyShape.Square){
            //set the tag
            gameObject.tag = "Square";
            //set the sprite
            child.GetComponent<SpriteRenderer>().sprite = squareSprite;
            //change size
            child.transform.localScale = child.transform.localScale * controller.enemySquareSize;
        }
        //Triangle
        else if (Shape == enemyShape.Triangle){
            //set the tag
            gameObject.tag = "Triangle";
            //set the sprite
            child.GetComponent<SpriteRenderer>().sprite = triangleSprite;
            //change size
            child.transform.localScale = child.transform.localScale * controller.enemyTriangleSize;

        }
        //Circle
        else if (Shape == enemyShape.Circle){
            //set the tag
            gameObject.tag = "Circle";
            //set the sprite
            child.GetComponent<SpriteRenderer>().sprite = circleSprite;
            //change size
            child.transform.localScale = child.transform.localScale * controller.enemyCircleSize;
        }
        //ZERO
        else if (Shape == enemyShape.ZERO){
			//if its a square undo the square size for the child and the circle size
			if(gameObject.tag == "Square"){
				// The shape's size factor is divided out before the circle factor is applied, so a
				// ZERO always carries the circle size.
				child.transform.localScale /= controller.enemySquareSize;
				child.transform.localScale *= controller.enemyCircleSize;
				transform.localScale *= controller.enemyZEROsize;
			}
			//if its a triangle undo the triangle size for the child and the circle size
			else if(gameObject.tag == "Triangle"){
				child.transform.localScale /= controller.enemyTriangleSize;
				child.transform.localScale *= controller.enemyCircleSize;
				transform.localScale *= controller.enemyZEROsize;
			}
			else{
				//just scale the object
				transform.localScale *= controller.enemyZEROsize;
			}
            //set the tag
            gameObject.tag = "ZERO";
            //set the sprite
            child.GetComponent<SpriteRenderer>().sprite = ZEROSprite;
            //change speed of the launched particles
            GetComponent<Launchable>().partLaunch.speed *= controller.enemyZEROsize;
            //decrement the enemy count
            controller.alterEnemyCount(-1);

			//throw a signal to let the game know a zero has been made
			EventManager.Throw("zeroCreated");


        }
    }

    /// <summary>
    /// Runs on every removal, including clears and the wave wipe, so the controller rechecks
    /// overload and the cap each time.
    /// </summary>
    private void OnDestroy() {
        //check the enemy value count
        controller.testValues();
        //decrement the enemy count, unless becoming a ZERO already did
        if (myShape != enemyShape.ZERO)
            controller.alterEnemyCount(-1);
    }

}
