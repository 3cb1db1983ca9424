/*
 * Holds the session state and acts as the hub that other scripts hook into. They add handlers to
 * the OnPlay, OnPause, OnResume, OnQuit and OnDefeat actions, usually in Awake, and each matching
 * method raises its action before updating the flags. Update reads the keyboard: Escape ends the
 * session and returns to the main menu, R starts a session when none is running, and Space toggles
 * pause while playing.
 */
using BubbleShooter.Core;
using BubbleShooter.UI;
using System;

using UnityEngine;

namespace BubbleShooter
{
    public class BubbleShooter : BaseBehaviour
    {
        [SerializeField]
        private Transform player;

        [SerializeField]
        private EntityData entityData;
        
        public Transform Player => player;
        public EntityData EntityData => entityData;

        public bool IsPaused { get; set; }

        public bool IsPlaying { get; set; }


        public Action OnPlay { get; set; }
        public Action OnPause { get; set; }
        public Action OnResume { get; set; }
        public Action OnQuit { get; set; }
        public Action OnDefeat { get; set; }


        public void Play()
        {
            // Handlers run before health and flags are reset, so during OnPlay IsPlaying still
            // holds its previous value.
            OnPlay?.Invoke();
            EntityData.CurrentHealth = EntityData.MaximumHealth;

            IsPaused = false;
            IsPlaying = true;
        }

        public void Pause()
        {
            OnPause?.Invoke();

            IsPaused = true;
        }

        public void Resume()
        {
            OnResume?.Invoke();

            IsPaused = false;
        }

        public void Quit()
        {
            OnQuit?.Invoke();

            Application.Quit();
        }

        public void Defeat()
        {
            OnDefeat?.Invoke();

            IsPlaying = false;
        }


        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Defeat();

                // Defeat raises OnDefeat, whose interface handler shows the defeat panel, and this
                // call then replaces it with the menu. The order decides which panel stays
                // visible.
                InterfaceController.Show(UIController.UIType.MainMenu);
            }

            if (!IsPlaying)
            {
                if (Input.GetKeyDown(KeyCode.R))
                {
                    Play();
                }

                return;
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (IsPaused)
                {
                    Resume();
                }
                else
                {
                    Pause();
                }
            }
        }
    }
}
