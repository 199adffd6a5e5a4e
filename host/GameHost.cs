using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads the splash scene, runs the player loop at 60 frames a second, and turns
/// each typed line (see ../shared/jobs.md) into touches, keys, clicks and app events.
/// </summary>
public class GameHost
{
    public GameHost(string progressFile, int? seed, TextWriter output)
    {
        Engine.Out = output;
        Engine.Reset(progressFile, seed);
        Scenes.Register();
        Engine.LoadFirstScene();
    }

    public bool Quit => Engine.QuitRequested;

    /// <summary>Runs one command; false once the app has quit.</summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return !Quit;
        Engine.Log("> " + string.Join(' ', words));
        string rest = string.Join(' ', words.Skip(1));
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "tap":
                Tap(words);
                break;
            case "press":
                Click<Button>(rest, b => b.onClick.Invoke());
                break;
            case "toggle":
                Click<Toggle>(rest, t => t.isOn = !t.isOn);
                break;
            case "key":
                Input.Press(rest == "escape" ? KeyCode.Escape : rest == "r" ? KeyCode.R : KeyCode.None);
                Engine.Frame();
                break;
            case "pause":
            case "resume":
                Engine.ApplicationPause(words[0] == "pause");
                Engine.Frame();
                break;
            case "net":
                Application.internetReachability = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "show":
                Show();
                break;
            default:
                Engine.Log("unknown command: " + words[0]);
                break;
        }
        return !Quit;
    }

    public void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 60); i > 0 && !Quit; i--) Engine.Frame();
    }

    void Tap(string[] words)
    {
        Vector3 point;
        if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
            point = new Vector3(x, float.Parse(words[2], CultureInfo.InvariantCulture), 0);
        else
        {
            Camera cam = BlockRaycaster.Instance.Maincam;
            Vector3? world = words.Length == 3 && words[1] == "block" ? BlockTop(int.Parse(words[2])) : ObjectPoint(words[1]);
            if (world == null) { Engine.Log("tap: nothing to tap there"); return; }
            point = cam.WorldToScreenPoint(world.Value);
            if (point.z <= 0) { Engine.Log("tap: not in view"); return; }
        }
        Input.Touch(new Vector3(point.x, point.y, 0));
        Engine.Frame();
    }

    static Vector3? ObjectPoint(string name)
    {
        foreach (GameObject go in Engine.Objects)
            if (go.name == name && go.activeInHierarchy) return go.transform.position;
        return null;
    }

    /// <summary>The blocks that the train has not yet left behind, nearest first.</summary>
    public static List<Rotate> BlocksAhead()
    {
        Control train = UnityEngine.Object.FindObjectOfType<Control>();
        if (train == null) return new List<Rotate>();
        float trainZ = train.transform.position.z;
        return Engine.Objects.Select(go => go.GetComponent<Rotate>())
            .Where(r => r != null && r.gameObject.activeInHierarchy && r.transform.position.z - 4 <= trainZ)
            .OrderByDescending(r => r.transform.position.z).ToList();
    }

    /// <summary>Just under the top face of the block's clickable box, so the ray meets that box first.</summary>
    static Vector3? BlockTop(int n)
    {
        List<Rotate> blocks = BlocksAhead();
        if (n < 1 || n > blocks.Count) return null;
        return blocks[n - 1].transform.position + new Vector3(0, 2.9f, 0);
    }

    void Click<T>(string name, Action<T> click) where T : Selectable
    {
        var all = Engine.Objects.Where(go => go.name == name).Select(go => go.GetComponent<T>()).Where(c => c != null).ToList();
        T shown = all.FirstOrDefault(c => c.gameObject.activeInHierarchy);
        if (shown == null) Engine.Log(all.Count == 0 ? $"{name}: no such control" : $"{name}: refused, it is hidden");
        else if (!shown.interactable) Engine.Log($"{name}: refused, it is not interactable");
        else
        {
            click(shown);
            Engine.Frame();
        }
    }

    void Show()
    {
        var shown = Engine.Objects.Where(go => go.activeInHierarchy).ToList();
        Engine.Log("scene: " + Engine.SceneName);
        Engine.Log("panels: " + string.Join(", ", shown.Where(go => Scenes.Panels.Contains(go.name.Replace("(Clone)", ""))).Select(go => go.name)));
        Engine.Log("texts: " + string.Join(" | ", shown.Select(go => go.GetComponent<Text>()).Where(t => t != null && t.enabled).Select(t => $"{t.name}=\"{t.text.Replace("\n", " ")}\"")));
        Engine.Log("sliders: " + string.Join(", ", shown.Select(go => go.GetComponent<Slider>()).Where(s => s != null).Select(s => $"{s.name}={s.value.ToString("0.00", CultureInfo.InvariantCulture)}")));
        Engine.Log("toggles: " + string.Join(", ", shown.Select(go => go.GetComponent<Toggle>()).Where(t => t != null).Select(t => $"{t.name}={(t.isOn ? "on" : "off")}")));
        Engine.Log("buttons: " + string.Join(", ", shown.Select(go => go.GetComponent<Button>()).Where(b => b != null).Select(b => b.name + (b.interactable ? "" : " (not interactable)"))));
        if (GameManager.instance != null)
        {
            Engine.Log("blocks ahead: " + string.Join(", ", BlocksAhead().Take(8).Select((r, i) => $"{i + 1}:{Math.Round(r.transform.parent.localEulerAngles.z) % 360}")));
            Engine.Log($"world: stage={string.Join(",", level_Script.Instance.Stages.Cast<Transform>().Select(t => t.name))} skybox={RenderSettings.skybox?.name} sky={RenderSettings.ambientSkyColor}");
            Engine.Log($"saved: score={UserRecord.GetScore()} top score={UserRecord.GetTopScore()} coins={UserRecord.GetCoins()} fuel tank={UserRecord.GetFuelTank()} tickets={UserRecord.GetTickets()} level={UserRecord.GetCurrentLevel()}");
        }
    }
}

public static class Program
{
    /// <summary>Host PROGRESS_FILE [SEED] &lt; commands</summary>
    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Host PROGRESS_FILE [SEED] < commands");
            return 2;
        }
        var host = new GameHost(args[0], args.Length > 1 ? int.Parse(args[1]) : (int?)null, Console.Out);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
            host.Execute(line);
        return 0;
    }
}
