/*
 * Gives tests one shared way to reset the engine host, load the main menu, feed stick and key
 * values as controls, advance simulated time, and read back on-screen text, canvas alpha and the
 * sound paths that were played. Menu resets the host, fixes the random seed and points Console
 * output at a new writer that Log reads. Game builds on Menu by clicking Play and running 1.2
 * seconds. Player and Monster are looked up again on every access, so they follow whatever scene
 * is loaded.
 */
using System;
using System.IO;
using System.Linq;
using FMODUnity;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using _Project.Scripts.Monster;
using _Project.Scripts.Player;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Drives the scenes as the host's commands do, and reads what a player would see and hear.
    internal static class Play
    {
        /// <summary>
        /// Stays null until Menu first runs, so reading Log before that throws.
        /// </summary>
        private static StringWriter _log;

        static Play() => Scenes.Register();

        public static string Log => _log.ToString();
        public static PlayerStateMachine Player => Object.FindFirstObjectByType<PlayerStateMachine>();
        public static MonsterBehavior Monster => Object.FindFirstObjectByType<MonsterBehavior>();

        public static void Menu()
        {
            EngineHost.Reset();
            // A fixed seed of 1 makes every random roll repeat from run to run.
            UnityEngine.Random.InitState(1);
            // A new writer on each call makes Log hold only the output since the latest Menu.
            Console.SetOut(_log = new StringWriter());
            SceneManager.LoadScene("MainMenu");
        }

        public static void Game()
        {
            Menu();
            Click("Play");
            Wait(1.2f);
        }

        /// <summary>
        /// First throws if no button has this name; with duplicate names it takes whichever the
        /// unsorted search returns first.
        /// </summary>
        public static void Click(string button) =>
            Object.FindObjectsByType<Button>(FindObjectsSortMode.None).First(b => b.name == button).onClick.Invoke();

        public static void Wait(float seconds) => EngineHost.Run(seconds);

        public static void Move(float x, float y) => EngineHost.SetControl("<Gamepad>/leftStick", new Vector2(x, y));

        public static void Hold(string key, bool down) => EngineHost.SetControl("<Keyboard>/" + key, down ? 1f : 0f);

        public static void Press(string key)
        {
            // Down and up are set with no Wait between them, so both land at the same simulated
            // moment.
            Hold(key, true);
            Hold(key, false);
        }

        // Walks forward from the spawn point through the givers and the door, and stops at the wall.
        public static void WalkToWall()
        {
            Move(0, 1);
            Wait(4.2f);
            Move(0, 0);
            Wait(0.5f);
        }

        public static void WaitForDark()
        {
            // Steps one fixed timestep at a time until a MonsterBehavior exists, capped at 3500
            // steps (70 seconds at a 0.02 timestep); past the cap it returns and Monster is still
            // null.
            for (var i = 0; i < 3500 && !Monster; i++) Wait(Time.fixedDeltaTime);
        }

        public static string Text(string name) => Object.FindObjectsByType<TMP_Text>(FindObjectsSortMode.None).First(t => t.name == name).text;

        public static float Alpha(string name) => Object.FindObjectsByType<CanvasGroup>(FindObjectsSortMode.None).First(g => g.name == name).alpha;

        public static bool Played(string path) => RuntimeManager.Played.Contains(path);

        /// <summary>
        /// Needs both the monster and the player to be present.
        /// </summary>
        public static float MonsterDistance => Vector3.Distance(Monster.transform.position, Player.transform.position);
    }
}
