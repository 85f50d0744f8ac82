// The example host: it plays Unity's part. It registers the scenes and Resources prefabs (Layout.cs),
// opens "MenusScene", then reads the player's input, one command a line, and after each line prints one
// status line: scene, game state, coins, the popups open and the music.
//
//   scene NAME                  load a scene
//   wait SECONDS                run frames of Engine.frameTime (0.02 s)
//   press [OBJECT:]TYPE.METHOD [ARG]   press a button: call the public handler on the active object
//                               that holds TYPE (the newest one, or the one named OBJECT), in a frame
//   axis NAME VALUE             hold an input axis (CN Controls), e.g. axis Horizontal 1
//   key K                       press a key for one frame
//   contact A B                 a collision between objects A and B
//   trigger A B [enter|stay|exit]  a trigger contact
//   state NAME                  the game opens a screen: GameManager.ChangeState(GameState.NAME)
//   video                       the ad network fills a rewarded video
//   show OBJECT [MEMBER ...]    print an object's position, or members (Component.field or .property)
//   prefs NAME ...              print stored settings and progress (UserPrefs fields)
//   pause | resume              the app goes to the background and back (OnApplicationPause)
//   room NICK                   another player opens a two-seat room and waits (Photon)
//   join NICK | leave NICK      another player joins or leaves this room, or the waiting room (Photon)
//   spawn NICK PREFAB           another player's car appears (Photon)
//   update OBJECT FWD HORIZ X Y Z VZ  an update from the remote car's owner (Photon)
//   rpc NICK VIEWID METHOD [INT ...]  another player's buffered RPC on a scene view of their room (Photon)
//   # ...                       a comment
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    static readonly Dictionary<string, PhotonPlayer> others = new Dictionary<string, PhotonPlayer>();

    public static void Main()
    {
        UnityEngine.Random.generator = new System.Random(7);
        Layout.RegisterAll();
        Engine.LoadScene("MenusScene");
        Engine.Step();
        Status();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("  host: " + e.Message); }
            Status();
        }
    }

    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static void Run(string[] w)
    {
        switch (w[0])
        {
            case "scene": Engine.LoadScene(string.Join(" ", w.Skip(1))); Engine.Step(); break;
            case "wait": Engine.Wait(Num(w[1])); break;
            case "press": Press(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null); break;
            case "axis": CnControls.CnInputManager.SetAxis(w[1], Num(w[2])); break;
            case "key": Engine.Step(() => Engine.PressKey(w[1])); Engine.Step(); break;
            case "contact": Engine.Step(() => Engine.Collide(Find(w[1]), Find(w[2]))); break;
            case "trigger": Engine.Step(() => Engine.Trigger(Find(w[1]), Find(w[2]), w.Length > 3 ? char.ToUpper(w[3][0]) + w[3].Substring(1) : "Enter")); break;
            case "state": Engine.Step(() => SingeltonBase<GameManager>.Instance.ChangeState((GameManager.GameState)Enum.Parse(typeof(GameManager.GameState), w[1]))); break;
            case "video": TapdaqManager.Instance.LoadRewardedVideo(); Console.WriteLine("  host: a rewarded video is loaded"); break;
            case "show": Show(Find(w[1]), w.Skip(2)); break;
            case "prefs":
                Console.WriteLine("  prefs: " + string.Join(", ", w.Skip(1).Select(n => n + "=" + Format(typeof(UserPrefs).GetField(n)?.GetValue(null) ?? typeof(UserPrefs).GetProperty(n).GetValue(null)))));
                break;
            case "pause": Engine.Step(() => Engine.SendToAll("OnApplicationPause", true)); break;
            case "resume": Engine.Step(() => Engine.SendToAll("OnApplicationPause", false)); break;
            case "room": others[w[1]] = PhotonServer.OpenRoom(w[1], 2); break;
            case "join": Engine.Step(() => others[w[1]] = PhotonServer.Join(w[1])); break;
            case "leave": Engine.Step(() => PhotonServer.Leave(others[w[1]])); break;
            case "spawn": Engine.Step(() => PhotonServer.Spawn(others[w[1]], w[2], new Vector3(2, 1, 0), Quaternion.identity)); break;
            case "rpc": PhotonServer.BufferedRpc(others[w[1]], int.Parse(w[2]), w[3], w.Skip(4).Select(a => (object)int.Parse(a)).ToArray()); break;
            case "update":
                Engine.Step(() => PhotonServer.Receive(Find(w[1]).GetComponent<PhotonView>(), Num(w[2]), Num(w[3]),
                    new Vector3(Num(w[4]), Num(w[5]), Num(w[6])), Quaternion.identity, new Vector3(0, 0, Num(w[7]))));
                break;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
        // What the input opened starts in the next frame, as Unity shows it.
        if (new[] { "press", "contact", "trigger", "state", "join", "leave", "spawn", "update" }.Contains(w[0])) Engine.Step();
    }

    /// <summary>An active object by name; a name the engine or the network lengthened is found by its start.</summary>
    public static GameObject Find(string name)
    {
        GameObject found = Engine.Find(name) ?? UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).LastOrDefault(g => g.name.StartsWith(name));
        if (found == null) throw new ArgumentException("no object " + name);
        return found;
    }

    /// <summary>The UI event system's click: the handler runs in a frame, before Update.</summary>
    public static void Press(string target, string arg)
    {
        string[] parts = target.Split(':');
        string[] call = parts[parts.Length - 1].Split('.');
        MonoBehaviour holder = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
            .Where(b => b.GetType().Name == call[0] && b.isActiveAndEnabled && (parts.Length == 1 || b.name == parts[0])).LastOrDefault();
        if (holder == null) throw new ArgumentException("no active " + target);
        MethodInfo m = holder.GetType().GetMethod(call[1]);
        object[] args = m.GetParameters().Length == 0 ? null : new object[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        Engine.Step(() => m.Invoke(holder, args));
    }

    static string Format(object value) { return value is Array a ? string.Join(" ", a.Cast<object>()) : value + ""; }

    static void Show(GameObject go, IEnumerable<string> members)
    {
        List<string> parts = new List<string> { go.name + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position };
        foreach (string member in members)
        {
            string[] path = member.Split('.');
            object value = go.GetComponentsInChildren<Component>(true).FirstOrDefault(c => c.gameObject == go && c.GetType().Name == path[0]);
            foreach (string p in path.Skip(1))
            {
                Type t = value.GetType();
                value = (object)t.GetField(p, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(value) ?? t.GetProperty(p)?.GetValue(value);
            }
            parts.Add(member + "=" + (value is UnityEngine.Object o && !o ? "null" : value));
        }
        Console.WriteLine("  show: " + string.Join(", ", parts));
    }

    public static void Status()
    {
        SoundManager sound = UnityEngine.Object.FindObjectOfType<SoundManager>();
        AudioSource music = sound ? sound.GetComponent<AudioSource>() : null;
        string popups = string.Join(" ", UnityEngine.Object.FindObjectsOfType<Transform>()
            .Select(t => t.name.Replace("(Clone)", "")).Where(Layout.PopupNames.Contains));
        Console.WriteLine("= " + Engine.currentScene + " | " + SingeltonBase<GameManager>.Instance.GetCurrentGameState() + " | coins " + UserPrefs.totalCoins
            + " | popup " + (popups.Length > 0 ? popups : "-") + " | music " + (music && music.clip ? music.clip.name + (music.isPlaying ? "" : " stopped") + (music.mute ? " muted" : "") : "-"));
    }
}
