/*
 * Base class for the screens Game1 holds: each keeps its Game1, has flags for switching its
 * drawing and updating off, and has empty virtual update and draw for subclasses to override.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using MyDataTypes;

namespace Corrupted
{
    public class GameState
    {
        public bool isGamePlay;
        public bool enableDrawState = true;
        public bool enableUpdateState = true;

        public GameState(Game1 g1) {
            game1 = g1;
        }

        public Game1 game1;

        //Virtual methods that enable us to define the code in our derived classes
        public virtual void update(GameTime gameTime) { }
        public virtual void draw(SpriteBatch spriteBatch) { }
    }
}
