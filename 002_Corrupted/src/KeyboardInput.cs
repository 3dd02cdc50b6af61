/*
 * Detects key presses from two keyboard snapshots. keyPressed is true only when a key is down in
 * the current snapshot and up in the previous one. Callers refresh the current state and roll it
 * into the old state once per frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Corrupted
{
    public class KeyboardInput
    {
        public KeyboardInput(){
            // Both snapshots start the same, so no key reads as pressed on the first check.
            updateKeyState();
            updateOldKeyState();
        }

        private KeyboardState keyState;
        private KeyboardState oldKeyState;

        public void updateKeyState() {
            keyState = Keyboard.GetState();
        }

        public void updateOldKeyState(){
            oldKeyState = keyState;
        }

        public bool keyPressed(Keys key) {
            return keyState.IsKeyDown(key) && oldKeyState.IsKeyUp(key);
        }
    }
}
