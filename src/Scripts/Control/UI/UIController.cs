/*
 * Switches between the main menu, gameplay and defeat panels so that exactly one is active. It
 * shows the gameplay panel on play and the defeat panel on defeat, and it starts on the main menu.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using BubbleShooter.Core;

namespace BubbleShooter.UI
{
    public class UIController : BaseBehaviour
    {
        [SerializeField] 
        private MainMenuController mainMenu;
        
        [SerializeField] 
        private GameplayController gameplay;

        [SerializeField] 
        private DefeatController defeat;
        

        public enum UIType
        {
            MainMenu,
            Game,
            Defeat
        }


        public void Show(UIType type)
        {
            switch (type)
            {
                case UIType.MainMenu:
                    mainMenu.gameObject.SetActive(true);
                    gameplay.gameObject.SetActive(false);
                    defeat.gameObject.SetActive(false);
                    break;
            
                case UIType.Game:
                    mainMenu.gameObject.SetActive(false);
                    gameplay.gameObject.SetActive(true);
                    defeat.gameObject.SetActive(false);
                    break;
                
                case UIType.Defeat:
                    // Gameplay is disabled before defeat is enabled, so the timer stops and
                    // SessionTime is final when the defeat panel reads it.
                    mainMenu.gameObject.SetActive(false);
                    gameplay.gameObject.SetActive(false);
                    defeat.gameObject.SetActive(true);
                    break;
            
                default:
                    // Reached only by a value cast to UIType that lies outside the three members.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private void Awake()
        {
            // Registered in Awake so the handlers exist before any Play call from the menu.
            BubbleShooter.OnPlay += () => Show(UIType.Game);
            BubbleShooter.OnDefeat += () => Show(UIType.Defeat);
        }

        private void Start()
        {
            Show(UIType.MainMenu);
        }
    }
}
