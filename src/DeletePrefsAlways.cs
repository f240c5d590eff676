using UnityEngine;

public class DeletePrefsAlways : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        // Wipes every saved preference on every load of this scene, then removes itself.
        PlayerPrefs.DeleteAll();
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
