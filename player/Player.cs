using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Does the engine's part: loads the menu, turns typed commands into input, runs frames and prints the screen.</summary>
public static class Player
{
    const float frame = 1f / 60;

    /// <summary>Set when the game quits (Application.quitting).</summary>
    public static bool quit;

    /// <summary>Registers the scenes, loads the menu and runs its first frame.</summary>
    public static void Begin()
    {
        quit = false;
        Application.quitting -= OnQuit;
        Application.quitting += OnQuit;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Frame.Run(frame);
    }

    static void OnQuit() => quit = true;

    /// <summary>Carries out one typed command, then runs its frames; returns what went wrong, or null.</summary>
    public static string Do(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string error = null;
        int frames = 1;
        // As in Unity, an exception thrown by a script's input handler is written to standard
        // error and the game goes on.
        try
        {
            error = Carry(w, ref frames);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
        for (int i = 0; i < frames && !quit; i++)
            Frame.Run(frame);
        return error;
    }

    static string Carry(string[] w, ref int frames)
    {
        GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
        if (w.Length > 1 && target == null && w[0] is "click" or "drag" or "slide")
            return $"nothing active is named {w[1]}";
        if (w is ["click", _])
        {
            if (target.GetComponent<Button>() is Button button)
                button.onClick.Invoke();
            else
                target.GetComponent<IPointerClickHandler>()?.OnPointerClick(new PointerEventData());
        }
        else if (w is ["drag", _, _] or ["drag", _, _, _])
        {
            Vector3? end = w.Length == 3 ? GameObject.Find(w[2])?.transform.position : Point(w[2], w[3]);
            if (end == null)
                return $"no such place: {string.Join(' ', w.Skip(2))}";
            Drag(target, end.Value);
        }
        else if (w is ["key", "space"])
            Input.PressKey(KeyCode.Space);
        else if (w is ["slide", _, string v] && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) && target.GetComponent<Slider>() is Slider slider)
            slider.value = value;
        else if (w is ["wait", string s] && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            frames = Math.Max(1, (int)Math.Round(seconds * 60));
        else
            return "commands: click NAME | drag NAME TARGET | drag NAME X Y | key space | slide NAME VALUE | wait SECONDS";
        return null;
    }

    static Vector3? Point(string x, string y) =>
        float.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out float fx) &&
        float.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out float fy) ? new Vector3(fx, fy) : null;

    /// <summary>A drag from the object's position to end, then the click that Unity sends on release over the same object.</summary>
    static void Drag(GameObject o, Vector3 end)
    {
        var data = new PointerEventData();
        Input.mousePosition = o.transform.position;
        o.GetComponent<IBeginDragHandler>()?.OnBeginDrag(data);
        Input.mousePosition = end;
        o.GetComponent<IDragHandler>()?.OnDrag(data);
        o.GetComponent<IEndDragHandler>()?.OnEndDrag(data);
        o.GetComponent<IPointerClickHandler>()?.OnPointerClick(data);
    }

    /// <summary>A line for every visible Text or Image: its object's name, its position rounded, and a Text's text.</summary>
    public static string Show()
    {
        var screen = new StringBuilder("-- screen --\n");
        foreach (GameObject o in SceneManager.Hierarchy().Where(o => o.activeInHierarchy))
        {
            if (o.GetComponent<Graphic>() is not Graphic g || g.color.a <= 0)
                continue;
            Vector3 p = o.transform.position;
            screen.Append($"{o.name} ({(int)MathF.Round(p.x)}, {(int)MathF.Round(p.y)})");
            screen.AppendLine(g is Text t ? " " + t.text.Replace("\n", "\\n") : "");
        }
        return screen.ToString();
    }
}
