using UnityEngine;

/// <summary>
/// Moves this object to the cursor's world position each frame.
/// </summary>
public class Follow_Mouse : MonoBehaviour
{
	// Start is called before the first frame update
	private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        Vector3 mousePos = Input.mousePosition;
	    // Sets the depth from the camera before converting, since screen positions carry no depth.
	    mousePos.z = 100;
	    mousePos = Camera.main.ScreenToWorldPoint(mousePos);
	    transform.position = mousePos;
    }
}
