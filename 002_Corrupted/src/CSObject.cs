/*
 * Represents an animated object in a cut scene. It loads a back texture and an optional fore
 * texture from the cut scene's content manager and drives both together. Callers play, pause,
 * reset, move, scale or rotate it through the public methods, and the hide, blink and spin flags
 * change how Update and DrawBack treat it. Drawing uses objLoc shifted by the camera rather than
 * the base location, so moving the animation leaves location unchanged.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;

namespace Corrupted
{
    /// <summary>
    /// Cut Scene Object
    /// </summary>
    public class CSObject : DynamicObject
    {
        public bool hide;
        public bool blink;
        public bool spin;
        ColorChanger colorChanger;
        
        /// <summary>
        /// locatin used for animation class
        /// </summary>
        public Vector2 objLoc;
        Color color = Color.White;
        public CSObject(GamePlay gamePlay, DynamicObjectData _objectData) : base(gamePlay, _objectData)
        {
            // Blinking fades between opaque white and fully transparent white, switching every 0.2
            // seconds.
            colorChanger = new ColorChanger(Color.White, new Color(255, 255, 255, 0));
            colorChanger.updateSwitchTime(0.2f);
            
            ContentManager content = gamePlay.eventHandler.cutScene.Content;
            objLoc = objectData.location;
            backAnimation = new AnimatedTexture(Vector2.Zero, objectData.rotation, objectData.scale, GamePlay.LayerDynObjFore);
            // The asset name is the data's file name with ".png" removed, loaded from the
            // levels\CSObjects folder.
            backAnimation.Load(content.Load<Texture2D>(@"levels\CSObjects\" + objectData.texture.Replace(".png", "")), objectData.frames, objectData.FPS);
            backAnimation.isOneCycle = ((CSObjectData)objectData).oneCycle;
            // The origin is set to the center of one frame, so scaling and rotation pivot around
            // the middle of the object.
            backAnimation.Origin = new Vector2(backAnimation.getFrameWidth() / 2, backAnimation.getTexture().Height / 2);
            
            triggerable = objectData.triggered;
            if (objectData.foreTexture != null)
            {
                foreAnimation = new AnimatedTexture(Vector2.Zero, objectData.rotation, objectData.scale, GamePlay.LayerDynObjFore);
                foreAnimation.Load(content.Load<Texture2D>(@"levels\CSObjects\" + objectData.foreTexture.Replace(".png", "")), objectData.frames, objectData.FPS);
                foreAnimation.isOneCycle = ((CSObjectData)objectData).oneCycle;
                foreAnimation.Origin = new Vector2(foreAnimation.getFrameWidth() / 2, foreAnimation.getTexture().Height / 2);
                foreAnimation.isOneCycle = true;
              
            }
            // Each new object lowers the shared layer values slightly, so objects created later
            // get a distinct depth. This object's animations already took the value before the
            // decrement.
            GamePlay.LayerDynObjBack -= 0.00001f;
            GamePlay.LayerDynObjFore -= 0.00001f;
            location = objectData.location;
            
        }
       public void AnimationState(bool play)
       {
           if (play)
           {
               backAnimation.Play();
               if (foreAnimation != null)
               {
                   foreAnimation.Play();
               }
           }
           else
           {
               backAnimation.Pause();
               if (foreAnimation != null)
               {
                   foreAnimation.Pause();
               }
           }

       }
       public void ResetAnimation()
       {
           backAnimation.Reset();
           if (foreAnimation != null)
           {
               foreAnimation.Reset();
           }
       }
       public void UpdateAnimationLocation(Vector2 loc)
       {
           objLoc = loc;
       }
       public void UpdateAnimationScale(float scale)
       {
           backAnimation.Scale = scale;
           if (foreAnimation != null)
           {
               foreAnimation.Scale = scale;
           }
       }
       public void UpdateAnimationRotation(float rotation)
       {
           backAnimation.Rotation = rotation;
           if (foreAnimation != null)
           {
               foreAnimation.Rotation = rotation;
           }
       }

       public override void Update(float elapsed)
       {
           backAnimation.UpdateFrame(elapsed);
           if (foreAnimation != null)
           {
               foreAnimation.UpdateFrame(elapsed);
           }
           if (spin)
           {
               // Spin adds 0.03 radians per Update call regardless of elapsed, so its speed
               // follows the update rate: 60 calls turn the object about 1.8 radians.
               backAnimation.Rotation += 0.03f;
               if (foreAnimation != null)
               {
                   foreAnimation.Rotation += 0.03f;
               }

           }
           if (blink)
           {
               color = colorChanger.Update(elapsed);
           }
           else
           {
               // Resetting to opaque white means turning blink off never leaves the object half
               // faded.
               color = Color.White;
           }
       }
       public override void DrawBack(SpriteBatch spriteBatch)
       {
           // Hiding only skips drawing; Update keeps advancing a hidden object's animation.
           if (!hide)
           {
               backAnimation.DrawFrame(spriteBatch, objLoc - gamePlay.camera.offset, color);
               if (foreAnimation != null)
               {
                   foreAnimation.DrawFrame(spriteBatch, objLoc - gamePlay.camera.offset, color);
               }
           }
       }
    }
}
