using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;
using _Project.Scripts.Player;
using _Project.Scripts.Systems;
using _Project.Scripts.Systems.Items.Paint;
using static Tests.Play;
using Object = UnityEngine.Object;

namespace Tests
{
    // The game played as from the host, one part at a time.
    public class GameplayTests
    {
        /// <summary>
        /// The fade must be fully clear at one second, midway half a second after Play, and the
        /// game loaded by 1.1 s.
        /// </summary>
        [Fact]
        public void MainMenuFadesInPlayLoadsTheGameQuitQuits()
        {
            Menu();
            Wait(1);
            Assert.Equal(0, Alpha("Fade"));
            Click("Play");
            Wait(0.5f);
            // A midway value is required, so a fade that jumps straight to 0 or 1 fails here.
            Assert.InRange(Alpha("Fade"), 0.1f, 0.9f);
            Wait(0.6f);
            Assert.NotNull(Object.FindFirstObjectByType<GameManager>());
            // Menu() resets the host and reloads the menu, so Quit is clicked from a fresh menu,
            // not from the game scene.
            Menu();
            Click("Quit");
            Assert.True(EngineHost.HasQuit);
        }

        [Fact]
        public void MusicFollowsThePhases()
        {
            Menu();
            Wait(0.1f);
            // Compared as a whole list: nothing but the menu track may have played yet.
            Assert.Equal(new[] { "event:/Music/Menu" }, FMODUnity.RuntimeManager.Played);
            Click("Play");
            Wait(1.2f);
            Assert.True(Played("event:/Music/Normal"));
            Assert.True(Played("stop event:/Music/Menu"));
            // Checked before WaitForDark, so horror music must not start during the light phase.
            Assert.False(Played("event:/Music/Horror"));
            WaitForDark();
            Assert.True(Played("event:/Music/Horror"));
            Assert.True(Played("stop event:/Music/Normal"));
        }

        [Fact]
        public void GameStartsOnASpawnPointWithTheHudFadingIn()
        {
            Game();
            Assert.Contains("[GameManager] NavMeshSurface built.", Log);
            // The spawn is one of two points; which one repeats because Menu() seeds Random with
            // 1.
            Assert.Contains(Player.transform.position.x, new[] { -0.5f, 0.5f });
            Assert.Equal(0, Player.transform.position.z);
            // Game() returns while the fade is still running; it is clear one second later.
            Assert.InRange(Alpha("Fade"), 0.01f, 0.99f);
            Wait(1);
            Assert.Equal(0, Alpha("Fade"));
            Assert.Contains("[GameManager] Light phase started.", Log);
        }

        [Fact]
        public void TimerCountsDownEachPhaseWithAPulse()
        {
            Game();
            var timer = GameObject.Find("Timer").transform;
            var pulse = 0f;
            // Sampled every fixed step and the maximum kept, so a pulse that rises and falls
            // between checks is not missed.
            for (var i = 0; i < 50; i++)
            {
                Wait(Time.fixedDeltaTime);
                pulse = Mathf.Max(pulse, timer.localScale.x);
            }

            // The light phase counts down from one minute (01:00 after a reset), the dark phase
            // from three.
            Assert.Equal("00:59", Text("Timer"));
            Assert.True(pulse > 1.1f);
            WaitForDark();
            Wait(1);
            Assert.Equal("02:59", Text("Timer"));
        }

        [Fact]
        public void LightPhaseEndRemovesTheGiversAndTurnsTheWorldDark()
        {
            Game();
            var volume = Object.FindFirstObjectByType<Volume>();
            // The Volume is found once, before the phase change, so the dark profile must replace
            // the profile on this same Volume.
            Assert.Equal("LightProfile", volume.profile.name);
            Assert.NotNull(GameObject.Find("KeyGiver"));
            WaitForDark();
            Assert.Null(GameObject.Find("KeyGiver"));
            Assert.Null(GameObject.Find("PaintGiver"));
            Assert.Null(GameObject.Find("CandyGiver"));
            Assert.Null(GameObject.Find("HouseLight"));
            Assert.NotNull(GameObject.Find("HouseDark"));
            Assert.Equal("DarkProfile", volume.profile.name);
        }

