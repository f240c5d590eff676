/*
 * A fade that destroys every Player-tagged object in subStart. After the base switchFade it stays
 * in place for "None", quits for "Quit" and otherwise loads the scene named by Scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FogOut : FadePulse
{
	public string Scene;
	
    public override void subStart()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Player");
        for(int i = 0 ; i < gameObjects.Length ; i ++)
        {
            Destroy(gameObjects[i]);
        }
    }
    
    public override void switchFade()
    {
	    base.switchFade();
        if (Scene == "None")
        {
            return;
        }
        else if (Scene == "Quit")
        {
            Application.Quit();
        }
        else
        {
            SceneManager.LoadScene(Scene);
        }
    }
}
