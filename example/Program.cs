/*
 * Drives the game from standard input, one command per line: commands set axes and buttons, move
 * the pointer, call a named object's Push, or run fixed frames. Main must set the random seed, the
 * preferences file and Scenes.Build as the builder before the first load. After each wait it
 * prints Status, and it prints a scene line whenever the active scene changes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads the first scene, then plays one typed command a line until the input ends or
/// the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // A fixed seed makes every random draw repeat, so a given command list replays the same
        // way.
        UnityEngine.Random.InitState(1);
        PlayerPrefs.file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        // This must come before Load, because with no builder Load only clears the scene.
        Engine.sceneBuilder = Scenes.Build;
        Engine.Load(args.Length > 0 ? args[0] : "Menu");
        string scene = SceneManager.GetActiveScene().name;
        Console.WriteLine("scene " + scene);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0)
                continue;
            if (word[0] == "axis")
                Input.SetAxis(word[1], Number(word[2]));
            else if (word[0] == "hold" || word[0] == "release")
                Input.SetButton(word[1], word[0] == "hold");
            else if (word[0] == "mouse")
                Input.mousePosition = Camera.main ? Camera.main.WorldToScreenPoint(new Vector3(Number(word[1]), Number(word[2]), 0)) : Vector3.zero;
            else if (word[0] == "click")
                Click(word[1]);
            else if (word[0] == "wait")
            {
                // Seconds become whole fixed frames: wait 1 runs 50 frames of 0.02, and wait 0.01
                // gives 0.5, which Math.Round takes to the even 0, so only the status prints.
                int frames = (int)Math.Round(Number(word[1]) / Engine.fixedStep);
                for (int i = 0; i < frames && !Application.quitRequested; i++)
                {
                    Engine.Frame();
                    // This is checked after every frame, since a scene load happens at the end of
                    // Frame.
                    if (SceneManager.GetActiveScene().name != scene)
                    {
                        scene = SceneManager.GetActiveScene().name;
                        Console.WriteLine("scene " + scene);
                    }
                }
                Console.WriteLine(Status());
            }
            else
                Console.WriteLine("unknown command: " + line);
        }
        Console.WriteLine("quit");
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // What a UI button does: calls Push on the named object's button script.
    static void Click(string name)
    {
        // Only active objects are searched, and Push is called with no arguments on every script
        // that has it, on every object with that name.
        foreach (GameObject go in Engine.SceneObjects())
            if (go.name == name)
                foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                {
                    MethodInfo push = script.GetType().GetMethod("Push");
                    if (push != null)
                        push.Invoke(script, null);
                }
    }

    /// <summary>
    /// One line of what the screen shows.
    /// </summary>
    public static string Status()
    {
        StringBuilder status = new StringBuilder(SceneManager.GetActiveScene().name);
        StringBuilder shapes = new StringBuilder();
        StringBuilder texts = new StringBuilder();
        foreach (GameObject go in Engine.SceneObjects())
        {
            WaveGame game = go.GetComponent<WaveGame>();
            Enemy_Controller controller = go.GetComponent<Enemy_Controller>();
            Bar_Modifier bar = go.GetComponent<Bar_Modifier>();
            Enemy_Behavior shape = go.GetComponent<Enemy_Behavior>();
            if (game)
                status.Append(" wave=" + game.waveCur);
            // Only a controller wired to a wave mode reports, so the menu's controller, built with
            // none, is left out.
            if (controller && controller.wController)
                status.Append(" toClear=" + controller.enemiesToKill);
            if (bar)
                status.Append(" " + go.name + "=" + (int)bar.GetCur());
            if (go.tag == "Player")
                status.Append(" player=" + go.transform.position);
            if (shape)
                shapes.Append(" " + go.tag + ":" + shape.Value + "@" + go.transform.position);
            TextMesh mesh = go.GetComponent<TextMesh>();
            Text ui = go.GetComponent<Text>();
            // A shape's own TextMesh is skipped because the shape list already gives its value;
            // other objects show their TextMesh text first, else their UI Text.
            string shown = mesh && !go.GetComponentInParent<Enemy_Behavior>() ? mesh.text : ui ? ui.text : "";
            if (!string.IsNullOrEmpty(shown))
                texts.Append(" " + go.name + "=\"" + shown.Replace("\n", " ") + "\"");
        }
        status.Append(Time.timeScale == 0 ? " paused" : " running");
        return status + " shapes:" + shapes + " texts:" + texts;
    }
}
