// The console host: does the engine's part for the game's scripts on the stand-in in stubs/. It loads the
// scenes, runs frames of 0.1 s, passes typed keys and clicks in, and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

const float frame = 0.1f;
// The frames that run after a key or a click: about the time a person takes before the next one.
const int reaction = 3;
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
SceneManager.LoadScene("Start Menu");
Step(1);
Show();

string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2);
    var argument = words.Length > 1 ? words[1].Trim() : "";
    if (words[0] == "key" && Enum.TryParse(argument, out KeyCode key))
    {
        Engine.Press(key);
        Step(reaction);
    }
    else if (words[0] == "click")
    {
        var button = GameObject.Find(argument)?.GetComponent<Button>();
        if (button == null) Console.WriteLine($"There is no button named '{argument}'.");
        else if (!button.IsInteractable()) Console.WriteLine($"'{argument}' can't be clicked now.");
        else
        {
            button.onClick.Invoke();
            Step(reaction);
        }
    }
    else if (words[0] == "wait" && float.TryParse(argument, out var seconds))
    {
        Step((int)Math.Round(seconds / frame));
    }
    else
    {
        Console.WriteLine($"Unknown command '{line}'. Commands: key Space, click <object name>, wait <seconds>.");
        continue;
    }
    Show();
}
if (Application.quitRequested) Console.WriteLine("The game has quit.");

// A newly loaded scene runs its first frame before the screen shows it.
static void Step(int frames)
{
    for (int i = 0; i < frames; i++)
    {
        var scene = SceneManager.GetActiveScene().name;
        Engine.Step(frame);
        if (SceneManager.GetActiveScene().name != scene) Engine.Step(frame);
    }
}

static void Show()
{
    Console.WriteLine($"== {SceneManager.GetActiveScene().name} ==");
    foreach (var group in Object.FindObjectsOfType<CanvasGroup>().Where(g => g.alpha > 0))
        Console.WriteLine(($"[{group.name}] " + string.Join(" | ", group.GetComponentsInChildren<TMP_Text>().Select(t => t.text))).TrimEnd());
    var buttons = Object.FindObjectsOfType<Button>().Where(b => b.IsInteractable()).Select(b => b.name);
    Console.WriteLine("Buttons: " + string.Join(", ", buttons));
    var health = Object.FindObjectsOfType<TMP_Text>().Where(t => t.name.EndsWith(" Health"));
    if (health.Any()) Console.WriteLine(string.Join(", ", health.Select(t => $"{t.name} {t.text}")));
    var camera = Object.FindObjectOfType<CinemachineVirtualCamera>();
    if (camera != null && camera.Follow != null) Console.WriteLine("Camera follows " + camera.Follow.name);
    foreach (var card in Object.FindObjectsOfType<Renderer>())
        Console.WriteLine($"Card shown: {card.name}, icon {card.material.mainTexture?.name}");
    foreach (var piece in Object.FindObjectsOfType<NavMeshAgent>())
        Console.WriteLine($"{piece.name} at x={piece.transform.position.x:0.0}, nearest Tile ({Math.Round(piece.transform.position.x / Scenes.TileSpacing)})");
}
