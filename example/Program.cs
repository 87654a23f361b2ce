// The host: hands the scenes and prefabs to the engine stand-in, loads "main" and plays the commands
// typed on standard input, a line each (see README.md), in frames of 1/50 s.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const float frame = 0.02f;
bool quit = false;
Dictionary<Text, string> seen = new Dictionary<Text, string>();
Application.quitting += () => quit = true;
SceneManager.scenes = Scenes.scenes;
Resources.prefabs = Scenes.prefabs;
SceneManager.LoadScene("main");
PlayerLoop.Frame(frame);
Report();

string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 1;
    try
    {
        switch (w.FirstOrDefault())
        {
            // The drag target's world position becomes the mouse position, and the dragged object
            // then gets OnMouseDrag followed by OnMouseUp.
            case "click": Click(At(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
            case "drag":
                Input.mousePosition = Camera.main.WorldToScreenPoint(At(w[2]).position);
                At(w[1]).gameObject.SendMessage("OnMouseDrag");
                At(w[1]).gameObject.SendMessage("OnMouseUp");
                break;
            // Input.keyDown stays set only for the one frame that follows, because Frame clears it
            // at its end.
            case "key": Input.keyDown = Enum.Parse<KeyCode>(w[1]); break;
            // For example, "wait 1" gives 1 / 0.02 = 50 frames, while every other command is
            // followed by a single frame.
            case "wait": frames = (int)Math.Round(float.Parse(w[1]) / frame); break;
            case "show": Show(At(string.Join(" ", w.Skip(1)))); break;
            // A blank line plays no frame and reports nothing.
            case null: continue;
            default: Console.WriteLine("commands: click PATH METHOD [ARG], drag FROM TO, key Escape, wait SECONDS, show PATH"); break;
        }
    }
    catch (Exception e)
    {
        // An exception thrown inside a method run by reflection arrives wrapped in another, so the
        // inner one's message is shown where there is one.
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
    for (int i = 0; i < frames && !quit; i++)
        PlayerLoop.Frame(frame);
    Report();
}

// 按钮的OnClick：调用PATH上脚本的METHOD，ARG按参数的类型给出
void Click(Transform t, string method, string arg)
{
    MonoBehaviour script = t.GetComponent<MonoBehaviour>();
    MethodInfo m = script.GetType().GetMethod(method);
    Type p = m.GetParameters().FirstOrDefault()?.ParameterType;
    // For example, "click UI/shop Buy 3" passes 3 to a method that takes an int, and a GameObject
    // or Transform parameter takes ARG as a path. Any other parameter gets the string itself, and
    // a method with no parameter gets no arguments.
    object a = p == typeof(int) ? int.Parse(arg) : p == typeof(GameObject) ? At(arg).gameObject : p == typeof(Transform) ? At(arg) : arg;
    m.Invoke(script, p == null ? null : new[] { a });
}

Transform At(string path)
{
    // "UI/game/gold" splits into the root "UI" and "game/gold". GameObject.Find returns the root
    // only while it is active, and Transform.Find then finds the rest below it even when inactive.
    string[] p = path.Split('/', 2);
    Transform t = GameObject.Find(p[0]).transform;
    return p.Length > 1 ? t.Find(p[1]) : t;
}

// The path is built by walking up through the parents, so it has the same form that At takes.
string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

void Show(Transform t)
{
    Console.WriteLine(PathOf(t) + (t.gameObject.activeSelf ? " active " : " inactive ") + t.localPosition
        + (t.GetComponent<Text>() is Text x ? " text=" + x.text : "")
        + (t.GetComponent<Image>() is Image i ? " sprite=" + i.sprite : "")
        + (t.GetComponent<Button>() is Button b ? " interactable=" + b.interactable : "")
        + (t.GetComponent<Slider>() is Slider s ? " value=" + s.value : ""));
    // Each child is shown in turn, so the whole subtree below the object is printed.
    foreach (Transform child in t)
        Show(child);
}

// 文字有变化的就打印出来（新出现的只记下）
void Report()
{
    foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
    {
        // A Text met for the first time is only recorded, not printed.
        if (seen.TryGetValue(t, out string was) && was != t.text)
            Console.WriteLine(PathOf(t.transform) + " = " + t.text);
        // The current text is stored for every Text on each call, so the next Report compares
        // against it.
        seen[t] = t.text;
    }
}
