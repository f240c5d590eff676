/*
 * Pauses by setting Time.timeScale to 0 and showing PauseMenu, and resumes by setting it to 1 and
 * hiding the menu. The Pause button only pauses; resuming needs another Push call, such as the one
 * PushPause makes. canPause is static, so all instances share it, and it is reset to true on
 * Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour {
    public GameObject PauseMenu;
    public static bool canPause = true;

    private bool paused = false;

    void Awake()
    {
        paused = false;
        canPause = true;
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetButtonDown("Pause") && !paused && canPause)
            Push();
        
		
	}

    public void Push()
    {
        if (!canPause)
            return;
        paused = !paused;
        if (paused)
        {
            if (Time.timeScale == 0)
                return;
            Time.timeScale = 0;
            if(PauseMenu)
                PauseMenu.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            if(PauseMenu)
                 PauseMenu.SetActive(false);
        }
    }

}
