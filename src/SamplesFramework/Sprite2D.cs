using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// A texture with the point it is drawn around. A value type, so an unset one has no texture.
    /// </summary>
    public struct Sprite2D
    {
        public Texture2D Texture;
        public Vector2 Origin;

        public Sprite2D(Texture2D texture, Vector2 origin)
        {
            Texture = texture;
            Origin = origin;
        }

        /// <summary>
        /// The origin is the centre of the texture.
        /// </summary>
        public Sprite2D(Texture2D texture)
        {
            Texture = texture;
            Origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
        }
    }
}
