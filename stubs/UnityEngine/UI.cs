// Stand-in for Unity's UI: what the screen shows is kept in these components; drawing and fading are not rebuilt.
using System;

namespace UnityEngine.UI;

public class MaskableGraphic : Component
{
    public float alpha { get; private set; } = 1;

    /// <summary>
    /// Jumps to alpha; Unity fades over duration.
    /// </summary>
    public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
    {
        this.alpha = alpha;
    }
}

public class Text : MaskableGraphic
{
    public string text { get; set; }
}

public class Image : MaskableGraphic
{
    public Sprite sprite { get; set; }
}

public class Button : Component
{
    public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

    public class ButtonClickedEvent
    {
        private Action listeners;

        public void AddListener(Action listener) => listeners += listener;

        public void Invoke() => listeners?.Invoke();
    }
}
