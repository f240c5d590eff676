using UnityEngine;

/// <summary>
/// Plays the impact clip only for objects tagged "Player"; any other collision leaves the audio
/// source untouched.
/// </summary>
public class Bump_Collide : MonoBehaviour
{
    public AudioClip a_bounce;

	private void OnCollisionEnter2D(Collision2D other) {
		//if the bump collides with a Player
		if(other.gameObject.tag == "Player"){
			//play the impact sound
			gameObject.GetComponent<AudioSource>().clip = a_bounce;
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
}
