/*
 * Wraps a physics Body as an Entity: position and rotation read and write the body directly rather
 * than the Entity fields, and the body's UserData points back at this wrapper. Without a sprite,
 * the shared NullSprite is used.
 */
using Microsoft.Xna.Framework;
using FarseerPhysics.Factories;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics
{
	class Base_Body : Entity
	{
		#region Members

		Body _body;

		#region Properties

		public Body body { get { return _body; } }
		public override Vector2 position { get { return body.Position; } set { body.Position = value; } }
		public override float rotation { get { return body.Rotation; } set { body.Rotation = value; } }

		#endregion

		#endregion

		#region Constructor

		public Base_Body(Body body, Sprite2D sprite) : base(sprite)
		{
			_body = body;
			if (body != null)
			{
				// Lets code that holds only the Body get back to this entity.
				body.UserData = this;
			}
		}
		public Base_Body(Body body) : base(NullSprite)
		{
			_body = body;
			if (body != null)
			{
				body.UserData = this;
			}
		}
		#endregion
	}
}
