// Stand-in for the Xbox 360 controller: the game reads pads only. A pad that is really connected is read as
// it is. With no pad for Player One, Player One is read from the keyboard: arrows = left stick and D-pad,
// I/J/K/L = right stick, keys A/B/X/Y = buttons A/B/X/Y, Q = LB, E = RB, Z = LT, C = RT, Enter = Start,
// Escape = Back. Vibration goes to real pads only. It stands in the game's namespace, so the game's
// GamePad calls reach it before MonoGame's.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Corrupted
{
    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            GamePadState pad = Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex);
            if (pad.IsConnected || playerIndex != PlayerIndex.One)
                return pad;

            KeyboardState keys = Keyboard.GetState();
            Buttons buttons = 0;
            Keys[] keyFor = { Keys.A, Keys.B, Keys.X, Keys.Y, Keys.Q, Keys.E, Keys.Enter, Keys.Escape };
            Buttons[] buttonFor = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.Start, Buttons.Back };
            for (int i = 0; i < keyFor.Length; i++)
            {
                if (keys.IsKeyDown(keyFor[i]))
                    buttons |= buttonFor[i];
            }
            Vector2 left = Axis(keys, Keys.Left, Keys.Right, Keys.Down, Keys.Up);
            Vector2 right = Axis(keys, Keys.J, Keys.L, Keys.K, Keys.I);
            return new GamePadState(
                new GamePadThumbSticks(left, right),
                new GamePadTriggers(keys.IsKeyDown(Keys.Z) ? 1f : 0f, keys.IsKeyDown(Keys.C) ? 1f : 0f),
                new GamePadButtons(buttons),
                new GamePadDPad(Pressed(keys, Keys.Up), Pressed(keys, Keys.Down), Pressed(keys, Keys.Left), Pressed(keys, Keys.Right)));
        }

        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            return Microsoft.Xna.Framework.Input.GamePad.SetVibration(playerIndex, leftMotor, rightMotor);
        }

        private static Vector2 Axis(KeyboardState keys, Keys left, Keys right, Keys down, Keys up)
        {
            return new Vector2((keys.IsKeyDown(right) ? 1f : 0f) - (keys.IsKeyDown(left) ? 1f : 0f),
                (keys.IsKeyDown(up) ? 1f : 0f) - (keys.IsKeyDown(down) ? 1f : 0f));
        }

        private static ButtonState Pressed(KeyboardState keys, Keys key)
        {
            return keys.IsKeyDown(key) ? ButtonState.Pressed : ButtonState.Released;
        }
    }
}
