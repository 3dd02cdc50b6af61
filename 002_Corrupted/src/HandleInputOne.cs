/*
 * Tracks one gamepad for one player index. getCurrentState reads the pad, the query methods
 * compare that reading with the previous frame's, and update then copies the current state into
 * oldState. The queries must therefore run between getCurrentState and update, or every comparison
 * sees two identical states. Held inputs repeat once the base class timers pass 0.75 seconds, and
 * each repeat zeroes its timer. getGamerInfo and CompareGamerInfo link the pad to the profile
 * signed in on it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Corrupted
{
    public class HandleInputOne : HandleInput
    {
        public GamePadState oldState;
        public GamePadState curState;
        PlayerIndex playerIndex;
        public bool disconnected = false;
        public SignedInGamer gamer;

        public bool gamerUpdated;
        public HandleInputOne(PlayerIndex _playerIndex)
        {
            playerIndex = _playerIndex;
            getGamerInfo();
            
        }
        /// <summary>
        /// Leaves playerIndex at its default, PlayerIndex.One, and skips the profile lookup.
        /// </summary>
        public HandleInputOne()
        {
        }
        /// <summary>
        /// Walks the signed-in profiles. For the profile on this pad, it stores that profile and
        /// sets gamerUpdated only when none was stored or the gamertag differs, and it stops at a
        /// matching gamertag. gamerUpdated is only ever set here, never cleared. With nobody signed
        /// in, gamer becomes null.
        /// </summary>
        public void getGamerInfo()
        {
            if (Gamer.SignedInGamers.Count > 0)
            {
                foreach (SignedInGamer controlGamer in Gamer.SignedInGamers)
                {
                    if (controlGamer.PlayerIndex == playerIndex) 
                    {
                        if (gamer == null)
                        {
                            gamer = controlGamer;
                            gamerUpdated = true;
                            break;
                        }
                        else
                        {
                            if (controlGamer.Gamertag != gamer.Gamertag)
                            {
                                gamer = controlGamer;
                                gamerUpdated = true;
                                break;
                            }
                            else if (controlGamer.Gamertag == gamer.Gamertag)
                            {
                                break;
                            }
                        }
                    }
                    // Another pad's profile clears gamer only when this pad has none.
                    else if (Gamer.SignedInGamers[playerIndex] == null)
                    {
                        gamer = null;
                    }
                }


            }
            else
            {
                gamer = null;
            }
        }
        /// <summary>
        /// Compares references against the profile now on this pad; any exception from the lookup
        /// counts as a mismatch.
        /// </summary>
        public bool CompareGamerInfo()
        {
            try
            {
                if (gamer == Gamer.SignedInGamers[playerIndex])
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Fires when a button is released (down last frame, up now), not when it goes down, or
        /// while it stays down once buttonHeldTime exceeds 0.75 seconds. Either way the timer drops
        /// to zero, so a held button repeats roughly every 0.75 seconds.
        /// </summary>
        public override bool wasButtonPressed(Buttons button)
        {
            if ((curState.IsButtonUp(button) && oldState.IsButtonDown(button)) ||
                        (curState.IsButtonDown(button) && buttonHeldTime > 0.75f))
            {
                lastButtonPressed = button;
                buttonHeldTime -= buttonHeldTime;
                return true;
            }
            else
            {
                return false;
            }
        }
        
        public HandleInput.menuSelectDirections menuSelections()
        {
            // A stick deflection beyond 0.75, or the matching D-pad button, counts as a direction.
            const float threshHold = 0.75f;

            // Directions are checked in the order up, down, right, left, and the first one that
            // fires is returned. currentMenuInput is still set when a held direction is not yet
            // due to repeat, and the later checks then run.
            if (curState.ThumbSticks.Left.Y > threshHold || curState.IsButtonDown(Buttons.DPadUp))
            {
                currentMenuInput = HandleInput.menuSelectDirections.up;
                // Fires on a fresh push, when last frame had neither stick nor D-pad in this
                // direction. It also fires as a repeat when this was the last direction fired and
                // menuInputTime is over 0.75.
                if ((!(oldState.ThumbSticks.Left.Y > threshHold) && oldState.IsButtonUp(Buttons.DPadUp)) || 
                    (oldMenuInput == HandleInput.menuSelectDirections.up && menuInputTime > 0.75f))
                {
                    oldMenuInput = HandleInput.menuSelectDirections.up;
                    menuInputTime -= menuInputTime;
                    return HandleInput.menuSelectDirections.up;
                }
            }
            if (curState.ThumbSticks.Left.Y < -threshHold || curState.IsButtonDown(Buttons.DPadDown))
            {
                currentMenuInput = HandleInput.menuSelectDirections.down;
                if ((!(oldState.ThumbSticks.Left.Y < -threshHold) && oldState.IsButtonUp(Buttons.DPadDown)) || 
                    (oldMenuInput == HandleInput.menuSelectDirections.down && menuInputTime > 0.75f))
                {
                    oldMenuInput = HandleInput.menuSelectDirections.down;
                    menuInputTime -= menuInputTime;
                    return HandleInput.menuSelectDirections.down;
                }
            }
            if (curState.ThumbSticks.Left.X > threshHold || curState.IsButtonDown(Buttons.DPadRight))
            {
                currentMenuInput = HandleInput.menuSelectDirections.right;
                if ((!(oldState.ThumbSticks.Left.X > threshHold) && oldState.IsButtonUp(Buttons.DPadRight)) || 
                    (oldMenuInput == HandleInput.menuSelectDirections.right && menuInputTime > 0.75f))
                {
                    oldMenuInput = HandleInput.menuSelectDirections.right;
                    menuInputTime -= menuInputTime;
                    return HandleInput.menuSelectDirections.right;
                }
            }
            if (curState.ThumbSticks.Left.X < -threshHold || curState.IsButtonDown(Buttons.DPadLeft))
            {
                currentMenuInput = HandleInput.menuSelectDirections.left;
                if ((!(oldState.ThumbSticks.Left.X < -threshHold) && oldState.IsButtonUp(Buttons.DPadLeft)) || 
                    (oldMenuInput == HandleInput.menuSelectDirections.left && menuInputTime > 0.75f))
                {
                    oldMenuInput = HandleInput.menuSelectDirections.left;
                    menuInputTime -= menuInputTime;
                    return HandleInput.menuSelectDirections.left;
                }
            }
            return HandleInput.menuSelectDirections.none;
        }
        /// <summary>
        /// gets current values for gamepad
        /// </summary>
        public void getCurrentState()
        {
            curState = GamePad.GetState(playerIndex);
        }

        public override void update(GameTime _gameTime)
        {
            // The base update gets the connection flag first. Copying curState to oldState
            // afterwards makes this frame the baseline for the next comparison.
            base.update(_gameTime, isConnected);
            oldState = curState;
        }
        public void Reset()
        {
            // Clears the baseline to an empty state. On the first check after a reset, a release
            // goes unseen because no button shows as down, while a held direction counts as a
            // fresh push.
            oldState = new GamePadState();
        }
    }
    
}
