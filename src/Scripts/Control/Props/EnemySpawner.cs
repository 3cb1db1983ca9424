/*
 * Spawns enemies on a ring around the origin for as long as a session runs. Starting a session
 * destroys the tracked enemies, restarts the spawn coroutine and sets the interval. Defeat stops
 * every coroutine on this object, which ends spawning. Enemies remove themselves from the list
 * through OnKill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BubbleShooter.Core;

namespace BubbleShooter.Props
{
    public class EnemySpawner : BaseBehaviour
    {
        [SerializeField]
        private Enemy enemyPrefab;

        [SerializeField]
        private Transform container;
        
        [SerializeField]
        private float spawnTime = 1;


        private List<Enemy> Enemies { get; set; }
        private float Timer { get; set; }


        private void Awake()
        {
            BubbleShooter.OnPlay += () =>
                                    {
                                        KillAll();

                                        StartCoroutine(SpawnRoutine());

                                        Timer = spawnTime;
                                    };

            BubbleShooter.OnDefeat += StopAllCoroutines;
        }

        private void Start()
        {
            // The list is created in Start, so Play must not be raised before Start has run, or
            // KillAll meets a null list.
            Enemies = new List<Enemy>();
        }
        
        private void KillAll()
        {
            foreach (Enemy enemy in Enemies)
            {
                Destroy(enemy.gameObject);
            }
            
            Enemies.Clear();
        }

        private IEnumerator SpawnRoutine()
        {
            while (gameObject.activeSelf)
            {
                // Normalizing puts every spawn on a circle of radius 41; for example, (0.6, 0.8)
                // becomes (24.6, 32.8).
                Vector2 point = Random.insideUnitCircle.normalized * 41;

                Enemy enemy = Instantiate(enemyPrefab, point, Quaternion.identity);
                enemy.transform.SetParent(container);

                enemy.OnKill += () => Enemies.Remove(enemy);

                Enemies.Add(enemy);

                yield return new WaitForSeconds(Timer);
            }
        }
    }
}
