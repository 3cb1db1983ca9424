/*
 * Wires the main menu buttons to start a session or quit the application, registering them once in
 * Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using BubbleShooter.Core;

namespace BubbleShooter.UI
{
    public class MainMenuController : BaseBehaviour
    {
        [SerializeField] 
        private View view;
        
        private void Awake()
        {
            // Play raises OnPlay, which switches the interface to the gameplay panel.
            view.PlayButton.onClick.AddListener(() => BubbleShooter.Play());
            view.QuitButton.onClick.AddListener(() => BubbleShooter.Quit());
        }

        [Serializable]
        private class View
        {
            public Button PlayButton;
            public Button QuitButton;
        }
    }
}
