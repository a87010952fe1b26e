/*
 * Entity that draws an upper-cased string centered on its position, with no texture.
 */
using System;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace FarseerPhysics
{
	class Text_Entity : Entity
	{
		#region constructor

		private string text;
		private Vector2 origin;
		public Text_Entity(string text)
			: base(NullSprite)
		{
			this.text = text.ToUpperInvariant();
			// Half the measured size, so the text is centered on its position; drawing scales
			// position by 16.
			origin = Globals.font.MeasureString(this.text) / 2;
		}
		#endregion

		#region Update
		public override void Update()
		{
			base.Update();
		}
		#endregion
		
		#region Draw
		public override void Draw()
		{
			Globals.SpriteBatch.DrawString(Globals.font, text, position * 16, color, 0f, origin, scale, SpriteEffects.None, 0.5f);
		}
		#endregion
		
	}
}
