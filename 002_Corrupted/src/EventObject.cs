/*
 * Makes an event object that plays its back and fore animations once when activated and clears
 * enemies whose collision rectangles overlap locationRect. With Kill, those enemies are taken out
 * of gamePlay.Enemies; with Vanish, their HP is set to 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;

namespace Corrupted
{
    public class EventObject:DynamicObject
    {
        public EventObject(GamePlay gamePlay, DynamicObjectData _objectData)
            : base(gamePlay, _objectData)
        { }


        public void activate()
        {
            backAnimation.Play();
            foreAnimation.Play();

            if (((EventObjectData)objectData).removeEnemies == EventObjectData.RemoveEnemies.Kill)
            {
                // The loop runs from the end so that RemoveAt does not shift entries still to be
                // checked. With enemies A, B, C, removing C leaves A and B at indexes 0 and 1.
                for (int i = gamePlay.Enemies.Count - 1; i >= 0; i--)
                {
                       
                    if (gamePlay.Enemies[i].collisionRectangle.Intersects(locationRect))
                    {
                        gamePlay.Enemies.RemoveAt(i);
                    }  
                }
                return;
            }
            if (((EventObjectData)objectData).removeEnemies == EventObjectData.RemoveEnemies.Vanish)
            {
                for (int i = gamePlay.Enemies.Count - 1; i >= 0; i--)
                {
                    
                    if (gamePlay.Enemies[i].collisionRectangle.Intersects(locationRect))
                    {
                        gamePlay.Enemies[i].HP = 0;
                    }
                }
            }
        }

        public override void Update(float elapsed)
        {
            // Collision data is refreshed only when the back animation's UpdateFrame returns true,
            // so it follows that animation and not the fore one.
            if (backAnimation.UpdateFrame(elapsed))
            {
                updateColData();
            }
            foreAnimation.UpdateFrame(elapsed);
            // Pausing at the last frame holds each animation there, so it plays through once after
            // activate.
            if (backAnimation.IsMaxFrame())
            {
                backAnimation.Pause();
            }
            if (foreAnimation.IsMaxFrame())
            {
                foreAnimation.Pause();
            }
        }
        
    }
}
