using UnityEngine;

/// <summary>
/// Zooms out and leads the camera toward the mouse, relative to the player.
/// </summary>
public class Camera_ScaleToMouse : MonoBehaviour {
    public GameObject player;
    public Camera myCamera;
    private Transform myTransform;
    private Transform playerTransform;

    public float ratio = 1;
    public float sizeMax = 20.0f;          // AKA, default if mouse too far away
    public float sizeMin = 20.0f;        // Default value
    public float closeness = 8.0f;

    // Use this for initialization
    void Start () {
        playerTransform = player.GetComponent<Transform>();	
	}

    // Use FixedUpdate instead of normal for smoother transitions
	void FixedUpdate () {
        if (!playerTransform)
            return;
        // Rescale camera
        Vector3 mousePos = Input.mousePosition;
        Vector3 playerPos = playerTransform.position;
        playerPos = Camera.main.WorldToScreenPoint(playerPos);
        // Matches depth so the distance is measured only on screen.
        mousePos.z = playerPos.z;

        // Example: ratio 0.01 and 500 pixels away adds 5 to sizeMin, capped at sizeMax.
        myCamera.orthographicSize = sizeMin + Vector3.Distance(mousePos, playerPos) * ratio;

        if (myCamera.orthographicSize > sizeMax)
            myCamera.orthographicSize = sizeMax;

        // Reposition Camera

        Vector3 newPos = transform.position;
        float newZ = newPos.z;

        // Camera moves 1/closeness of the way toward the cursor; closeness must not be zero.
        newPos = Camera.main.ScreenToWorldPoint(playerPos + (mousePos - playerPos)/closeness);
        newPos.z = newZ;

        transform.position = newPos;
	}
}
