/*
 * Takes damage into hpBar. After a hit it tints the sprite and ignores further damage for
 * invulnerabilityTime. When health reaches zero it either ends the game with layered shakes, a
 * burst and the game-over object, or, when canDie is false, resets the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Controller : MonoBehaviour
{
	public AudioClip a_hurt;
	public bool canDie = true;
	public GameObject gameOver;
	public Bar_Modifier hpBar;
	public float invulnerabilityTime;
	private float invulTimeCur;
	private bool toChangeInvulState;
	private Color oldColor;
	public ParticleBurstSettings particleHurt;
	public ParticleBurstSettings particleDead;
	public float shakeForce = 20;
	public float shakeTime = 0.2f;
	public float shakeDeadForce = 40;
	public float shakeDeadTime = 3;

	// Start is called before the first frame update
	private void Start()
    {
        invulTimeCur = 0;
	    oldColor = gameObject.GetComponentInChildren<SpriteRenderer>().color;
    }

    // Update is called once per frame
    private void Update()
    {
	    invulTimeCur -= Time.deltaTime;
	    // The flag makes the colour restore happen once per hit, even though invulTimeCur keeps
	    // falling.
	    if (invulTimeCur <= 0 && toChangeInvulState)
	    {
		    gameObject.GetComponentInChildren<SpriteRenderer>().color = oldColor;
		    toChangeInvulState = false;
	    }
    }

    public void lowerHealth(float toSubtract)
    {
	    if (!hpBar)
	    {
		    return;
	    }
	    if (invulTimeCur <= 0)
	    {
		    hpBar.AlterBar(-toSubtract);
		    if (hpBar.getCurValue() <= 0)
		    {
			    if (canDie)
			    {
				    // Four overlapping shakes, each at a quarter of the force, get times of 1/2,
				    // 3/4, 7/8 and all of shakeDeadTime: 1.5, 2.25, 2.625 and 3 s for a value of
				    // 3.
				    ScreenShake.SetShake(0, true);
				    ScreenShake.AddShake(shakeDeadForce / 4, 1 * (shakeDeadTime / 2));
				    ScreenShake.AddShake(shakeDeadForce / 4, 3 * (shakeDeadTime / 4));
				    ScreenShake.AddShake(shakeDeadForce / 4, 7 * (shakeDeadTime / 8));
				    ScreenShake.AddShake(shakeDeadForce / 4, shakeDeadTime);
					ParticleCreator.CreateBurst(particleDead, gameObject);
					Destroy(gameObject);
				    // Destroy takes effect at the end of the frame, so gameOver is still
				    // activated.
				    gameOver.SetActive(true);
				    return;   
			    }
				hpBar.SetValues(hpBar.GetNorm(), 1);
			    
		    }
		    GetComponent<AudioSource>().clip = a_hurt;
		    GetComponent<AudioSource>().Play();
		    gameObject.GetComponentInChildren<SpriteRenderer>().color = particleHurt.color;
		    invulTimeCur = invulnerabilityTime;
		    toChangeInvulState = true;
		    ParticleCreator.CreateBurst(particleHurt, gameObject);
		    ScreenShake.AddShake(shakeForce, shakeTime);
	    }
    }
}
