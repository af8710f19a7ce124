// Console host: plays the Unity engine's part for the game. It loads the main menu, then turns the
// typed commands into the keyboard, the stick and the mouse, and runs the loop (see README.md).
using System;
using System.Globalization;
using System.Linq;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using _Project.Scripts.Monster;
using _Project.Scripts.Player;
using _Project.Scripts.Shared;
using _Project.Scripts.Systems.Dimension;
using Object = UnityEngine.Object;

const string usage = "Commands: click play|quit, move X Y, press KEY, release KEY (leftShift, space, e, r), wait SECONDS, status, quit";
Scenes.Register();
SceneManager.LoadScene(SceneType.MainMenu.ToString());
Console.WriteLine(usage);

string line;
// Ends when Application.Quit sets EngineHost.HasQuit, or when input runs out and ReadLine returns
// null.
while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null)
{
    // A blank line gives no words and is skipped.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    // The console does not show redirected input, so each command is echoed.
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    // The invariant culture makes 0.5 parse the same on any locale; Number runs only after a
    // guard's IsNumber check.
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    bool IsNumber(int i) => float.TryParse(words[i], CultureInfo.InvariantCulture, out _);

    switch (words[0])
    {
        case "click" when words.Length == 2:
            // Names match without case, so click play finds a button named Play; the first match
            // is clicked.
            var button = Object.FindObjectsByType<Button>(FindObjectsSortMode.None)
                .FirstOrDefault(b => string.Equals(b.name, words[1], StringComparison.OrdinalIgnoreCase));
            if (button) button.onClick.Invoke();
            else Console.WriteLine("No " + words[1] + " button here.");
            break;
        case "move" when words.Length == 3 && IsNumber(1) && IsNumber(2):
            // The stick holds this value until the next move, so move 0 0 stops it.
            EngineHost.SetControl("<Gamepad>/leftStick", new Vector2(Number(1), Number(2)));
            break;
        case "press" when words.Length == 2:
            // The key name is used as typed: press space sets <Keyboard>/space, the Jump binding.
            EngineHost.SetControl("<Keyboard>/" + words[1], 1f);
            break;
        case "release" when words.Length == 2:
            EngineHost.SetControl("<Keyboard>/" + words[1], 0f);
            break;
        case "wait" when words.Length == 2 && IsNumber(1):
            // Only this command runs EngineHost.Run, so game time moves only here.
            EngineHost.Run(Number(1));
            break;
        case "status":
            Status();
            break;
        case "quit":
            return;
        default:
            // A known command with the wrong word count or a non-number, such as move 1, fails its
            // guard and lands here.
            Console.WriteLine(usage);
            break;
    }
}

// Prints each found TMP_Text, each CanvasGroup with alpha above 0, then the player, monster and
// dimension where each exists.
static void Status()
{
    foreach (var text in Object.FindObjectsByType<TMP_Text>(FindObjectsSortMode.None)) Console.WriteLine($"  {text.name}: {text.text}");
    foreach (var group in Object.FindObjectsByType<CanvasGroup>(FindObjectsSortMode.None).Where(g => g.alpha > 0))
        Console.WriteLine($"  {group.name} (alpha {group.alpha.ToString("F2", CultureInfo.InvariantCulture)})");
    var player = Object.FindFirstObjectByType<PlayerStateMachine>();
    if (player) Console.WriteLine($"  Player at {player.transform.position}, {player.currentState?.GetType().Name}");
    var monster = Object.FindFirstObjectByType<MonsterBehavior>();
    if (monster) Console.WriteLine($"  Monster at {monster.transform.position}, speed {monster.currentSpeed.ToString("F2", CultureInfo.InvariantCulture)}");
    var dimension = Object.FindFirstObjectByType<DimensionManager>();
    if (dimension) Console.WriteLine($"  Dimension: {dimension.CurrentDimension}");
}