        [Fact]
        public void DarkPhaseMonsterComesFromTheFarthestSpawnAndSpeedsUp()
        {
            Game();
            WaitForDark();
            // Compared through ToString, so the check uses the vector's rounded text rather than
            // exact floats.
            Assert.Equal(new Vector3(0, 0.9f, -50).ToString(), Monster.transform.position.ToString());
            var distance = MonsterDistance;
            Wait(15);
            // In 15 s the monster must close more than 30 units.
            Assert.True(MonsterDistance < distance - 30);
            // easeInOutQuad at a quarter of the time to full speed: 2 + (5 - 2) * 0.125.
            Assert.Equal(2.375f, Monster.currentSpeed, 1);
            // The Distance parameter tracks the monster's distance divided by 30, to one decimal.
            Assert.Equal(MonsterDistance / 30, FMODUnity.RuntimeManager.StudioSystem.Parameters["Distance"], 1);
        }

        [Fact]
        public void PlayerWalksRunsJumpsAndLandsWithItsSounds()
        {
            Game();
            Assert.Equal(300, Player.PovCam.m_HorizontalAxis.m_MaxSpeed);
            Move(0, 1);
            Wait(1);
            Assert.IsType<PlayerMoveState>(Player.currentState);
            Assert.True(Played("event:/Player/PlayerStep"));
            // Ground starts at 0 on the floor; the stairs switch it to Wood.
            Assert.Equal(0, FMODUnity.RuntimeManager.StudioSystem.Parameters["Ground"]);
            var z = Player.transform.position.z;
            Hold("leftShift", true);
            Wait(1);
            Assert.IsType<PlayerRunState>(Player.currentState);
            Assert.True(Player.transform.position.z - z > 5);
            Hold("leftShift", false);
            // Releasing shift must return to walking with no time run.
            Assert.IsType<PlayerMoveState>(Player.currentState);
            Move(0, 0);
            // A single fixed step is enough to go idle.
            Wait(Time.fixedDeltaTime);
            Assert.IsType<PlayerIdleState>(Player.currentState);
            Press("space");
            Wait(0.3f);
            Assert.IsType<PlayerJumpState>(Player.currentState);
            Assert.True(Player.transform.position.y > 1.5f);
            Wait(1);
            Assert.IsType<PlayerIdleState>(Player.currentState);
            Assert.True(Played("event:/Player/PlayerLand"));
        }

        [Fact]
        public void PlayerFallingOffTheEdgeKeepsWalkingAndRunningSpeed()
        {
            Game();
            Move(1, 0);
            Wait(6.5f);
            Assert.True(Player.rigidbody.velocity.y < -5);
            // Walking speed of 4 and running speed of 7 (within 0.5) must hold while falling.
            Assert.Equal(4, Player.rigidbody.velocity.x, 0.5f);
            Hold("leftShift", true);
            Wait(1);
            Assert.Equal(7, Player.rigidbody.velocity.x, 0.5f);
        }

        [Fact]
        public void StairsSlowThePlayerAndSoundOfWood()
        {
            Game();
            // Placed just before the stairs.
            Player.transform.position = new Vector3(0, 0.9f, 18);
            Move(0, 1);
            Wait(0.5f);
            Assert.True(Player.playerMoveState.isStair);
            var z = Player.transform.position.z;
            Wait(0.5f);
            // Half a second of stairs covers 0.5 to 1.5 units, against about 2 when walking at 4
            // per second.
            Assert.InRange(Player.transform.position.z - z, 0.5f, 1.5f);
            Wait(2);
            Assert.Equal(3.9f, Player.transform.position.y, 2);
            Assert.Equal((float)SoundMaterialEnum.Wood, FMODUnity.RuntimeManager.StudioSystem.Parameters["Ground"]);
        }

        [Fact]
        public void KeysArePickedUpAndOneOpensTheDoor()
        {
            Game();
            Move(0, 1);
            Wait(2);
            // Both keys are held after 2 s; opening the door spends one.
            Assert.Equal("2", Text("KeyCount"));
            Assert.NotNull(GameObject.Find("Door"));
            Wait(2);
            Assert.Equal("1", Text("KeyCount"));
            Assert.Null(GameObject.Find("Door"));
            // Opening the door rebuilds the NavMesh, so the built message appears once at start
            // and once after.
            Assert.Equal(2, Log.Split("NavMeshSurface built.").Length - 1);
        }

