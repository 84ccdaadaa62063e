// Stand-in for UnityEngine.UI: the components the scripts and the host use, holding their state;
// nothing is drawn, a host reads them.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;
        public UnityEvent onClick = new UnityEvent();

        /// <summary>The Image on the button's own object.</summary>
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }

    public class Slider : Behaviour
    {
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        private int selected;

        /// <summary>Setting another value calls onValueChanged.</summary>
        public int value
        {
            get { return selected; }
            set
            {
                // Unlike Unity's Dropdown, which clamps a new value to the option indices and
                // ignores it while there are no options, this stub stores and reports any int that
                // differs from the current one.
                if (value != selected)
                {
                    selected = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void ClearOptions()
        {
            options.Clear();
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class GridLayoutGroup : Behaviour
    {
    }

    public class VerticalLayoutGroup : Behaviour
    {
    }
}
