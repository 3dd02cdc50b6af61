using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

// Standard namespace
namespace Corrupted
{
    /// <summary>
    ///  Animates a texture (color only) by cycling through the frames of it.
    /// </summary>
    public class AnimateTile
    {
        /// <summary>
        /// Must be positive. Both the frame width division and the modulo in UpdateFrame divide by
        /// it.
        /// </summary>
        private int framecount;                                 // number of frames
        private Texture2D myTexture;                        // the single row texture
        private float TimePerFrame, TotalElapsed;   // in seconds
        private int Frame;                                          // which frame to draw
        private bool Paused;
        public float Rotation, Scale, Depth;
        public Vector2 Origin;

        /// <summary>
        /// framesPerSec must be non-zero. For example, 10 gives TimePerFrame = 0.1 seconds.
        /// </summary>
        public AnimateTile(Vector2 origin, float rotation, float scale, float depth, Texture2D tex, int frameCount, int framesPerSec)
        {
            Origin = origin;
            Rotation = rotation;
            Scale = scale;
            Depth = depth;
            framecount = frameCount;
            myTexture = tex;
            TimePerFrame = 1.0f / framesPerSec;
            Frame = 0;
            TotalElapsed = 0;
            Paused = false;
        }

        public void UpdateFrame(float elapsed)
        {
            if (Paused)
            {
                return;
            }
            TotalElapsed += elapsed;
            // Advances at most one frame per call. Any extra time carries over in TotalElapsed, so
            // a long stall catches up one frame per update.
            if (TotalElapsed > TimePerFrame)
            {
                Frame++;
                // Keep the Frame between 0 and the total frames, minus one.
                Frame %= framecount;
                // Subtracting keeps the leftover time instead of dropping it. For example, 0.13
                // elapsed at 0.1 per frame leaves 0.03.
                TotalElapsed -= TimePerFrame;
            }
        }

        /// <summary>
        /// Call UpdateFrame() before this function.
        /// </summary>
        /// <param name="batch">Use the batch of the main program.</param>
        /// <param name="screenPos">Where to draw the texture.</param>
        public void DrawFrame(SpriteBatch batch, Vector2 screenPos, SpriteEffects effect)
        {
            DrawFrame(batch, Frame, screenPos, effect);
        }

        /// <summary>
        /// Lets the caller decide which frame to draw. (Does not use UpdateFrame()!)
        /// </summary>
        /// <param name="batch">Use the batch of the main program.</param>
        /// <param name="frame">The desired frame to display.</param>
        /// <param name="screenPos">Where to draw the texture.</param>

        public void DrawFrame(SpriteBatch batch, int frame, Vector2 screenPos, SpriteEffects effect)
        {
            // Frames sit side by side in a single row. For example, a 200px texture with 5 frames
            // gives 40px frames, and frame 2 starts at x = 80.
            int FrameWidth = myTexture.Width / framecount;
            Rectangle sourcerect = new Rectangle(FrameWidth * frame, 0, FrameWidth, myTexture.Height);
            batch.Draw(myTexture, screenPos, sourcerect, Color.White, Rotation, Origin, Scale, effect, Depth);
        }

        /// <summary>
        /// Call UpdateFrame() before this function.
        /// </summary>
        /// <param name="batch">Use the batch of the main program.</param>
        /// <param name="screenPos">Where to draw the texture.</param>
        public void DrawFrame(SpriteBatch batch, Rectangle screenPos, Rectangle sourcerect, SpriteEffects effect)
        {
            // Texture width divided by number of FRAMES = frame width
            int FrameWidth = myTexture.Width / framecount;
            // The sourcerect argument is replaced here, and this overload applies no Scale. Size
            // comes from the screenPos rectangle.
            sourcerect = new Rectangle(FrameWidth * Frame, 0, FrameWidth, myTexture.Height);
            batch.Draw(myTexture, screenPos, sourcerect, Color.White, Rotation, Origin, effect, Depth);

        }

        public bool IsPaused
        {
            get { return Paused; }
        }

        public void Reset()
        {
            Frame = 0;
            TotalElapsed = 0;
        }

        /// <summary>
        /// Leaves the animation paused on frame 0. Play resumes it from there.
        /// </summary>
        public void Stop()
        {
            Pause();
            Reset();
        }

        public void Play()
        {
            Paused = false;
        }

        public void Pause()
        {
            Paused = true;
        }

        public void setTexutre(Texture2D newTexture)
        {
            myTexture = newTexture;
        }

        public Texture2D getTexutre()
        {
            return myTexture;
        }
    }
}
