// Stand-in for the Coffee.UIEffects package (UIEffect, UIShiny): the components hold the effect amounts the scripts set; nothing is drawn.
using UnityEngine.EventSystems;

namespace Coffee.UIEffects
{
    public class UIEffect : UIBehaviour
    {
        /// <summary>How much of the effect (sepia, grey...) is applied, 0 to 1.</summary>
        public float effectFactor = 1;
        /// <summary>How much of the colour tint is applied, 0 to 1.</summary>
        public float colorFactor = 1;
    }

    public class UIShiny : UIBehaviour
    {
        /// <summary>Where the shine stands across the graphic, 0 to 1.</summary>
        public float effectFactor;
    }
}
