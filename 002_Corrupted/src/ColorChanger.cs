/*
 * Produces a color that swings back and forth between two end colors over time. Each Update call
 * moves one shared timer up or down by the elapsed seconds. It reverses direction once the timer
 * passes the switch time or drops below zero, then blends color1 toward color2 by timer divided by
 * switch time. Both Update overloads run the same steps; one reads seconds from a GameTime, the
 * other takes seconds directly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Corrupted
{

    class ColorChanger
    {
        public Color color;
        public Color color1;
        public Color color2;

        public ColorChanger(Color _color1, Color _color2)
        {
            color1 = _color1;
            color2 = _color2;
           
        }

        public float selectionColorSwitchTime = .85f;
        protected float selectionColorTimer;
        /// <summary>
        /// Starts true with the timer at zero, so the first Update pushes the timer just below zero
        /// and turns it to counting up.
        /// </summary>
        protected bool reverseSelectionColorTimer = true;


        public void updateSwitchTime(float time)
        {
            selectionColorSwitchTime = time;
        }
        public Color Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;


            if (!reverseSelectionColorTimer)
            {
                selectionColorTimer += elapsed;
            }

            if (reverseSelectionColorTimer)
            {
                selectionColorTimer -= elapsed;
            }

            // Direction flips only after a bound is crossed, so with a 0.85 switch time and 0.016
            // s frames the timer can reach about 0.86, giving a blend factor slightly above 1 for
            // one frame.
            if (selectionColorTimer > selectionColorSwitchTime)
            {
                reverseSelectionColorTimer = true;
            }
            else if (selectionColorTimer < 0)
            {
                reverseSelectionColorTimer = false;
            }

            color = Color.Lerp(color1, color2, selectionColorTimer / selectionColorSwitchTime);

            return color;
        }

        public Color Update(float elapsed)
        {
            if (!reverseSelectionColorTimer)
            {
                selectionColorTimer += elapsed;
            }

            if (reverseSelectionColorTimer)
            {
                selectionColorTimer -= elapsed;
            }

            if (selectionColorTimer > selectionColorSwitchTime)
            {
                reverseSelectionColorTimer = true;
            }
            else if (selectionColorTimer < 0)
            {
                reverseSelectionColorTimer = false;
            }

            color = Color.Lerp(color1, color2, selectionColorTimer / selectionColorSwitchTime);

            return color;
        }

    }
}
