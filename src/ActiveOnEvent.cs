using UnityEngine;

public class ActiveOnEvent : MonoBehaviour
{
    public string myEvent;
    public GameObject toSet;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!toSet)
            return;
        // Mirrors the event every frame: active only while the event is present.
        if (EventManager.Pass(myEvent))
            toSet.SetActive(true);
        else toSet.SetActive(false);
    }

}
