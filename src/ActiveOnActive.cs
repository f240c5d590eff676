/*
 * Turns the assigned object on when this component wakes, and skips it if none is assigned.
 */
using UnityEngine;

public class ActiveOnActive : MonoBehaviour
{
    public GameObject toActivate;

    // Use this for initialization
    void Awake()
    {
        if (!toActivate)
            return;
        toActivate.SetActive(true);
    }

    void Start ()
    {
        
    }
    void Update()
    {

    }
}
