/*
 * A vertical menu that reads an up or down selection from all players or from one player index,
 * then moves selectedItem within the list bounds. It plays the move sound only when the selection
 * actually changes, and then runs the base Menu update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Corrupted
{
    class MenuUpDown : Menu
    {
        /// <summary>
        /// This constructor accepts input from every controller. The PlayerIndex overload reads
        /// only that player's input through inputOne.
        /// </summary>
        public MenuUpDown(Game1 g1)
            : base(g1)
        {
            AcceptAllPlayerInput = true;
        }

        public MenuUpDown(Game1 g1, PlayerIndex pIndex)
            : base(g1, pIndex)
        {
        }

        public override void update(GameTime gameTime)
        {
            HandleInput.menuSelectDirections directions = HandleInput.menuSelectDirections.none;

            if (AcceptAllPlayerInput) directions = game1.inputAll.menuSelections();
            else directions = game1.inputOne[(int)playerIndex].menuSelections();

            // Movement stops at the ends and does not wrap. For example, with 4 items, down at
            // index 3 is ignored and no sound plays.
            if (directions == HandleInput.menuSelectDirections.down && selectedItem < menuItems.Count - 1)
            {
                selectedItem++;
                SFXmove.Play(game1.SFXVolume, 0f, 0f);

            }
            else if (directions == HandleInput.menuSelectDirections.up && selectedItem > 0)
            {
                selectedItem--;
                SFXmove.Play(game1.SFXVolume, 0f, 0f);
            }

            base.update(gameTime);
        }

    }
}
