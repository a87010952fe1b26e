/*
 * Base game object with a sprite, transform, draw tint and a list of plugins that do its per-frame
 * work. Adding or removing a plugin re-checks whether the entity belongs in
 * Globals.update_entities, so only entities with at least one plugin are registered there. Removal
 * from the game is queued in Globals.remove_entities rather than done at once.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.SamplesFramework;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics
{
	class Entity
	{
		protected static Sprite2D NullSprite = new Sprite2D(null, Vector2.Zero);

		#region Members

		Sprite2D _sprite;
		Vector2 _position;
		float _rotation;
		float _scale = 1f;
		List<Plugin> plugins;
		public bool paused = false;

		#endregion

		#region Properties

		public Sprite2D sprite { get { return _sprite; } }
		public virtual Vector2 position { get { return _position; } set { _position = value; } }
		public virtual float rotation { get { return _rotation; } set { _rotation = value; } }

		public float scale { get { return _scale; } set { _scale = value; } }

		#endregion

		#region Draw stuff

		public Color color = Color.White;
		
		
		public Rectangle src_rect = new Rectangle(0, 0, 0, 0);

		#endregion

		public int[] props = new int[2];

		#region Constructor

		public Entity(Sprite2D sprite)
		{
			_sprite = sprite;
			plugins = new List<Plugin>();
			// NullSprite has no texture, so entities built with it keep the empty source
			// rectangle.
			if (sprite.Texture != null)
			{
				src_rect = sprite.Texture.Bounds;
			}
		}

		#endregion
		
		public void add_plugin(Plugin p)
		{
			// Owner is set before the plugin joins the list, so the plugin already has its entity
			// by its first Update.
			p.owner = this;
			plugins.Add(p);
			check_update();
		}

		internal void remove_plugin(Plugin plugin)
		{
			if (plugins.Contains(plugin))
			{
				plugins.Remove(plugin);
				check_update();
			}
		}

		public virtual void Update()
		{
			// A paused entity stays registered for updates but runs none of its plugins.
			if (paused)
			{
				return;
			}
			for (int i = 0; i < plugins.Count; i++)
			{
				Plugin plugin = plugins[i];
				plugin.Update();
				// A plugin that removed itself shifted the next one down to its index.
				if (!plugins.Contains(plugin))
					i--;
			}
		}
		
		private void check_update()
		{
			// Example: removing the last plugin makes the count zero, which takes the entity out
			// of the update list.
			bool should_update = (plugins.Count > 0);
			if (Globals.update_entities != null)
			{
				if (should_update && !Globals.update_entities.Contains(this))
				{
					Globals.update_entities.Add(this);
				}
				else if (!should_update && Globals.update_entities.Contains(this))
				{
					Globals.update_entities.Remove(this);
				}
			}
		}
		
		
		public virtual void Draw()
		{
			// Draw the object
			Globals.SpriteBatch.Draw(
				sprite.Texture,
				ConvertUnits.ToIntDisplayUnits(position),
				src_rect,
				color,
				rotation,
				sprite.Origin,
				scale,
				SpriteEffects.None,
				0);
		}

		public static void remove_from_game(Entity entity)
		{
			// Queuing the same entity twice leaves a single entry.
			if (!Globals.remove_entities.Contains(entity))
			{
				Globals.remove_entities.Add(entity);
			}
		}


		internal T1 find_plugin<T1>() where T1 : Plugin
		{
			// Returns the first plugin of type T1 in insertion order, or null if none matches.
			foreach (Plugin p in plugins)
			{
				if (p is T1)
				{
					return (T1)p;
				}
			}
			return null;
		}
	}
}
