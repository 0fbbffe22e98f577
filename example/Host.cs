/*
 * Turns one text command at a time into what a player and the engine would give the scene: button
 * taps, messages to named objects, a three-part drag, time passing, scene loads, pause, resume and
 * quit. Execute finds its targets by name through Find and advances PlayerLoop after taps, sends
 * and drags. The _paused flag lasts between commands and decides whether wait runs the loop or
 * only adds to UnbiasedTime.paused; a load clears it. Execute returns false once the game is to
 * end.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What Unity does for a player: taps, clip events (send), drags, time passing, scene loads, pause and quit.
/// </summary>
public static class Host
{
    /// <summary>
    /// Set by pause and cleared by resume and load; while it is set, wait runs no frames.
    /// </summary>
    private static bool _paused;

    /// <summary>
    /// Runs one command line; false once the game quits.
    /// </summary>
    public static bool Execute(string line)
    {
        // Splitting on spaces with empties removed turns "tap  Btn3 " into ["tap", "Btn3"]; a
        // blank line does nothing and keeps the session going.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;

        switch (words[0])
        {
            case "wait":
                // While paused, "wait 2.5" adds 2.5 seconds to UnbiasedTime.paused and runs
                // nothing; otherwise 2.5f, parsed with the invariant culture, goes to
                // PlayerLoop.Run.
                if (_paused)
                    UnbiasedTime.paused += TimeSpan.FromSeconds(ParseFloat(words[1]));
                else
                    PlayerLoop.Run(ParseFloat(words[1]));
                break;
            case "tap":
                Tap(Find(words[1]));
                PlayerLoop.Step(0.05f);
                break;
            case "send":
                // The optional fourth word becomes the message argument through ParseArg; without
                // it, null is sent.
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? ParseArg(words[3]) : null);
                PlayerLoop.Step(0.05f);
                break;
            case "drag":
                Drag(Find(words[1]), new Vector3(ParseFloat(words[2]), ParseFloat(words[3]), 0f));
                break;
            case "load":
                _paused = false;
                SceneManager.LoadScene(words[1]);
                break;
            case "pause":
            case "resume":
                // One case serves both words: the flag is true only for pause, and its new value
                // is broadcast as the argument.
                _paused = words[0] == "pause";
                Broadcast("OnApplicationPause", _paused);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Broadcast("OnApplicationQuit", null);
                // Returning here skips the isQuitRequested check below, so OnApplicationQuit is
                // broadcast once.
                return false;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
        // Application.Quit ends the app as the quit command does.
        if (Application.isQuitRequested)
            Broadcast("OnApplicationQuit", null);
        return !Application.isQuitRequested;
    }

    private static GameObject Find(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (obj == null)
            throw new ArgumentException("no active object " + name);
        return obj;
    }

    /// <summary>
    /// A tap reaches only an enabled button of an active object, as Unity's event system does.
    /// </summary>
    private static void Tap(GameObject obj)
    {
        Button button = obj.GetComponent<Button>();
        if (button == null || !button.enabled)
            throw new ArgumentException("no enabled button " + obj.name);
        button.onClick.Invoke();
    }

    private static void Drag(GameObject obj, Vector3 to)
    {
        // The pointer starts at the object's own position for OnMouseDown and moves to the target
        // before OnMouseDrag. Each message is followed by a Step of 0.05, three in all. Only
        // OnMouseDown is sent without DontRequireReceiver.
        Input.mousePosition = obj.transform.position;
        obj.SendMessage("OnMouseDown");
        PlayerLoop.Step(0.05f);
        Input.mousePosition = to;
        obj.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
        PlayerLoop.Step(0.05f);
        obj.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
        PlayerLoop.Step(0.05f);
    }

    private static void Broadcast(string method, object arg)
    {
        foreach (GameObject obj in UnityEngine.Object.FindObjectsOfType<GameObject>())
            obj.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
    }

    private static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine("text " + text.name + ": " + text.text);
        // Positions print with the invariant culture whatever the machine's locale, e.g. "object
        // Bag0 at -2.4 -7.5".
        foreach (Collider2D col in UnityEngine.Object.FindObjectsOfType<Collider2D>())
            Console.WriteLine("object " + col.name + " at " + col.transform.position.x.ToString(CultureInfo.InvariantCulture) + " " + col.transform.position.y.ToString(CultureInfo.InvariantCulture));
    }

    private static float ParseFloat(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static object ParseArg(string word)
    {
        int i;
        float f;
        // Integer is tried first, so "3" arrives as int 3. "0.5" fails the integer style and
        // becomes a float, "1e3" becomes 1000f, and any other word stays a string.
        if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            return f;
        return word;
    }
}
