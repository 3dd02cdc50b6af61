/*
 * A base class that keeps the GamePlay it belongs to for subclasses and offers an empty DrawBack
 * hook they can override to draw behind everything else.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Corrupted
{
    public class GameObject
    {                                          
        // Reference
        protected GamePlay gamePlay;
      
        // Constructor
        public GameObject(GamePlay _gamePlay)
        {
            gamePlay = _gamePlay;
        }

        // Draw Behind everything on the screen
        public virtual void DrawBack(SpriteBatch spritebatch) { }
    }
}
