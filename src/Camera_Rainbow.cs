/*
 * Shifts the camera's background hue by offset every physics step.
 */
using UnityEngine;

public class Camera_Rainbow : MonoBehaviour {
    private Camera cam;
    public float offset = 0.001f;
	// Use this for initialization
	void Start () {
        cam = this.gameObject.GetComponent<Camera>();
    }

    void FixedUpdate()
    {
        if (!cam)
            return;
        Color color = cam.backgroundColor;
        // The color's r, g and b fields temporarily hold hue, saturation and value.
        Color.RGBToHSV(color, out color.r, out color.g, out color.b);
        color.r += offset;

        color = Color.HSVToRGB(color.r, color.g, color.b);
        cam.backgroundColor = color;
    }
}
