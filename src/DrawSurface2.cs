using UnityEngine;

namespace FreeDraw
{
    /// <summary>
    /// A drawing area: it hands pointer presses and drags on it to its Drawable2. Its behaviour comes
    /// with the whiteboard work.
    /// </summary>
    public class DrawSurface2 : MonoBehaviour
    {
        public Drawable2 drawable2;
    }
}
