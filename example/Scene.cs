/*
 * Builds the whole game hierarchy in code and hands its roots to Engine.Load. The hierarchy holds
 * the camera, the bullet and enemy containers and prefabs, the player with its gun, the game
 * object with its spawner, and the canvas with three screens. Set writes serialized fields by
 * reflection, so each field name given here must match a field on the component. The public fields
 * keep handles that Program prints and the tests drive.
 */
using System.Linq;
using System.Reflection;

using UnityEngine;
using UnityEngine.UI;

using BubbleShooter.Core;
using BubbleShooter.Player;
using BubbleShooter.Props;
using BubbleShooter.UI;

namespace BubbleShooter.Example
{
    // The game's scene, built in code as the Unity editor would have saved it, and loaded on the stand-in engine.
    public class Scene
    {
        public readonly BubbleShooter Game;
        public readonly GameObject Player, Gun, Bullets, Enemies, MainMenu, Gameplay, PauseInfo, Defeat;
        public readonly Button Play, Quit;
        public readonly Text Timer, Paused, Score;
        public readonly Image Health;

        public Scene()
        {
            // The MainCamera tag lets Camera.main find this camera. With orthographicSize 10, one
            // world unit is 30 pixels, so WorldToScreenPoint maps world (10, 0) to screen (700,
            // 300).
            GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>().orthographicSize = 10;
            camera.transform.position = new Vector3(0, 0, -10);

            Bullets = new GameObject("Bullets");
            Enemies = new GameObject("Enemies");

            // The bullet and enemy prefabs are never passed to Engine.Load, so they get no
            // messages and take no part in physics. Object.Instantiate copies their components
            // into new objects.
            GameObject bullet = new GameObject("Bullet", typeof(Rigidbody2D));
            Set(bullet.AddComponent<Bullet>(), ("speed", 20f), ("distanceMax", 25f));
            bullet.AddComponent<CircleCollider2D>().radius = 0.2f;

            GameObject enemy = new GameObject("Enemy", typeof(Rigidbody2D), typeof(CircleCollider2D));
            Set(enemy.AddComponent<Enemy>(), ("speed", 4f), ("pushBack", 6f), ("pushBackDuration", 0.5f));

            Player = new GameObject("Player", typeof(Rigidbody2D), typeof(CircleCollider2D)) { tag = "Player" };
            Set(Player.AddComponent<PlayerMovement>(), ("speed", 5f));
            Gun = Child("Gun", Player);
            // ShootingPoint sits one unit along the gun's local X axis, so its world position
            // turns with the gun: at a gun angle of 90 degrees it is one unit above the player.
            GameObject shootingPoint = Child("ShootingPoint", Gun);
            shootingPoint.transform.localPosition = new Vector3(1, 0, 0);
            Set(Gun.AddComponent<DirectionComponent>(), ("player", Player.transform));
            Set(Gun.AddComponent<ShootingComponent>(), ("cooldown", 0.25f), ("bulletPrefab", bullet.GetComponent<Bullet>()),
                ("bulletContainer", Bullets.transform), ("shootingPoint", shootingPoint.transform));

            GameObject game = new GameObject("Game");
            Game = Set(game.AddComponent<BubbleShooter>(), ("player", Player.transform), ("entityData", new EntityData { MaximumHealth = 3 }));
            game.AddComponent<SimpleTime>();
            Set(game.AddComponent<EnemySpawner>(), ("enemyPrefab", enemy.GetComponent<Enemy>()), ("container", Enemies.transform), ("spawnTime", 2f));

            GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
            MainMenu = Child("MainMenu", canvas);
            Play = Child("Play", MainMenu).AddComponent<Button>();
            Quit = Child("Quit", MainMenu).AddComponent<Button>();
            // An array of (name, value) pairs makes Set create an instance of the field's own type
            // and fill it, here with the PlayButton and QuitButton fields.
            Set(MainMenu.AddComponent<MainMenuController>(), ("view", new (string, object)[] { ("PlayButton", Play), ("QuitButton", Quit) }));

            Gameplay = Child("Gameplay", canvas);
            GameObject timer = Child("Timer", Gameplay);
            Timer = timer.AddComponent<Text>();
            Set(timer.AddComponent<TimerComponent>(), ("value", Timer));
            GameObject health = Child("Health", Gameplay);
            Health = health.AddComponent<Image>();
            Set(health.AddComponent<HealthController>(), ("view", new (string, object)[] { ("Health", Health) }),
                ("healtSprites", Enumerable.Range(1, 3).Select(n => new Sprite { name = $"Health {n}" }).ToList()));
            PauseInfo = Child("PauseInfo", Gameplay, typeof(RectTransform));
            Paused = PauseInfo.AddComponent<Text>();
            Paused.text = "PAUSED";
            Set(PauseInfo.AddComponent<BlinkComponent>(), ("stepDuration", 0.5f), ("graphic", Paused));
            Set(Gameplay.AddComponent<GameplayController>(), ("timer", timer.GetComponent<TimerComponent>()), ("pauseInfo", PauseInfo.transform));

            Defeat = Child("Defeat", canvas);
            Score = Child("Score", Defeat).AddComponent<Text>();
            Set(Defeat.AddComponent<DefeatController>(), ("view", new (string, object)[] { ("Score", Score) }));

            Set(canvas.AddComponent<UIController>(), ("mainMenu", MainMenu.GetComponent<MainMenuController>()),
                ("gameplay", Gameplay.GetComponent<GameplayController>()), ("defeat", Defeat.GetComponent<DefeatController>()));

            // These calls run before Engine.Load, while nothing is in the engine's scene, so they
            // send nothing. Load then awakens and enables only behaviours on active objects, so
            // the hidden screens get Awake and OnEnable only when first shown with
            // SetActive(true).
            Gameplay.SetActive(false);
            PauseInfo.SetActive(false);
            Defeat.SetActive(false);

            // The order of these roots is the order in which components receive Awake, OnEnable,
            // Start and Update.
            Engine.Load(camera, Bullets, Enemies, Player, game, canvas);
        }

        private static GameObject Child(string name, GameObject parent, params System.Type[] types)
        {
            GameObject child = new GameObject(name, types);
            child.transform.SetParent(parent.transform);

            return child;
        }

        // Sets fields as the Inspector does; a list of (name, value) pairs fills a new [Serializable] View.
        private static T Set<T>(T target, params (string Name, object Value)[] fields)
        {
            foreach ((string name, object value) in fields)
            {
                // Instance fields declared on the type are found whether public or private, but a
                // private field of a base class is not. If the name matches nothing, field is null
                // and SetValue throws a NullReferenceException.
                FieldInfo field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                field.SetValue(target, value is (string, object)[] view ? Set(System.Activator.CreateInstance(field.FieldType, true), view) : value);
            }

            return target;
        }
    }
}
