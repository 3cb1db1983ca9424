/*
 * Drives the example Scene frame by frame from xUnit facts, pressing keys, holding the mouse
 * button and clicking menu buttons as Program's commands do. Each fact then asserts on health,
 * timer text, bullet and enemy counts, and positions. xUnit makes a new instance for each fact, so
 * each builds a new Scene whose Engine.Load clears the engine's scene, coroutines and held keys.
 * Time.timeScale, Input.mousePosition and Application.quitRequested are not reset and carry over
 * between facts.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using Xunit;

using BubbleShooter.Example;
using BubbleShooter.Props;

namespace BubbleShooter.Tests
{
    // One test a job of shared/JOBS.md, on the example's scene, driven as its commands drive it.
    public class GameTests
    {
        private readonly Scene scene = new Scene();

        private int Health => scene.Game.EntityData.CurrentHealth;
        private int Bullets => scene.Bullets.transform.childCount;
        private float GunAngle => scene.Gun.transform.rotation.eulerAngles.z;

        /// <summary>
        /// Reads EnemySpawner's non-public Enemies property by reflection. If that property is
        /// renamed, GetProperty returns null and the GetValue call throws.
        /// </summary>
        private List<Enemy> Spawned() => (List<Enemy>) typeof(EnemySpawner).GetProperty("Enemies", BindingFlags.Instance | BindingFlags.NonPublic)
                                                                          .GetValue(scene.Game.GetComponent<EnemySpawner>());

        private float Distance(Component component) => Vector3.Distance(component.transform.position, scene.Player.transform.position);

        /// <summary>
        /// Runs frames while frame &lt; seconds × 60, so Wait(1) is 60 frames and Wait(0.1f) about
        /// 6. It stops early once until returns true, which is checked before every frame.
        /// </summary>
        private static void Wait(float seconds, Func<bool> until = null)
        {
            for (int frame = 0; frame < seconds * 60 && until?.Invoke() != true; frame++)
            {
                Engine.Frame(1 / 60f);
            }
        }

        /// <summary>
        /// Frame clears Input.down at its end, so the key counts as pressed for exactly this one
        /// frame.
        /// </summary>
        private static void Press(KeyCode key)
        {
            Input.Press(key);
            Engine.Frame(1 / 60f);
        }

        // R after Escape: this spawner waits spawnTime from its start, the first game's does not.
        private void NewGame()
        {
            scene.Play.onClick.Invoke();
            Press(KeyCode.Escape);
            Press(KeyCode.R);
        }

        [Fact]
        public void MainMenuShowsAtStart()
        {
            Assert.True(scene.MainMenu.activeSelf);
            Assert.False(scene.Gameplay.activeSelf || scene.Defeat.activeSelf);
        }

        [Fact]
        public void PlayStartsAFreshGameAndRWhilePlayingDoesNothing()
        {
            scene.Play.onClick.Invoke();
            Input.Hold(KeyCode.RightArrow);
            Wait(0.5f);
            Input.Release(KeyCode.RightArrow);
            Input.Hold(KeyCode.Mouse0);
            // Holding fire until health first drops leaves damage and live bullets in the game for
            // R to ignore.
            Wait(30, () => Health < 3);
            Press(KeyCode.R);
            Assert.True(Health < 3 && Bullets > 0);

            Input.Release(KeyCode.Mouse0);
            Press(KeyCode.Escape);
            Press(KeyCode.R);

            Assert.True(scene.Gameplay.activeSelf);
            // After Escape and R the fact expects full health 3, time running, no bullets and one
            // enemy.
            Assert.Equal((3, 1f, 0, 1), (Health, Time.timeScale, Bullets, scene.Enemies.transform.childCount));
            Assert.Equal(Vector3.zero, scene.Player.transform.position);
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            scene.Quit.onClick.Invoke();

            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void ArrowsMoveThePlayerUntilPaused()
        {
            scene.Play.onClick.Invoke();
            Input.Hold(KeyCode.UpArrow);
            Wait(1);
            Press(KeyCode.Space);
            Vector3 paused = scene.Player.transform.position;
            Wait(1);

            // Five units is speed 5 from Scene times one second of frames, compared to 0 decimal
            // places.
            Assert.Equal(5, paused.y, 0);
            Assert.Equal(paused, scene.Player.transform.position);
        }

        [Fact]
        public void GunTurnsTowardTheMouseOnlyWhilePlaying()
        {
            // Screen (400, 600) is 300 pixels above the centre, which is ten world units straight
            // up from the player at the origin, so a turning gun points at 90 degrees.
            Input.mousePosition = new Vector3(400, 600, 0);
            Wait(0.1f);
            Assert.Equal(0, GunAngle);

            scene.Play.onClick.Invoke();
            Wait(0.1f);
            Assert.Equal(90, GunAngle, 1);

            Press(KeyCode.Space);
            // Screen (0, 300) lies to the left, at 180 degrees, so an unchanged angle of 90 shows
            // that the gun does not turn while paused.
            Input.mousePosition = new Vector3(0, 300, 0);
            Wait(0.1f);
            Assert.Equal(90, GunAngle, 1);
        }

        [Fact]
        public void HoldingTheButtonFiresOneBulletPerCooldownUntilPastDistanceMax()
        {
            scene.Play.onClick.Invoke();
            Wait(0.5f);
            // Screen (700, 300) is ten units to the right along the X axis, so bullets fly at 0
            // degrees.
            Input.mousePosition = new Vector3(700, 300, 0);
            Input.Hold(KeyCode.Mouse0);
            Wait(1);
            Input.Release(KeyCode.Mouse0);

            // The engine appends new objects to its scene list, so the first live Bullet found is
            // the oldest. Its x of 19 to 22 is about one second at speed 20, plus the one unit of
            // ShootingPoint.
            Vector3 oldest = UnityEngine.Object.FindObjectOfType<Bullet>().transform.position;
            Assert.Equal(4, Bullets);
            Assert.InRange(oldest.x, 19, 22);
            Assert.Equal(0, oldest.y, 2);

            // After 1.5 s more, even the newest bullet has gone 20 × 1.5 = 30 units, past
            // distanceMax 25.
            Wait(1.5f);
            Assert.Equal(0, Bullets);
        }

        [Fact]
        public void EnemiesAppearEverySpawnTimeOnTheRingAndWalkTowardThePlayer()
        {
            NewGame();
            Enemy first = Assert.Single(Spawned());
            Assert.Equal(41, Distance(first), 2);

            Wait(1);
            // Four units closer is enemy speed 4 for one second.
            Assert.Equal(37, Distance(first), 0);

            // The 2.1 s waited in total passes spawnTime 2 once.
            Wait(1.1f);
            Assert.Equal(2, Spawned().Count);
        }

        [Fact]
        public void ABulletThatHitsAnEnemyTakesBothAway()
        {
            NewGame();
            Wait(4.5f);
            Enemy target = UnityEngine.Object.FindObjectOfType<Enemy>();
            // Aims through the camera's own mapping, so the single-frame press fires one bullet at
            // that enemy.
            Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
            Press(KeyCode.Mouse0);
            Assert.Equal(1, Bullets);

            Wait(1);

            Assert.Equal(0, Bullets);
            Assert.DoesNotContain(target, Spawned());
            Assert.Equal(Spawned().Count, scene.Enemies.transform.childCount);
        }

        [Fact]
        public void AnEnemyThatTouchesThePlayerTakesOneHealthAndIsPushedBack()
        {
            NewGame();
            Wait(30, () => Health < 3);
            // The first live Enemy in scene order is taken to be the one that hit the player.
            Enemy hitter = UnityEngine.Object.FindObjectOfType<Enemy>();
            float touching = Distance(hitter);

            Wait(0.3f);

            Assert.Equal(2, Health);
            // Health 2 is the second of the three sprites that Scene builds.
            Assert.Equal("Health 2", scene.Health.sprite.name);
            Assert.True(Distance(hitter) > touching + 1);
        }

        [Fact]
        public void DefeatShowsTheSecondsOfEachGameAndStopsTheGame()
        {
            Press(KeyCode.Escape);

            foreach (Action start in new Action[] { scene.Play.onClick.Invoke, () => Press(KeyCode.R) })
            {
                start();
                Wait(30, () => scene.Defeat.activeSelf);
                Assert.Equal($"Congratulations!\nYou survived for {scene.Timer.text} seconds...", scene.Score.text);
            }

            int enemies = scene.Enemies.transform.childCount;
            // Three seconds is longer than spawnTime 2, so an unchanged count shows that spawning
            // has stopped.
            Wait(3);
            Assert.Equal(enemies, scene.Enemies.transform.childCount);
            Assert.Equal(0, Time.timeScale);
        }

        [Fact]
        public void TimerCountsEachGameFromZeroAndStopsWhilePaused()
        {
            scene.Play.onClick.Invoke();
            Wait(1);
            Press(KeyCode.Space);
            Wait(1);
            Press(KeyCode.Space);
            // This is one second of play; the paused second is not counted.
            Assert.Equal("1.0", scene.Timer.text);

            Press(KeyCode.Escape);
            Press(KeyCode.R);
            Wait(0.5f);
            Assert.Equal("0.5", scene.Timer.text);
        }

        [Fact]
        public void SpacePausesWithABlinkingLabelAndResumesOnlyWhilePlaying()
        {
            Press(KeyCode.Space);
            Assert.False(scene.Game.IsPaused);

            scene.Play.onClick.Invoke();
            Press(KeyCode.Space);
            Assert.True(scene.PauseInfo.activeInHierarchy);
            Assert.Equal((0f, 0f), (Time.timeScale, scene.Paused.alpha));

            // 0.55 s passes one stepDuration of 0.5.
            Wait(0.55f);
            Assert.Equal(1, scene.Paused.alpha);

            Press(KeyCode.Space);
            Assert.False(scene.PauseInfo.activeInHierarchy);
            Assert.Equal(1, Time.timeScale);

            Press(KeyCode.Space);
            Press(KeyCode.Escape);
            Press(KeyCode.R);
            Assert.False(scene.PauseInfo.activeInHierarchy);
        }

        [Fact]
        public void EscapeEndsTheGameAndShowsTheMainMenu()
        {
            scene.Play.onClick.Invoke();
            Press(KeyCode.Escape);

            Assert.False(scene.Game.IsPlaying || scene.Gameplay.activeSelf);
            Assert.True(scene.MainMenu.activeSelf);
        }
    }
}
