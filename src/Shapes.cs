using FarseerPhysics.Collision.Shapes;
using Microsoft.Xna.Framework;
using FarseerPhysics.Common;

namespace FarseerPhysics
{
    public static class Shapes
    {
        #region Shape Constructor Helpers


        /// <summary>
        /// Creates a dynamite shape.
        /// </summary>
        /// <value>The dynamite shape.</value>
        public static Shape DynamiteShape
        {
            get
            {
                // Each getter builds a new shape, so callers never share one shape instance.
                return makeBox(0.3f, 0.5f, 0.5f);
            }
        }

        /// <summary>
        /// Generates a bomb shape.
        /// </summary>
        public static Shape BombShape
        {
            get{
                // The radius and density are both 0.5.
                CircleShape shape = new CircleShape(0.5f, 0.5f);
                return shape;
            }
        }

        /// <summary>
        /// Creates a shape of a Shuriken.
        /// </summary>
        public static Shape Shuriken
        {
            get
            {
                CircleShape shape = new CircleShape(0.3f, 0.3f);
                return shape;
            }
        }

        /// <summary>
        /// Generates a Nuclear bomb shape. 
        /// </summary>
        public static Shape NuclearShape
        {
            get
            {
                // The nuke box is 0.5625 wide, 1 tall and has density 0.5.
                return makeBox(0.5625f, 1f, 0.5f);
            }
        }

        /// <summary>
        /// Generates a box aligned on its x- and y-axis.
        /// </summary>
        public static PolygonShape makeBox(float width, float height, float density)
        {
            // CreateRectangle takes half extents, so the sizes are halved; makeBox(0.3, 0.5, ...)
            // spans 0.3 by 0.5.
            Vertices BoxVertice = PolygonTools.CreateRectangle(width / 2, height / 2);
            return new PolygonShape(BoxVertice, density);
        }

       

        #endregion

    }
}
