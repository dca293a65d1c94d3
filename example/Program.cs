// The engine's part: opens the Home scene, runs frames and turns typed lines into input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Home");
        string line;
        // One command runs per line until a command has quit or input ends. After end of input the
        // closing Quit still runs; it is skipped when a quit command already ran.
        while (!Engine.Quitted && (line = Console.ReadLine()) != null)
            Run(line);
        if (!Engine.Quitted) Engine.Quit();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any system locale; text that is not a
    /// number throws FormatException.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>One typed command: click NAME, key KEY [SECONDS], joy X Y SECONDS, swipe X1 X2,
    /// wait SECONDS, show, quit.</summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces split nothing and a blank line does
        // nothing. A command missing a word it indexes throws IndexOutOfRangeException.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "click":
                Engine.Step(() =>
                {
                    // Takes the first object in SceneObjects order that has the name, is active in
                    // the hierarchy and carries an enabled Button. An inactive or disabled
                    // duplicate is passed over.
                    Button button = Engine.SceneObjects().Where(g => g.name == w[1] && g.activeInHierarchy)
                        .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
                    if (button == null) Console.WriteLine("No active button " + w[1]);
                    else button.onClick.Invoke();
                });
                break;
            case "key":
                // The key name must match a KeyCode member exactly. "key Space 1" holds the key
                // for one stepped frame and then for 1 minus FrameTime more seconds; without a
                // time the key is held for that one frame. The final Step lets the release be
                // seen.
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
                Input.SetKey(key, true);
                Engine.Step();
                if (w.Length > 2) Engine.Run(Number(w[2]) - Engine.FrameTime);
                Input.SetKey(key, false);
                Engine.Step();
                break;
            case "joy":
                // An ETCDPad also matches, since it derives from ETCJoystick.
                ETCJoystick stick = Engine.SceneObjects().Where(g => g.activeInHierarchy)
                    .Select(g => g.GetComponent<ETCJoystick>()).FirstOrDefault(j => j != null);
                if (stick == null) Console.WriteLine("No joystick");
                else
                {
                    stick.SetAxis(Number(w[1]), Number(w[2]));
                    Engine.Run(Number(w[3]));
                    stick.SetAxis(0, 0);
                    // This Step after centring lets the stick's Update see it back at centre and
                    // raise onMoveEnd.
                    Engine.Step();
                }
                break;
            case "swipe":
                // Press and release happen at mid-height on separate steps. "swipe 500 100"
                // presses at x 500 and releases at x 100, and PagedScroll turns to the next page
                // because the press x is the greater one.
                Input.SetMouse(true, new Vector3(Number(w[1]), Screen.height / 2f));
                Engine.Step();
                Input.SetMouse(false, new Vector3(Number(w[2]), Screen.height / 2f));
                Engine.Step();
                break;
            case "wait":
                Engine.Run(Number(w[1]));
                break;
            case "show":
                Show();
                break;
            case "quit":
                Engine.Quit();
                break;
            default:
                Console.WriteLine("Unknown command " + w[0]);
                break;
        }
    }

    /// <summary>The scene's name, then every active Text and TextMesh and every active Image with its
    /// world position.</summary>
    static void Show()
    {
        Console.WriteLine("Scene " + Engine.SceneName);
        foreach (GameObject go in Engine.SceneObjects().Where(g => g.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled) Console.WriteLine("Text " + go.name + ": " + text.text);
            TextMesh mesh = go.GetComponent<TextMesh>();
            // Unlike Text and Image, a TextMesh is printed without checking that it is enabled.
            if (mesh != null) Console.WriteLine("TextMesh " + go.name + ": " + mesh.text);
            Image image = go.GetComponent<Image>();
            // One object can print several lines, one for each of these components it carries.
            // Positions print with two decimals in invariant culture, and a null sprite prints as
            // none.
            if (image != null && image.enabled)
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Image {0}: {1} ({2:0.00}, {3:0.00})", go.name,
                    image.sprite == null ? "none" : image.sprite.name, go.transform.position.x, go.transform.position.y));
        }
    }
}
