/*
 * Keeps one persistent object per GameObject name across scene loads. The first instance registers
 * its name and survives loads, while later ones with the same name destroy themselves. The kept
 * object is destroyed while deathScene is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stay_Alive : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
        if (Objects.Contains(gameObject.name))
        {
            // Duplicates skip unregistering in OnDestroy, so the survivor's name stays listed.
            toRemove = false;
            Destroy(gameObject);
        }
        else
        {
            Objects.Add(gameObject.name);
            DontDestroyOnLoad(this);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == deathScene)
            Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (toRemove)
            Objects.Remove(gameObject.name);
    }

    static List<string> Objects = new List<string>();
    private bool toRemove = true;
    public string deathScene;
}
