using System;
using System.Linq;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision;
using Microsoft.Xna.Framework;

namespace FarseerPhysics
{
    class Linear_Velocity_Plugin : Plugin
    {
        Vector2 frame_linear_velocity;
        float frame_angle_velocity;
        public Linear_Velocity_Plugin(Vector2 linear_velocity)
        {
            // Converts a per-second velocity to a per-frame step; 0.0166 is roughly 1/60, so a
            // velocity of (60, 0) moves about (1, 0) each frame.
            frame_linear_velocity = linear_velocity * 0.0166f;
        }
        public Linear_Velocity_Plugin(Vector2 linear_velocity, int angle_velocity)
        {
            frame_linear_velocity = linear_velocity * 0.0166f;
            // The angle velocity is scaled the same way, so 60 per second adds about 1 to rotation
            // each frame.
            frame_angle_velocity = angle_velocity * 0.0166f;
            
        }

        /// <summary>
        /// Moves the owner directly each frame with no physics step, so collisions do not slow it.
        /// </summary>
        public override void Update()
        {
            owner.position += frame_linear_velocity;
            owner.rotation += frame_angle_velocity;
        }
    }

    class Scale_Transition_Plugin : Plugin
    {
        //The plugin will linearly interpolate scale from the scale the owner is initiated with
        //to a specified end scale over a specified period of time
        //Once this interpolation is complete, the plugin will remove itself from its owner.
        float scale_start;
        float scale_end;
        float duration;
        int time;
        public Scale_Transition_Plugin(float scale_end, int duration)
        {
            this.scale_end = scale_end;
            this.duration = duration;
            time = 0;
        }
        /// <summary>
        /// The start scale is taken when the plugin is attached, not at construction, so the lerp
        /// begins from the owner's current scale.
        /// </summary>
        public override void on_owner_change()
        {
            this.time = 0;
            scale_start = owner.scale;
        }

        public override void Update()
        {
            time++;
            if (time <= duration)
            {
                // duration is a float, so time / duration is a real fraction; with duration 30,
                // frame 15 gives 0.5. A duration of 0 skips this branch and snaps to scale_end.
                owner.scale =  MathHelper.Lerp(scale_start, scale_end, time / duration);
            }
            else
            {
                owner.scale = scale_end;
                // The plugin removes itself after the last step, so it runs only once per
                // attachment.
                owner.remove_plugin(this);
            }
            
        }
    }
    class Player_Attraction_Plugin : Plugin
    {
        Body owner_body;
        float strength;
        float radius;

        public Player_Attraction_Plugin(float strength, float radius)
        {
            this.strength = strength;
            this.radius = radius;
        }
        public override void on_owner_change()
        {
            // The owner must be a Base_Body; any other owner leaves this cast null and Update then
            // fails.
            owner_body = (owner as Base_Body).body;
        }

        public override void Update()
        {
            Vector2 delta;
            float distance;
            foreach (int i in Globals.player_index)
            {
                delta = Globals.players[i].position - owner_body.Position;
                // Distance is expressed in multiples of radius, so only players closer than radius
                // pull the body.
                distance = delta.Length() / radius;
                if (distance < 1 && distance > 0)
                {
                    // Force grows as the body gets closer; a player exactly on the body gives no
                    // direction and does not pull.
                    owner_body.ApplyForce(strength * Vector2.Normalize(delta) / (distance));
                }
            }

        }
    }
}
