/*
 * Defines behaviours that attach to an Entity and advance one step per Update call. Assigning a
 * plugin's owner triggers on_owner_change, where subclasses capture state from the entity, such as
 * its color or its sprite texture. Fade_Plugin scales the owner's color along a triangle wave, and
 * Bomb_Flashing_Plugin speeds that wave up as a Timer_Plugin counts down. Timer_Plugin fires a
 * callback after a number of ticks, and Animation_Controller_Plugin steps through sprite-sheet
 * frames described by AnimationData by moving the owner's source rectangle.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace FarseerPhysics
{
    abstract class Plugin
    {
        Entity _owner;
        public Entity owner
        {
            get
            {
                return _owner;
            }
            set
            {
                _owner = value;
                // Runs on every assignment, so reassigning the owner makes subclasses re-read
                // state from the new entity.
                on_owner_change();
            }
        }

        public Plugin(Entity owner)
        {
            // Goes through the property so on_owner_change fires; as a base constructor, this runs
            // before a subclass's own constructor body.
            this.owner = owner;
        }

        public Plugin()
        {
        }

        public virtual void on_owner_change()
        {
        }

        public abstract void Update();

        public void Remove()
        {
            owner.remove_plugin(this);
        }
    }

    class Fade_Plugin : Plugin
    {
        protected int _period;
        int _time;

        float _min;
        float _max;

        /// <summary>
        /// Snapshot of the owner's color taken at attachment. Every Update scales from this value,
        /// not from the current color, so the fading does not compound.
        /// </summary>
        Color original_color = Color.White;

        public Fade_Plugin(int period)
        {
            _period = period;
            _max = 1.0f;
        }

        public Fade_Plugin(int period, int time)
        {
            _period = period;
            _time = time;
            _max = 1.0f;
        }

        public Fade_Plugin(int period, byte min, byte max)
        {
            _period = period;
            _min = (float)min / 255;
            _max = (float)max / 255;
        }


        public override void Update()
        {
            _time = (_time + 1) % _period;
            var r = (float)_time / _period;

            float a = 0;

            // Example with period 4, min 0, max 1: _time 1 gives r 0.25 and a 0.5, _time 2 gives a
            // 0, and _time 0 gives a 1. Brightness therefore falls from max to min over half a
            // period and rises back.
            if (r < 0.5f)
            {
                a = (0.5f - r) * 2 * (_max - _min) + _min;
            }
            else
            {
                a = (r - 0.5f) * 2 * (_max - _min) + _min;
            }

            // Because a stays within min..max and max is at most 1, each channel stays within
            // 0..255 before the byte cast. All four channels are scaled, so the color darkens as
            // well as turning transparent.
            owner.color.A = (byte) (a * original_color.A);
            owner.color.R = (byte)(a * original_color.R);
            owner.color.G = (byte)(a * original_color.G);
            owner.color.B = (byte)(a * original_color.B);
        }

        public override void on_owner_change()
        {
            original_color = owner.color;
        }
    }

    class Bomb_Flashing_Plugin : Fade_Plugin
    {
        Timer_Plugin t;
        public Bomb_Flashing_Plugin(Timer_Plugin t)
            : base(t.time, (byte)128, (byte)255)
        {
            this.t = t;
        }

        public override void Update()
        {
            // Follows the timer's remaining ticks, so the flash gets faster as expiry nears; the
            // floor of 2 keeps a period in which the fade still alternates.
            _period = Math.Max(t.time, 2);
            base.Update();
        }

    }

    class Timer_Plugin : Plugin
    {
        public System.Action<Entity> on_expire;
        int _total_time;
        int _time;
        public int time
        {
            get
            {
                return _time;
            }
        }
        bool repeat = true;

        public Timer_Plugin(System.Action<Entity> on_expire, int frames)
        {
            this.on_expire = on_expire;
            _total_time = frames;
            _time = frames;
        }

        public Timer_Plugin(System.Action<Entity> on_expire, int frames, bool repeat)
        {
            this.on_expire = on_expire;
            _total_time = frames;
            _time = frames;
            this.repeat = repeat;
        }

        /// <summary>
        /// With frames 3, the callback fires on the fourth Update (3, 2, 1, 0, fire). After a
        /// repeat reset it fires every third Update, because the decrement below also runs right
        /// after the reset.
        /// </summary>
        public override void Update()
        {
            if (_time == 0)
            {
                on_expire(owner);
                if (repeat)
                    _time = _total_time;
                else 
                    Remove();
            }
            _time--;
        }

        public void offset(int i){
            // Shifts the countdown and wraps it by the total; for example, total 60, time 50 and
            // offset 20 give 10. C# % keeps the dividend's sign, so a negative sum stays negative.
            _time = (_time + i) % _total_time;
        }
    }

    /// <summary>
    /// Describes one animation on a sprite sheet: frame size, pixel origin, frame count, ticks per
    /// frame, and what happens at the end. A frame_count of -1 makes the count come from the
    /// texture width. next_index is read only when loop is false: -1 means hold frame 0, and any
    /// other value switches to that animation index.
    /// </summary>
    struct AnimationData
    {
        public short w;
        public short h;
        public short start_x;
        public short start_y;
        public short frame_count;
        public String name;
        public short frame_duration;
        public bool loop;
        public int next_index;

        public AnimationData(short frame_duration)
        {
            this.w = 32;
            this.h = 32;
            this.frame_duration = frame_duration;
            this.loop = true;
            start_x = 0;
            start_y = 0;
            frame_count = -1;
            next_index = 0;
            name = "";
        }

        public AnimationData(short w, short h, short frame_duration)
        {
            this.w = w;
            this.h = h;
            this.frame_duration = frame_duration;
            this.loop = true;
            start_x = 0;
            start_y = 0;
            frame_count = -1;
            next_index = 0;
            name = "";
        }

        public AnimationData(short w, short h, short frame_duration, short start_y)
        {
            this.w = w;
            this.h = h;
            this.frame_duration = frame_duration;
            this.loop = true;
            start_x = 0;
            this.start_y = start_y;
            frame_count = -1;
            next_index = 0;
            name = "";
        }

        public AnimationData(short w, short h, short frame_duration, short start_y, short frame_count)
        {
            this.w = w;
            this.h = h;
            this.frame_duration = frame_duration;
            this.loop = true;
            start_x = 0;
            this.start_y = start_y;
            this.frame_count = frame_count;
            next_index = 0;
            name = "";
        }

        public AnimationData(short w, short h, short frame_duration, short start_x, short start_y, short frame_count,
            bool loop)
        {
            this.w = w;
            this.h = h;
            this.frame_duration = frame_duration;
            this.loop = loop;
            this.start_x = start_x;
            this.start_y = start_y;
            this.frame_count = frame_count;
            next_index = -1;
            name = "";
        }

        /// <summary>
        /// This form always disables looping, so the animation chains into next_anime when its
        /// frames run out.
        /// </summary>
        public AnimationData(short w, short h, short frame_duration, short start_x, short start_y, short frame_count, short next_anime)
        {
            this.w = w;
            this.h = h;
            this.frame_duration = frame_duration;
            this.loop = false;
            this.start_x = start_x;
            this.start_y = start_y;
            this.frame_count = frame_count;
            next_index = next_anime;
            name = "";
        }

        /// <summary>
        /// 32x32 frames, 12 ticks each, looping, with the frame count taken from the texture width.
        /// </summary>
        public static AnimationData StandardAnime = new AnimationData(12);
        public static AnimationData BigAnime = new AnimationData(64, 64, 12);
    }

    class Animation_Controller_Plugin : Plugin
    {
        AnimationData[] datas;

        int _current_ani_indx;
        public int current_ani_indx
        {
            get
            {
                return _current_ani_indx;
            }
            set
            {
                // Switching animations re-runs setup_frame only once an owner is attached; before
                // that, on_owner_change does the setup.
                _current_ani_indx = value; if (owner != null) setup_frame();
            }
        }

        int frame_max_x;
        int frame_max_y;
        int frame_max;
        int pattern;
        int _current_frame;
        int _current_duration;
        int row_index;

        AnimationData data
        {
            get { return datas[current_ani_indx]; }
        }

        int frame_x
        {
            get { return (owner.src_rect.X - data.start_x) / data.w; }
            set { owner.src_rect.X = value * data.w + data.start_x; }
        }

        int frame_y
        {
            get { return owner.src_rect.Y - data.start_y; }
            // row_index shifts every frame down by whole rows; change_row takes effect the next
            // time current_frame is set.
            set { owner.src_rect.Y = ((value + row_index) * data.h) + data.start_y; }
        }

        int current_frame
        {
            get { return _current_frame - data.start_x; }
            set
            {
                _current_frame = value + data.start_x;
                // Example: with 4 frames per row, frame 5 gives column 1, row 1.
                frame_x = current_frame % frame_max_x;
                frame_y = current_frame / frame_max_x;
            }
        }

        int current_duration
        {
            get { return _current_duration; }
            set
            {
                _current_duration = value;

                if (_current_duration <= 0)
                {
                    if (data.loop)
                    {
                        // Looping plays back and forth: with frame_max 4, the pattern cycles 0..5
                        // and shows frames 0,1,2,3,2,1.
                        pattern = (pattern + 1) % (frame_max * 2 - 2);
                        current_frame = pattern >= frame_max ? frame_max * 2 - 2 - pattern : pattern;
                    }
                    else
                    {
                        pattern++;
                        if (pattern >= frame_max)
                        {
                            if (data.next_index >= 0)
                            {
                                current_ani_indx = data.next_index;
                            }
                            else
                            {
                                // pattern keeps growing past frame_max, so every later expiry
                                // lands here and holds frame 0.
                                current_frame = 0;
                            }
                        }
                        else
                        {
                            current_frame = pattern;
                        }
                    }
                    // Read after a possible switch, so the new animation's frame duration applies.
                    _current_duration = data.frame_duration;
                }
            }
        }

        public Animation_Controller_Plugin(AnimationData data)
        {
            datas = new AnimationData[1];
            datas[0] = data;

            _current_ani_indx = 0;
        }

        public Animation_Controller_Plugin(AnimationData[] data)
        {
            datas = data;

            _current_ani_indx = 0;
        }

        public override void on_owner_change()
        {
            setup_frame();
        }

        void setup_frame()
        {
            if (data.frame_count > 0)
            {
                // Example: a 256-pixel-wide texture with 32-pixel frames gives 8 columns. A
                // frame_count of 12 then gives frame_max_x 8 and frame_max 12, so frames 8..11
                // wrap onto a second row.
                frame_max_x = Math.Min(owner.sprite.Texture.Width / data.w, data.frame_count);
                frame_max_y = Math.Max(1, data.frame_count / frame_max_x);
                frame_max = data.frame_count;
            }
            else
            {
                frame_max_x = owner.sprite.Texture.Width / data.w;
                frame_max_y = 1;
                frame_max = frame_max_x * frame_max_y;
            }
            current_frame = 0;
            pattern = 0;
            current_duration = data.frame_duration;

            owner.src_rect.Width = data.w;
            owner.src_rect.Height = data.h;
        }

        public override void Update()
        {
            // Counting down through the property advances the frame when the count reaches zero.
            current_duration -= 1;
        }

        internal void change_row(int p)
        {
            row_index = p;
        }
    }
}
