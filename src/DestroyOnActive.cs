using UnityEngine;

public class DestroyOnActive : MonoBehaviour
{
    public GameObject toDestroy;
    // Use this for initialization
    void Start ()
    {
        // Runs once when this object first becomes active.
        if (toDestroy)
            Destroy(toDestroy);
    }
}
