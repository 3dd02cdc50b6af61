/*
 * Plays sprite-sheet animations in which equal-width frames sit side by side across one texture.
 * Load sets the texture, frame count, FrameWidth and seconds per frame. Each tick, UpdateFrame
 * adds the elapsed time and advances Frame once enough has built up, wrapping to frame 0 or
 * holding on the last frame. The DrawFrame overloads cut the current frame's column out of the
 * texture and pass it to SpriteBatch. DrawUnit instead picks a per-frame rectangle and origin from
 * FrameArea and FrameOrigin. Play, Pause, Stop and Reset change the shared Frame, TotalElapsed,
 * Paused and max-frame state between updates.
 */
namespace Corrupted {
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    public class AnimatedTexture {
        public float[] depthDelta;
        /// <summary>
        /// Source rectangles for DrawUnit, indexed by Frame; since Frame runs from 0 to framecount
        /// - 1, this array needs at least framecount entries.
        /// </summary>
        public Rectangle[] FrameArea;
        
        public Vector2[] FrameOrigin;
        
        public bool overRideDepthCalc;
        /// <summary>
        /// Holds the last rectangle built by the Vector2-position DrawFrame overloads; the
        /// Rectangle overloads and the inset overload use a local of the same name and leave this
        /// field unchanged.
        /// </summary>
        public Rectangle sourcerect;
        public bool lockFrameRate;

        public UnitAnimation unitAnimation;
        public int framecount;
        public Texture2D myTexture;
        public float TimePerFrame;
        public int Frame;
        private float TotalElapsed;
        private bool Paused;
        /// <summary>
        /// Set when a one-cycle animation reaches its last frame, or when the rate-based update
        /// wraps to frame 0; only Reset and resetAnimation clear it.
        /// </summary>
        private bool maxFrameReached;
        public bool isOneCycle; 

        public float Rotation;
        public float Scale;
        public float Depth;
        public Vector2 Origin;
        public int FrameWidth;

        public AnimatedTexture(Vector2 origin, float rotation, float scale, float depth) {
            Origin = origin;
            Rotation = rotation;
            Scale = scale;
            Depth = depth;
        }

        public AnimatedTexture(Vector2 origin, float rotation, ref float scale, ref float depth) {
            Origin = origin;
            Rotation = rotation;
            Scale = scale;
            Depth = depth;
        }

        /// <summary>
        /// Rotation keeps its default of 0 here, and Scale is fixed at 1.
        /// </summary>
        public AnimatedTexture(Vector2 origin, float depth, ref float[] delta) {
            Origin = origin;
            Scale = 1.0f;
            Depth = depth;
            depthDelta = delta;
        }

        /// <summary>
        /// Constructors taking frame arrays are for DrawUnit; Origin stays at its zero default, so
        /// column-based draws would pivot on the frame's top-left.
        /// </summary>
        public AnimatedTexture(ref Vector2[] origin, ref Rectangle[] frameAreas, ref float depth) {
            FrameOrigin = origin;
            FrameArea = frameAreas;
            Scale = 1.0f;
            Depth = depth;
        }

        public AnimatedTexture(ref Vector2[] origin, ref Rectangle[] frameAreas, float depth) {
            FrameOrigin = origin;
            FrameArea = frameAreas;
            Scale = 1.0f;
            Depth = depth;
        }

        public AnimatedTexture(ref Vector2[] origin, ref Rectangle[] frameAreas, float depth, ref float[] delta) {
            FrameOrigin = origin;
            FrameArea = frameAreas;
            Scale = 1.0f;
            Depth = depth;
            depthDelta = delta;
        }

        public void Load(ContentManager content, String asset, int frameCount, float framesPerSec) {
            framecount = frameCount;
            myTexture = content.Load<Texture2D>(asset);
            // For example, 10 frames per second gives 0.1 seconds per frame. A rate of 0 gives
            // infinity, so the comparison in UpdateFrame never passes and Frame stays put.
            TimePerFrame = (float)1/framesPerSec;
            Frame = 0;
            TotalElapsed = 0;
            Paused = false;
            // Integer division: a 650-pixel texture with 8 frames gives 81, and the 2 leftover
            // pixels on the right are never sampled. A frameCount of 0 throws
            // DivideByZeroException.
            FrameWidth = myTexture.Width / framecount;
        }
        public void Load(Texture2D texture, int frameCount, float framesPerSec) {
            myTexture = texture;
            framecount = frameCount;
            TimePerFrame = (float)1 / framesPerSec;
            Frame = 0;
            TotalElapsed = 0;
            Paused = false;
            FrameWidth = myTexture.Width / framecount;
        }

        /// <summary>
        /// Updates the frame cycle 
        /// </summary>
        public bool UpdateFrame(float elapsed) {
            if (Paused)
                return false;
            // Subtracting TimePerFrame instead of zeroing keeps the leftover time, so the timing
            // does not drift. Only one frame advances per call. With TimePerFrame 0.1 and elapsed
            // 0.25, Frame moves once and 0.15 remains, so the next call advances again even if its
            // elapsed is 0.
            TotalElapsed += elapsed;
            if (TotalElapsed > TimePerFrame) {
                if (Frame == framecount-1) {
                    // In one-cycle mode, the method returns before subtracting time, so Frame
                    // stays on the last frame and TotalElapsed keeps growing. The return value is
                    // true only when Frame actually changed.
                    if (isOneCycle) {
                        maxFrameReached = true;
                        return false;
                    }
                }
                Frame++;
                // Keep the Frame between 0 and the total frames, minus one.
                Frame %= framecount;
                TotalElapsed -= TimePerFrame;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates the animations frame cycle 
        /// </summary>
        /// <param name="animationRate">1x regular 2x half the time</param>
        public void UpdateFrame(float elapsed, float animationRate) {
            if (Paused)
                return;
            TotalElapsed += elapsed;
            // The rate divides the frame time. At rate 2 with TimePerFrame 0.1, a frame advances
            // every 0.05 seconds.
            if (TotalElapsed > TimePerFrame/animationRate) {
                // Unlike the one-argument overload, this one ignores isOneCycle and always loops.
                // Wrapping to 0 sets maxFrameReached, and the flag stays set on later loops.
                Frame++;
                // Keep the Frame between 0 and the total frames, minus one.
                Frame %= framecount;
                TotalElapsed -= TimePerFrame/animationRate;
                if (Frame == 0) {
                    maxFrameReached = true;
                }
            }
        }

        public void DrawFrame(SpriteBatch batch, Vector2 screenPos, SpriteEffects effect) {
            DrawFrame(batch, Frame, screenPos, effect);
        }

        public void DrawFrame(SpriteBatch batch, Vector2 screenPos, SpriteEffects effect, Color color) {
            DrawFrame(batch, Frame, screenPos, effect, color);
        }

        public void DrawFrame(SpriteBatch batch, Vector2 screenPos, Color color) {
            DrawFrame(batch, Frame, screenPos, color);
        }

        public void DrawFrame(SpriteBatch batch, Vector2 screenPos, int bottom, Color color) {
            DrawFrame(batch, Frame, screenPos, color);
        }

        public void DrawFrame(SpriteBatch batch, Rectangle screenPosRect, SpriteEffects effect) {
            DrawFrame(batch, Frame, screenPosRect, effect);
        }

        public void DrawFrame(SpriteBatch batch, Rectangle screenPosRect, SpriteEffects effect, Color color) {
            DrawFrame(batch, Frame, screenPosRect, effect, color);
        }

        public void DrawFrame(SpriteBatch batch, Rectangle screenPosRect, Color color) {
            DrawFrame(batch, Frame, screenPosRect, color);
        }

        public void DrawFrame(SpriteBatch batch, int frame, Vector2 screenPos, SpriteEffects effect) {
            // The frame's column starts at FrameWidth * frame; with FrameWidth 80 and frame 3 it
            // starts at x 240 and spans the full texture height.
            sourcerect = new Rectangle(FrameWidth * frame, 0, FrameWidth, myTexture.Height);
            batch.Draw(myTexture, screenPos, sourcerect, Color.White, Rotation, Origin, Scale, effect, Depth);
        }
        public void DrawFrame(SpriteBatch batch, int frame, Vector2 screenPos, SpriteEffects effect, Color color) {
            sourcerect = new Rectangle(FrameWidth * frame, 0, FrameWidth, myTexture.Height);
            batch.Draw(myTexture, screenPos, sourcerect, color, Rotation, Origin, Scale, effect, Depth);
        }
        public void DrawFrame(SpriteBatch batch, int frame, Vector2 screenPos, Color color) {
            sourcerect = new Rectangle(FrameWidth * frame, 0, FrameWidth, myTexture.Height);
            // new SpriteEffects() is the zero value, SpriteEffects.None.
            batch.Draw(myTexture, screenPos, sourcerect, color, Rotation, Origin, Scale, new SpriteEffects(), Depth);
        }

        public void DrawFrame(SpriteBatch batch, int frame, Rectangle screenPosRect, SpriteEffects effect) {
            Rectangle sourcerect = new Rectangle(FrameWidth * frame, 0, FrameWidth, myTexture.Height);
            // The destination rectangle sets the drawn size, so Scale does not apply in these
            // Rectangle overloads.
            batch.Draw(myTexture, screenPosRect, sourcerect, Color.White, Rotation, Origin, effect, Depth);
        }
        public void DrawFrame(SpriteBatch batch, int frame, Rectangle screenPosRect, SpriteEffects effect, Color color) {
            Rectangle sourcerect = new Rectangle(FrameWidth * frame, 0, FrameWidth, myTexture.Height);
            batch.Draw(myTexture, screenPosRect, sourcerect, color, Rotation, Origin, effect, Depth);
        }
        public void DrawFrame(SpriteBatch batch, int frame, Rectangle screenPosRect, Color color) {
            Rectangle sourcerect = new Rectangle(FrameWidth * frame, 0, FrameWidth, myTexture.Height);
            // Only the rectangle's top-left corner is used; the size comes from the frame and
            // Scale, as in the Vector2 overloads.
            Vector2 position = new Vector2(screenPosRect.X, screenPosRect.Y);
            batch.Draw(myTexture, position, sourcerect, color, Rotation, Origin, Scale, new SpriteEffects(), Depth);
        }

       
        public void DrawUnit(SpriteBatch batch, Vector2 Postion, Color color) {
            // Unlike DrawFrame, frames here may differ in size and anchor, because each one has
            // its own FrameArea rectangle and FrameOrigin point.
            batch.Draw(myTexture, Postion, FrameArea[Frame], color, Rotation, FrameOrigin[Frame], Scale, new SpriteEffects(), Depth);
        }
        public bool IsPaused
        {
            get { return Paused; }
        }


        /// <summary>
        /// Leaves Paused as it is, so a running animation restarts from frame 0 on the next update.
        /// </summary>
        public void Reset() {
            Frame = 0;
            TotalElapsed = 0;
            maxFrameReached = false;
        }

        /// <summary>
        /// Pausing first makes UpdateFrame return without change until Play is called, so the
        /// animation stays on frame 0.
        /// </summary>
        public void Stop() {
            this.Pause();
            Reset();
        }

        public void Play() {
            Paused = false;
        }


        public void Pause() {
            Paused = true;
        }

        public Boolean isPaused() {
            return Paused;
        }

        public Texture2D getTexture() {
            return myTexture;
        }

        public void setTexture(Texture2D texture) {
            myTexture = texture;
        }

        public Boolean IsMaxFrame() {
            return maxFrameReached;
        }

        /// <summary>
        /// This jumps to the last frame without setting maxFrameReached. In one-cycle mode, the
        /// next update that passes TimePerFrame sets the flag.
        /// </summary>
        public void setMaxFrame() {
            Frame = framecount - 1;
        }

        public void resetAnimation() {
            Frame = 0;
            TotalElapsed = 0;
            maxFrameReached = false;
        }
        /// <summary>
        /// This is recomputed from the current texture, so after setTexture it can differ from
        /// FrameWidth, which only Load sets.
        /// </summary>
        public int getFrameWidth() {
            return myTexture.Width / framecount;
        }

        internal void DrawFrame(SpriteBatch batch, Vector2 screenPosRect) {
            try {
                // Using this requires a bitmap to have a 1 Pixel border
                Rectangle sourcerect = new Rectangle(FrameWidth * Frame + 1, 1, FrameWidth - 2, myTexture.Height - 2);
                batch.Draw(myTexture, screenPosRect, sourcerect, Color.White, Rotation, Origin, Scale, new SpriteEffects(), Depth);
            } catch (System.Exception ) {

            }
        }

        /// <summary>
        /// Animation states; the unitAnimation field holds one, but nothing in this class reads it
        /// to choose frames.
        /// </summary>
        public enum UnitAnimation {
            Idle,
            Attack1,
            Attack2,
            Attack3,
            Attack4,
            Attack5,
            Blocking,
            Bow,
            Getup,
            KnockedDown,
            TakeDamage,
            Moving
        }
    }
}
