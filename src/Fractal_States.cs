using UnityEngine;

/// <summary>
/// Plain state flags shared by the player components.
/// </summary>
public class Fractal_States : MonoBehaviour
{
	public bool has_input;
	public bool can_act;

	// Start is called before the first frame update
	private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
}
