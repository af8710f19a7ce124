/*
 * Checks that the game refuses actions: a jump in mid-air, passing the door and wall, bad numbers
 * typed to the host, and a prompt near the monster without candy. Each fact starts from a fresh
 * menu or game through Play, whose shared static state needs the tests to run one at a time.
 */
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;
using _Project.Scripts.Player;
using _Project.Scripts.Systems.Items.Paint;
using static Tests.Play;
using Object = UnityEngine.Object;

namespace Tests
{
    // The rules the game rests on: what it refuses.
    public class RuleTests
    {
        [Fact]
        public void JumpIsRefusedWithNoGroundUnderThePlayer()
        {
            Game();
            // Ten units up leaves no ground below, so the state must stay idle.
            Player.transform.position = new Vector3(0, 10, 0);
            Press("space");
            Assert.IsType<PlayerIdleState>(Player.currentState);
        }

        [Fact]
        public void DoorAndWallDoNothingWithoutAKeyOrPaint()
        {
            Game();
            Player.transform.position = new Vector3(0, 0.9f, 12);
            Move(0, 1);
            Wait(1.2f);
            Move(0, 0);
            Wait(0.5f);
            // Walking 1.2 seconds forward from z 12 must end against the wall, between z 15.6 and
            // 17.5.
            Assert.InRange(Player.transform.position.z, 15.6f, 17.5f);
            Assert.NotNull(GameObject.Find("Door"));
            Assert.Equal(0, Alpha("Prompt: E to paint"));
            Press("e");
            Assert.False(Object.FindFirstObjectByType<PaintConsumer>().IsPainted);
        }

        [Fact]
        public void HostShowsTheCommandsForAMistypedNumber()
        {
            Menu();
            Console.SetIn(new StringReader("wait x\nmove 0 y\nquit\n"));
            // Runs the program's entry point with no arguments, reading the three queued lines as
            // commands.
            typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { Array.Empty<string>() });
            // Splitting on n matches gives n+1 pieces, so 3 means the command list was printed
            // three times.
            Assert.Equal(3, Log.Split("Commands:").Length - 1);
        }

        [Fact]
        public void NoCandyNoPromptNearTheMonster()
        {
            Game();
            WaitForDark();
            while (MonsterDistance > 1.5f) Wait(Time.fixedDeltaTime);
            Assert.Equal(0, Alpha("Prompt: E to give a candy"));
            Assert.False(Player.doNeedSave);
        }
    }
}