        [Fact]
        public void PaintMarksTheWallOnceAndSlowsTheMonster()
        {
            Game();
            WalkToWall();
            Assert.Equal("2", Text("PaintCount"));
            Assert.Equal(1, Alpha("Prompt: E to paint"));
            Press("e");
            // A second press must not spend a second paint: the count drops by one only.
            Press("e");
            Assert.Equal("1", Text("PaintCount"));
            Assert.Equal(0, Alpha("Prompt: E to paint"));
            Assert.True(Object.FindFirstObjectByType<PaintConsumer>().IsPainted);
            WaitForDark();
            while (Monster.transform.position.z < 13) Wait(0.1f);
            var speed = Monster.currentSpeed;
            Wait(0.2f);
            Assert.True(Monster.currentSpeed < speed - 0.5f);
        }

        [Fact]
        public void CandyJokeSlowsTheMonsterWhichLaughs()
        {
            Game();
            Move(0, 1);
            Wait(3);
            Move(0, 0);
            WaitForDark();
            while (Alpha("Prompt: E to give a candy") == 0) Wait(Time.fixedDeltaTime);
            var speed = Monster.currentSpeed;
            Press("e");
            Assert.Equal("1", Text("CandyCount"));
            // Right after the press the speed must not rise; the real drop is checked 0.1 s later.
            Assert.True(Monster.currentSpeed <= speed);
            Wait(0.1f);
            Assert.True(Monster.currentSpeed < speed - 0.5f);
            Wait(1.3f);
            // The laugh falls between 1.4 s and 1.6 s after the candy.
            Assert.False(Played("event:/Monster/MonsterLaugh"));
            Wait(0.2f);
            Assert.True(Played("event:/Monster/MonsterLaugh"));
        }

        [Fact]
        public void MonsterTouchKillsAndDefeatFollows()
        {
            Game();
            WaitForDark();
            while (!(Player.currentState is PlayerDeathState)) Wait(Time.fixedDeltaTime);
            var distance = MonsterDistance;
            Wait(2.9f);
            // After the kill the monster backs off more than 2 units, and the Defeat screen starts
            // between 2.9 s and 3.1 s.
            Assert.True(MonsterDistance > distance + 2);
            Assert.Equal(0, Alpha("Defeat"));
            Wait(0.2f);
            Assert.True(Alpha("Defeat") > 0);
            Assert.Equal(1, Alpha("Prompt: R to restart"));
            Assert.True(Played("event:/UI/Defeat"));
        }

        [Fact]
        public void RunningAwayUntilTheEndIsAVictory()
        {
            Game();
            WaitForDark();
            Move(0, 1);
            Hold("leftShift", true);
            // The three-minute dark phase plus a margin.
            Wait(181.5f);
            Assert.Equal(1, Alpha("Victory"));
            Assert.Equal(1, Alpha("Prompt: R to restart"));
            Assert.True(Played("event:/UI/Victory"));
            Assert.Null(Monster);
        }

        [Fact]
        public void ResetReloadsTheGameOnlyAfterTheEnd()
        {
            Game();
            WaitForDark();
            Press("r");
            // Reset is refused until a Defeat or Victory screen shows its restart prompt.
            Assert.Contains("[GameManager] Can't reset game yet.", Log);
            while (Alpha("Prompt: R to restart") == 0) Wait(0.1f);
            var oldPlayer = Player;
            Press("r");
            Wait(0.25f);
            Assert.InRange(Alpha("Fade"), 0.1f, 0.99f);
            Wait(0.85f);
            // Matches only the exact entry "stop", not the "stop event:..." ones.
            Assert.True(Played("stop"));
            Assert.Equal(0, Alpha("Prompt: R to restart"));
            Assert.Equal("01:00", Text("Timer"));
            Assert.Null(Monster);
            Hold("leftShift", true);
            // The player from before the reload must no longer react to input.
            Assert.False(oldPlayer.isRunning);
        }
    }
}
