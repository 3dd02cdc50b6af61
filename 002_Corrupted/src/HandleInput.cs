/*
 * Turns raw gamepad readings into button edges and menu directions. The abstract base keeps the
 * frame's GameTime and a running timer for menu repeat, while HandleInputAll keeps old and current
 * snapshot arrays for four pads. Each frame update must run first, copying current snapshots into
 * old, and then getCurrentState, which reads fresh ones. Queries made after both compare the two
 * frames. In the other order, old and current hold the same snapshot and no edge is ever seen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Corrupted
{
    public abstract class HandleInput
    {
        public enum menuSelectDirections
        {
            up = 0,
            down = 1,
            left = 2,
            right = 3,
            none = 4
        }
        protected GameTime gameTime;
        protected Buttons lastButtonPressed = Buttons.BigButton;
        protected menuSelectDirections oldMenuInput = menuSelectDirections.none;
        protected menuSelectDirections currentMenuInput= menuSelectDirections.none;
        public bool isConnected;
        protected float buttonHeldTime = 0;
        protected float menuInputTime = 0;

        public abstract bool wasButtonPressed(Buttons button);

        /// <summary>
        /// Only this overload records the connected flag, because HandleInputAll overrides the
        /// single-argument form instead.
        /// </summary>
        public virtual void update(GameTime _gameTime, bool IsConnected)
        {
            gameTime = _gameTime;
            isConnected = IsConnected;
            menuInputTime += (float)_gameTime.ElapsedGameTime.TotalSeconds;
        }

        public virtual void update(GameTime _gameTime)
        {
            gameTime = _gameTime;
            menuInputTime += (float)_gameTime.ElapsedGameTime.TotalSeconds;
        }
    }

    public class HandleInputAll : HandleInput
    {
        public GamePadState[] oldState = new GamePadState[4];
        public GamePadState[] curState = new GamePadState[4];
        public int ActivePlayer;
        public PlayerIndex activePlayerIndex;

        private menuSelectDirections[] oldMenuInputAll = new menuSelectDirections[4];


        public override void update(GameTime GameTime)
        {
            for (int i = 0; i < 4; ++i)
            {
                if (curState[i].IsConnected)
                    oldState[i] = curState[i];
            }
            base.update(GameTime);
        }

        public void getCurrentState()
        {
            for (var i = 0; i < 4; ++i)
            {
                // A pad that drops out keeps its last snapshot here. After the next update copies
                // it into old, both frames match and that pad produces no further button edges.
                if (GamePad.GetState((PlayerIndex)i).IsConnected)
                    curState[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        public override bool wasButtonPressed(Buttons button)
        {
            for (int i = 0; i < 4; ++i)
            {
                // Fires on release: the button must have been down last frame and up now. The
                // first pad in index order that matches wins and becomes ActivePlayer.
                if (curState[i].IsButtonUp(button) &&
                oldState[i].IsButtonDown(button))
                {
                    ActivePlayer = i;
                    return true;
                }
            }
            return false;
        }
        public bool wasButtonPressed(Buttons button, int player)
        {
            // Unlike the overload above, this fires on press: down now and up last frame. player
            // indexes the arrays directly, so it must be 0 to 3.
            if (curState[player].IsButtonDown(button) &&
                oldState[player].IsButtonUp(button))
            {
                ActivePlayer = player;
                return true;
            }

            return false;    
        }

        public menuSelectDirections menuSelections()
        {
            // Stick deflection beyond 0.75 in either direction counts as a push, as does the
            // matching d-pad button.
            float divider = .75f;
            for (int i = 0; i < 4; ++i)
            {
                if (curState[i].IsConnected)
                {
                    if (curState[i].ThumbSticks.Left.Y > divider || curState[i].IsButtonDown(Buttons.DPadUp))
                    {
                        currentMenuInput = menuSelectDirections.up;
                        // Accepted when the direction was not pushed last frame, or when up was
                        // the last direction returned and more than 0.75 s have passed. Holding up
                        // returns up once, then none until the timer passes 0.75 s, then up again.
                        if ((oldState[i].ThumbSticks.Left.Y < divider && oldState[i].IsButtonUp(Buttons.DPadUp)) || (oldMenuInput == menuSelectDirections.up && menuInputTime > .75f))
                        {
                            oldMenuInput = menuSelectDirections.up;
                            menuInputTime -= menuInputTime;
                            return menuSelectDirections.up;
                        }
                    }
                    if (curState[i].ThumbSticks.Left.Y < -divider || curState[i].IsButtonDown(Buttons.DPadDown))
                    {
                        currentMenuInput = menuSelectDirections.down;
                        if ((oldState[i].ThumbSticks.Left.Y > -divider && oldState[i].IsButtonUp(Buttons.DPadDown)) || (oldMenuInput == menuSelectDirections.down && menuInputTime > .75f))
                        {
                            oldMenuInput = menuSelectDirections.down;
                            menuInputTime -= menuInputTime;
                            return menuSelectDirections.down;
                        }
                    }

                    // Directions are tested up, down, right, left, pad 0 first, and the first
                    // accepted one is returned. A diagonal push therefore reports only the earlier
                    // direction when both qualify.
                    if (curState[i].ThumbSticks.Left.X > divider || curState[i].IsButtonDown(Buttons.DPadRight))
                    {
                        currentMenuInput = menuSelectDirections.right;
                        if ((oldState[i].ThumbSticks.Left.X < divider && oldState[i].IsButtonUp(Buttons.DPadRight))|| (oldMenuInput == menuSelectDirections.right && menuInputTime > .75f))
                        {
                            oldMenuInput = menuSelectDirections.right;
                            menuInputTime -= menuInputTime;
                            return menuSelectDirections.right;
                        }
                    }
                    if (curState[i].ThumbSticks.Left.X < -divider || curState[i].IsButtonDown(Buttons.DPadLeft))
                    {
                        currentMenuInput = menuSelectDirections.left;
                        if ((oldState[i].ThumbSticks.Left.X > -divider && oldState[i].IsButtonUp(Buttons.DPadLeft))|| (oldMenuInput == menuSelectDirections.left && menuInputTime > .75f))
                        {
                            oldMenuInput = menuSelectDirections.left;
                            menuInputTime -= menuInputTime;
                            return menuSelectDirections.left;
                        }
                    }
                }
            }
            return menuSelectDirections.none;
        }

        public void Reset()
        {
            for (int i = 0; i < 4; ++i)
            {
                // A default state reads every button as up. On the next frame the release test
                // cannot fire, while the press test treats any button already held as a new press.
                oldState[i] = new GamePadState();
            }
        }
    }
}
