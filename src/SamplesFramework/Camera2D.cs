using Microsoft.Xna.Framework;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// The round's camera: where it looks (Position, in pixels) and how near (Zoom). The round
    /// fits the 1280x720 window exactly, so it only ever jumps to its target.
    /// </summary>
    public class Camera2D
    {
        public float Zoom { get; set; }
        public Vector2 Position { get; set; }
        public Vector2 CurrentPosition { get; private set; }

        public Camera2D()
        {
            Zoom = 1;
        }

        public void Jump2Target()
        {
            CurrentPosition = Position;
        }
    }
}
