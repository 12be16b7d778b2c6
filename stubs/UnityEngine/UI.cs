// Stand-in for the Unity engine: the UI parts that the game's scripts write to.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        /// <summary>Kept within 0 and 1, as Unity does.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }
}
