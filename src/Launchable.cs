using UnityEngine;

/// <summary>
/// Holds a launched object at a fixed speed for a set time, tints it more saturated and emits
/// particle bursts while it flies.
/// </summary>
public class Launchable : MonoBehaviour
{
    public AudioClip a_light;
    public AudioClip a_heavy;

    public bool isLaunched;
    bool hasBounced;

    public SpriteRenderer toSaturate;
    public float saturation;
    Color startColor;
	Color saturatedColor;
    /// <summary>
    /// Set once per launch, so the tint is worked out only on the first launched step.
    /// </summary>
    bool hasSaturated;
	
    public float rotationMultiplier = .5f;

    public ParticleBurstSettings partLaunch;
    public float partLaunchBuffer;
    float partLaunchBufferCount;
    float curTime;
    float hitSpeed;

	// Use this for initialization
	void Start () {
        //if there is a sprite that saturates
		if(toSaturate){
			//set the initial colors of the sprite
			SetColors();
		}
	}

    /// <summary>
    /// Launch state is counted down in physics steps, so Time.deltaTime here is the fixed step.
    /// </summary>
    private void FixedUpdate() {
        //if the object is not being launched
        if (!isLaunched)
            //exit function
            return;
        //if there is a sprite that saturates and it hasnt be saturated yet
		if(toSaturate && !hasSaturated){
			//if the new object color isnt the original
			if(toSaturate.color != startColor)
				//change the object colors
				SetColors();
            //get the original color in the HSV format
			Color original = startColor;
            // The r, g and b fields temporarily hold hue, saturation and value.
            Color.RGBToHSV(original, out original.r, out original.g, out original.b);
            //make the color more saturated
            original.g *= saturation;
            original = Color.HSVToRGB(original.r, original.g, original.b);
			//set the saturated color to the new color
			saturatedColor = original;
			//set the objects sprite to the saturated color
			toSaturate.color = original;
			//set has saturated to true
			hasSaturated = true;
		} 

        //decrement the time until a particle is made
        partLaunchBufferCount -= Time.deltaTime;
        //if the time until a particle is made is less than zero
        if (partLaunchBufferCount <= 0f){
            //make a particle burst at this object
            ParticleCreator.CreateBurst(partLaunch, gameObject);
            //reset the time
            partLaunchBufferCount = partLaunchBuffer;
        }
		
        //decrement the time until the object isnt launched
        curTime -= Time.deltaTime;
        //if the time untill the object isnt launched is below zero
        if (curTime <= 0f){
			//if the object can saturate and its current color is the 
			//saturated color
			if(toSaturate && toSaturate.color == saturatedColor)
				//reset the object color to the original color
				toSaturate.color = startColor;
			//has not been saturated and is not longer launched
			hasSaturated = false;
			// Clearing hasBounced here means the next launch plays a sound again only because
			// isLaunched is false.
			isLaunched = false;
			hasBounced = false;

			//catch all enemyLaunched event listeners
			EventManager.HardCatch("enemyLaunched");
            //exit function
            return;
        }
		
        //get the current velocity of the object
        Vector2 speed = gameObject.GetComponent<Rigidbody2D>().velocity;
        //normalize the speed
        speed.Normalize();
        //set the objects velocity to the normalized speed * the hit speed
        gameObject.GetComponent<Rigidbody2D>().velocity = speed * hitSpeed;
        //rotate the object dependant on its speed
        transform.Rotate(Vector3.forward * hitSpeed * rotationMultiplier);
    }

    /// <summary>
    /// Restarts the launch each call; sound and events fire only on a fresh launch or after a
    /// bounce, so repeated hits in flight stay quiet.
    /// </summary>
    public void Launch(Vector2 Launch_Direction, float Launch_Speed, float Launch_Time, float Launch_Damage) {
		//get this objects tag
		string tag = gameObject.tag;
		//if the object has bounced off a wall while launched or 
		//if the object isnt launched
		if(hasBounced || !isLaunched){
			//if the object is one of these shapes
			if (tag == "Square" || tag == "Triangle" || tag == "Circle" || tag == "ZERO"){
				//if the object isnt playing a sound
				if(!GetComponent<AudioSource>().isPlaying){
					//set the object to play the light sound
					GetComponent<AudioSource>().clip = a_light;
				}
				//test for a charge launch
				if(EventManager.Pass("playerChargeMelee")){
					//if the object isnt playing a sound
					if(!GetComponent<AudioSource>().isPlaying){
						//set the object to play the heavy sound
						GetComponent<AudioSource>().clip = a_heavy;
					}

					//throw a signal that an enemy has been charge launched
					EventManager.Throw("enemyChargeLaunched");
				}

				//throw a signal that an enemy has been launched
				EventManager.HardThrow("enemyLaunched");

				//play the sound
				GetComponent<AudioSource>().Play();
			}
		}
		//normalize the launch direction;
        Launch_Direction.Normalize();
        //set the speed
        hitSpeed = Launch_Speed;
        //set the time left in the launch
        curTime = Launch_Time;
        //set the velocity to the set speed
        gameObject.GetComponent<Rigidbody2D>().velocity = Launch_Direction * hitSpeed;
        //set the object to be launched
        isLaunched = true;
    }

	/// <summary>
	/// Captures the current sprite color as the base and tints the launch particles with its
	/// saturated form, keeping their own alpha.
	/// </summary>
	private void SetColors(){
		//set the starting color
        startColor = toSaturate.color;
		//get the current color in the HSV format
        Color original = startColor;
        Color.RGBToHSV(original, out original.r, out original.g, out original.b);
        //more saturate the current color
        original.g *= saturation;
        original = Color.HSVToRGB(original.r, original.g, original.b);
		//save the opacity of the particle colors
		float opac = partLaunch.color.a;
		//set the particle color
		partLaunch.color = original;
		//reset the opacity of the particle color
		partLaunch.color.a = opac;
	}

	/// <summary>
	/// Touching another hitbox does not count as a bounce, so hits in flight do not retrigger the
	/// launch sound.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D other) {
        //if the object is launched and is not colliding with a hitbox
        if (isLaunched && !other.gameObject.GetComponent<HitBox_Code>())
            //set has bounced to true
			hasBounced = true;
    }
}
