/*
 * Represents a floating damage number that moves in a fixed direction and grows each update. Once
 * its scale reaches scaleMax it also fades by lowering the alpha of its color.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace Corrupted
{
    public class DamageDisplay
    {
        public Vector2 location;
        public string damage;
        public float scale;
        public float scaleMax;
        public Color color;
        Vector2 direction;
        float speed;
        Vector4 drawColorVector;

        /// <summary>
        /// The direction is normalized, so only its heading matters. Speed is 1.5 × 2.8 = 4.2
        /// pixels per update.
        /// </summary>
        public DamageDisplay(Vector2 _location, int _damage, Color _color, Vector2 _direction)
        {
            location = _location;
            damage = _damage.ToString();
            scale = 1f;
            color = _color;
            direction = _direction;
            direction.Normalize();
            scaleMax = 1.5f;
            speed = scaleMax * 2.8f;
        }

        public void update()
        {
            // Scale rises by 0.0175 from 1, so fading starts after about 29 updates. Alpha then
            // drops by 0.065 per update, reaching zero from full in about 16 more.
            if(scale >= scaleMax)
            {
                drawColorVector = color.ToVector4();
                drawColorVector = drawColorVector - new Vector4(0, 0, 0, 0.065f);
                color = new Color(drawColorVector);
            }
            scale += .0175f;
            location = location + (speed * direction);
        }
    }
}
