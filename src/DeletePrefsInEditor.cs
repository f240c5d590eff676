using UnityEngine;

public class DeletePrefsInEditor : MonoBehaviour
{

    void Awake()
    {
        // Only clears preferences in the editor; in a build it just removes itself.
        if (Application.isEditor)
            PlayerPrefs.DeleteAll();
        Destroy(gameObject);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
