/*
 * Runs the game as a console loop: Main builds one Scene, prints its state, then reads commands
 * until input ends or Application.quitRequested is set. Run parses a command, applies it to the
 * buttons, Input or mouse position, and advances the engine by whole 1/60 s frames. Show then
 * turns the scene objects into two text lines. An unknown or malformed command runs no frame and
 * prints the usage line instead.
 */
using System;
using System.Linq;

using UnityEngine;

namespace BubbleShooter.Example
{
    // The host's part: loads the scene, turns typed commands into keys, mouse and frames, and prints what the screen shows.
    public static class Program
    {
        public static void Main()
        {
            Scene scene = new Scene();
            Console.WriteLine(Show(scene));

            string line;

            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine(Run(scene, line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    ? Show(scene)
                    : "commands: click Play|Quit, press KEY, hold KEY, release KEY, mouse X Y, wait SECONDS");
            }
        }

        // Each command runs one frame of 1/60 s, wait as many as its seconds take.
        private static bool Run(Scene scene, string[] words)
        {
            float seconds = 0;

            switch (words)
            {
                case ["click", "Play" or "Quit"]:
                    (words[1] == "Play" ? scene.Play : scene.Quit).onClick.Invoke();
                    break;
                // Enum.TryParse here is case-sensitive, so key names must be written exactly as in
                // KeyCode, such as RightArrow or Mouse0.
                case ["press" or "hold" or "release", string name] when Enum.TryParse(name, out KeyCode key):
                    (words[0] == "press" ? Input.Press : words[0] == "hold" ? Input.Hold : (Action<KeyCode>) Input.Release)(key);
                    break;
                case ["mouse", string x, string y] when float.TryParse(x, out float mouseX) && float.TryParse(y, out float mouseY):
                    Input.mousePosition = new Vector3(mouseX, mouseY, 0);
                    break;
                case ["wait", string time] when float.TryParse(time, out seconds):
                    break;
                default:
                    return false;
            }

            // The frame count is seconds × 60 rounded, with at least one frame: wait 0.5 runs 30
            // frames, while wait 0 and every other command run one. The loop also stops as soon as
            // Application.quitRequested is set.
            for (int frame = 0; frame < Math.Max(1, Math.Round(seconds * 60)) && !Application.quitRequested; frame++)
            {
                Engine.Frame(1 / 60f);
            }

            return true;
        }

        private static string Show(Scene scene)
        {
            Vector3 player = scene.Player.transform.position;
            string texts = string.Join(" | ", new[] { scene.Timer, scene.Paused, scene.Score }
                                              .Where(t => t.gameObject.activeInHierarchy)
                                              .Select(t => t == scene.Paused ? $"{t.text} (alpha {t.alpha})" : t.text?.Replace('\n', ' ')));

            // First throws when none of the three screen objects is active.
            return $"[{new[] { scene.MainMenu, scene.Gameplay, scene.Defeat }.First(s => s.activeSelf).name}] {texts}\n"
                   + $"  health: {scene.Health.sprite?.name ?? "-"}, player: ({player.x:F1}, {player.y:F1}), "
                   + $"gun: {scene.Gun.transform.rotation.eulerAngles.z:F0} deg, "
                   + $"enemies: {scene.Enemies.transform.childCount}, bullets: {scene.Bullets.transform.childCount}";
        }
    }
}
