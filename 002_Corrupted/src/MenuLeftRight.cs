/*
 * Horizontal menu: each update reads one direction, either from the combined input of all players
 * or from the one player bound to the menu, and moves the selection one step right or left with
 * the move sound before the base update runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Corrupted
{
    class MenuLeftRight : Menu
    {
        /// <summary>
        /// Constructor initializes the menu.
        /// </summary>
        public MenuLeftRight(Game1 g1)
            : base(g1)
        {
            // Built without a player index, the menu takes its direction from every controller at
            // once.
            AcceptAllPlayerInput = true;
        }
        /// <summary>
        /// Constructor initializes the menu.
        /// </summary>
        public MenuLeftRight(Game1 g1, PlayerIndex pIndex)
            : base(g1, pIndex)
        {
        }

        /// <summary>
        /// This allows the user to select another menu item.
        /// </summary>
        public override void update(GameTime gameTime)
        {
            HandleInput.menuSelectDirections menuSelect = HandleInput.menuSelectDirections.none;


            if (AcceptAllPlayerInput)
                menuSelect = game1.inputAll.menuSelections();
            else
                menuSelect = game1.inputOne[(int)playerIndex].menuSelections();

            // The selection stops at either end instead of wrapping; with three items, right at
            // index 2 does nothing.
            if (menuSelect == HandleInput.menuSelectDirections.right && selectedItem < menuItems.Count - 1)
            {
                selectedItem++;
                SFXmove.Play(game1.SFXVolume, 0, 0);
            }
            if (menuSelect == HandleInput.menuSelectDirections.left && selectedItem > 0)
            {
                selectedItem--;
                SFXmove.Play(game1.SFXVolume, 0, 0);
            }

            base.update(gameTime);

        }
    }
}
