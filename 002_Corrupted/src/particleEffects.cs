using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Corrupted
{
    /// <summary>
    /// Free particles (trails, hits, chips, HUD sparkles) that age, drift and fade, and flying
    /// items (souls, gold) that home on MoveFinish and raise onArrive with this effect as sender.
    /// All of them share one texture strip, animated by animatedTex.
    /// </summary>
    public class particleEffects
    {
        private class Particle
        {
            public Vector2 position;
            public Vector2? direction;
            public float speed;
            public float life;
            public float lifeMax;
            public float scale;
            public float depth;
            public int alpha;
            public int player;
        }

        #region Fields
        public AnimatedTexture animatedTex;
        public bool MoveParticle;
        public Vector2 MoveDirection;
        public Vector2 MoveFinish;
        public bool AlphaReduction;
        public bool overRideCameraCheck;
        // The player of the last item to arrive, read by the onArrive handler through sender.
        public int player;

        GamePlay gamePlay;
        List<Particle> particles = new List<Particle>();
        List<Particle> items = new List<Particle>();
        float homingSpeed = 12.5f;
        EventHandler<EventArgs> onArrive;
        #endregion

        #region Constructors
        public particleEffects(GamePlay _gamePlay, AnimatedTexture _animatedTex, Texture2D texture, int frameCount, float framesPerSec)
        {
            gamePlay = _gamePlay;
            animatedTex = _animatedTex;
            animatedTex.Load(texture, frameCount, framesPerSec);
        }

        public particleEffects(GamePlay _gamePlay, AnimatedTexture _animatedTex, string asset, int frameCount, float framesPerSec)
        {
            gamePlay = _gamePlay;
            animatedTex = _animatedTex;
            animatedTex.Load(gamePlay.game1.Content, asset, frameCount, framesPerSec);
        }

        public particleEffects(GamePlay _gamePlay, AnimatedTexture _animatedTex, Texture2D texture, int frameCount, float framesPerSec, float _homingSpeed, EventHandler<EventArgs> _onArrive)
            : this(_gamePlay, _animatedTex, texture, frameCount, framesPerSec)
        {
            homingSpeed = _homingSpeed;
            onArrive = _onArrive;
        }

        public particleEffects(GamePlay _gamePlay, AnimatedTexture _animatedTex, Texture2D texture, int frameCount, float framesPerSec, Vector2 target, EventHandler<EventArgs> _onArrive)
            : this(_gamePlay, _animatedTex, texture, frameCount, framesPerSec)
        {
            MoveFinish = target;
            onArrive = _onArrive;
        }

        /// <summary>
        /// Screen-only effects outside a level; free particles need overRideCameraCheck, as there is no camera.
        /// </summary>
        public particleEffects(ContentManager content, Random random, AnimatedTexture _animatedTex, string asset, int frameCount, float framesPerSec)
        {
            animatedTex = _animatedTex;
            animatedTex.Load(content, asset, frameCount, framesPerSec);
        }

        public particleEffects(ContentManager content, Random random, AnimatedTexture _animatedTex, string asset, int frameCount, float framesPerSec, Vector2 target, EventHandler<EventArgs> _onArrive)
            : this(content, random, _animatedTex, asset, frameCount, framesPerSec)
        {
            MoveFinish = target;
            onArrive = _onArrive;
        }
        #endregion

        #region Add
        public void addParticle(Vector2 pos, float speed, float life, float scale, float depth, int alpha)
        {
            add(pos, speed, life, scale, depth, alpha);
        }

        /// <summary>
        /// A chip thrown along direction (the hit direction) instead of MoveDirection.
        /// </summary>
        public void addParticle(Vector2 pos, Vector2 direction)
        {
            Particle p = add(pos, 3f, .5f, animatedTex.Scale, animatedTex.Depth, 255);
            if (p != null)
                p.direction = direction;
        }

        private Particle add(Vector2 pos, float speed, float life, float scale, float depth, int alpha)
        {
            if (!overRideCameraCheck && !gamePlay.camera.view.Contains((int)pos.X, (int)pos.Y))
                return null;
            Particle p = new Particle();
            p.position = pos;
            p.speed = speed;
            p.life = life;
            p.lifeMax = life;
            p.scale = scale;
            p.depth = depth;
            p.alpha = alpha;
            particles.Add(p);
            return p;
        }

        /// <summary>
        /// A coin picked up at a world position; it flies in screen space to MoveFinish (the HUD).
        /// </summary>
        public void addParticle(Vector2 pos)
        {
            addItem((pos - gamePlay.camera.offset) * gamePlay.camera.zoom, 0);
        }

        /// <summary>
        /// A soul leaving a dead enemy (world position); MoveFinish follows its player.
        /// </summary>
        public void addSoul(Vector2 pos)
        {
            addItem(pos, 0);
        }

        public void addParticleUpgradeScreen(Vector2 pos, int _player)
        {
            addItem(pos, _player);
        }

        private void addItem(Vector2 pos, int _player)
        {
            Particle p = new Particle();
            p.position = pos;
            p.scale = animatedTex.Scale;
            p.depth = animatedTex.Depth;
            p.alpha = 255;
            p.player = _player;
            items.Add(p);
        }
        #endregion

        #region Update
        public void update(float elapsed)
        {
            animatedTex.UpdateFrame(elapsed);
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle p = particles[i];
                p.life -= elapsed;
                if (p.life <= 0)
                {
                    particles.RemoveAt(i);
                    continue;
                }
                if (p.direction.HasValue)
                    p.position += p.direction.Value * p.speed;
                else if (MoveParticle)
                    p.position += MoveDirection * p.speed;
            }
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Particle p = items[i];
                if (Vector2.Distance(p.position, MoveFinish) <= homingSpeed)
                {
                    items.RemoveAt(i);
                    player = p.player;
                    onArrive(this, EventArgs.Empty);
                    continue;
                }
                p.position += Vector2.Normalize(MoveFinish - p.position) * homingSpeed;
            }
        }

        public void ClearParticles()
        {
            particles.Clear();
        }

        /// <summary>
        /// Takes the flying items off the screen (a cutscene starts); each still arrives, so the gold
        /// and souls in flight are not lost and a level's success does not wait for them forever.
        /// </summary>
        public void ClearItems()
        {
            List<Particle> cleared = new List<Particle>(items);
            items.Clear();
            foreach (Particle p in cleared)
            {
                player = p.player;
                onArrive(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Draw
        public void draw(SpriteBatch spriteBatch, Vector2 offset, Color color)
        {
            Rectangle source = new Rectangle(animatedTex.FrameWidth * animatedTex.Frame, 0, animatedTex.FrameWidth, animatedTex.myTexture.Height);
            for (int i = 0; i < particles.Count; i++)
            {
                Particle p = particles[i];
                int alpha = p.alpha;
                if (AlphaReduction)
                    alpha = (int)(p.alpha * p.life / p.lifeMax);
                // Textures and BlendState.AlphaBlend are premultiplied, so the tint is scaled as a whole.
                spriteBatch.Draw(animatedTex.myTexture, p.position - offset, source, color * (alpha / 255f),
                    animatedTex.Rotation, animatedTex.Origin, p.scale, SpriteEffects.None, p.depth);
            }
            for (int i = 0; i < items.Count; i++)
            {
                spriteBatch.Draw(animatedTex.myTexture, items[i].position - offset, source, color,
                    animatedTex.Rotation, animatedTex.Origin, items[i].scale, SpriteEffects.None, items[i].depth);
            }
        }
        #endregion
    }
}
