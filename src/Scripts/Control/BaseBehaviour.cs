/*
 * Base for the game's scripts that gives subclasses lazily cached access to the scene's
 * UIController and BubbleShooter, each found with FindObjectOfType on first use and reused
 * afterwards.
 */
using UnityEngine;

using BubbleShooter.UI;

namespace BubbleShooter.Core
{
    public class BaseBehaviour : MonoBehaviour
    {
        private UIController interfaceController;
        private BubbleShooter bubbleShooter;

        protected UIController InterfaceController => interfaceController ?? (interfaceController = FindObjectOfType<UIController>());
        protected BubbleShooter BubbleShooter => bubbleShooter ?? (bubbleShooter = FindObjectOfType<BubbleShooter>());
    }
}
