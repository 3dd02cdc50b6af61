/*
 * Level objects are drawn from animated back and optional front textures, and non-decorative ones
 * are entered into the level's collision grid cells that their collision pixels reach.
 * DynamicObject's constructor loads paused animations, sizes its rectangles from the texture, then
 * calls updateColData, which checks each covered grid cell against the per-pixel collision data
 * through areaColDetctor. DestructObj adds hit points: takeDamage plays feedback, starts
 * animations and lowers HP, and Update advances the animations and, once they end, takes the
 * object out of gamePlay.DestructObjs and the grid. Hit sounds are loaded into shared GamePlay
 * fields the first time any object needs them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using MyDataTypes;

namespace Corrupted
{
    /// <summary>
    /// Base for level objects built from DynamicObjectData; Update here does nothing and subclasses
    /// override it.
    /// </summary>
    public class DynamicObject : GameObject
    {
        public DynamicObjectData objectData;
        public AnimatedTexture backAnimation, foreAnimation;
        /// <summary>
        /// locationRect spans one full frame in world pixels; collisionRect is the smaller
        /// collision area, also in world pixels.
        /// </summary>
        public Rectangle collisionRect, locationRect;
        public Vector2 location;
        public bool triggerable;
        public ObjectTexture objTex;
        /// <summary>
        /// Kept between draws, so DrawFore reuses the last tint when it has no player to check.
        /// </summary>
        Color foreColor = Color.White;
        bool barn;

        public DynamicObject(GamePlay gamePlay, DynamicObjectData _objectData) : base(gamePlay)
        {
            objectData = _objectData;
            // CSObjectData instances skip all setup below, so their animations stay null and their
            // rectangles stay empty.
            if (objectData.GetType() != typeof(CSObjectData))
            {
                // First throws if no loaded texture has this name, so every non-CS object needs a
                // matching ObjectTexs entry.
                objTex = gamePlay.ObjectTexs.First(x => x.name == objectData.name);
                backAnimation = new AnimatedTexture(Vector2.Zero, objectData.rotation, objectData.scale, GamePlay.LayerDynObjBack);
                backAnimation.overRideDepthCalc = true;
                backAnimation.Load(objTex.BackTex, objectData.frames, objectData.FPS);
                // Stays on its first frame until DestructObj calls Play on a hit or on
                // destruction.
                backAnimation.Pause();
                backAnimation.isOneCycle = true;
                triggerable = objectData.triggered;
                if (objectData.foreTexture != null)
                {
                    foreAnimation = new AnimatedTexture(Vector2.Zero, objectData.rotation, objectData.scale, GamePlay.LayerDynObjFore);
                    foreAnimation.overRideDepthCalc = true;
                    foreAnimation.Load(objTex.ForeTex, objectData.frames, objectData.FPS);
                    foreAnimation.Pause();
                    foreAnimation.isOneCycle = true;
                }
                // Width is one frame of the strip and height the whole texture; the location is
                // truncated to whole pixels.
                locationRect = new Rectangle((int)objectData.location.X, (int)objectData.location.Y, backAnimation.getFrameWidth(), backAnimation.getTexture().Height);
                // The data's width is divided by the frame count, e.g. width 120 with 4 frames
                // gives 30, and the offset is added to the object's position.
                collisionRect = new Rectangle((objectData.collisionRectangle.X + locationRect.X), (objectData.collisionRectangle.Y + locationRect.Y), objectData.collisionRectangle.Width / objectData.frames, objectData.collisionRectangle.Height);
                // Must follow the rectangle setup, since the grid registration reads collisionRect
                // and backAnimation.
                updateColData();
                location = objectData.location;
            }
        }

        /// <summary>
        /// Adds this object to ObjOnNode of every grid cell under collisionRect that is not already
        /// a collision cell and whose matching part of the texture has at least one collision
        /// pixel.
        /// </summary>
        protected void updateColData()
        {
            if (objectData.objectType != DynamicObjectData.ObjectType.Decorative && objectData.objectType != DynamicObjectData.ObjectType.Decorative)
            {
                // topLeft and topRight count columns and rows from the first covered cell; botLeft
                // and botRight hold how far collisionRect's left and top edges sit inside their
                // first cell.
                int topLeft = 0;
                int topRight = 0;
                int botLeft = collisionRect.Left % gamePlay.checkSize;
                int botRight = collisionRect.Top % gamePlay.checkSize;

                // Right and Bottom are exclusive, so subtracting one gives the last cell that
                // holds a pixel: with checkSize 32, Left 40 and width 60, Right is 100 and (99)/32
                // gives column 3, so columns 1 to 3 are visited.
                int right = (collisionRect.Right - 1) / gamePlay.checkSize;
                int bottom = (collisionRect.Bottom - 1) / gamePlay.checkSize;

                int lefty = collisionRect.Top / gamePlay.checkSize;

                for (int x = collisionRect.Left / gamePlay.checkSize; x <= right; x++)
                {
                    for (int y = lefty; y <= bottom; y++)
                    {
                        // The first column starts at 0 and is narrowed by botLeft; later columns
                        // are shifted back by botLeft at full width, and rows work the same way.
                        // With checkSize 32 and botLeft 8, column 0 tests local x 0–23 (world
                        // 40–63) and column 1 tests 24–55 (world 64–95), matching the cell edges.
                        if (topLeft == 0 && topRight == 0)
                        {
                            // Only upper bounds are checked here.
                            if (x < gamePlay.levelColMap.GetLength(0) && y < gamePlay.levelColMap.GetLength(1) && !gamePlay.levelColMap[x, y].isCollision)
                            {
                                if (areaColDetctor(new Rectangle((topLeft * gamePlay.checkSize), (topRight * gamePlay.checkSize), gamePlay.checkSize - botLeft, gamePlay.checkSize - botRight)))
                                {
                                    gamePlay.levelColMap[x, y].ObjOnNode.Add(this);
                                }
                            }
                        }
                        else if (topLeft != 0 && topRight == 0)
                        {
                            if (x < gamePlay.levelColMap.GetLength(0) && y < gamePlay.levelColMap.GetLength(1) && !gamePlay.levelColMap[x, y].isCollision && areaColDetctor(new Rectangle((topLeft * gamePlay.checkSize) - botLeft, (topRight * gamePlay.checkSize), gamePlay.checkSize, gamePlay.checkSize - botRight)))
                            {
                                gamePlay.levelColMap[x, y].ObjOnNode.Add(this);
                            }
                        }
                        else if (topLeft == 0 && topRight != 0)
                        {
                            if (x < gamePlay.levelColMap.GetLength(0) && y < gamePlay.levelColMap.GetLength(1) && !gamePlay.levelColMap[x, y].isCollision && areaColDetctor(new Rectangle((topLeft * gamePlay.checkSize), (topRight * gamePlay.checkSize) - botRight, gamePlay.checkSize - botLeft, gamePlay.checkSize)))
                            {
                                gamePlay.levelColMap[x, y].ObjOnNode.Add(this);
                            }
                        }
                        else if (topLeft != 0 && topRight != 0)
                        {
                            if (x < gamePlay.levelColMap.GetLength(0) && y < gamePlay.levelColMap.GetLength(1) && !gamePlay.levelColMap[x, y].isCollision && areaColDetctor(new Rectangle((topLeft * gamePlay.checkSize) - botLeft, (topRight * gamePlay.checkSize) - botRight, gamePlay.checkSize, gamePlay.checkSize)))
                            {
                                gamePlay.levelColMap[x, y].ObjOnNode.Add(this);
                            }
                        }
                        topRight++;
                    }
                    // Advance to the next column and restart the row counter for it.
                    topLeft++;
                    topRight = 0;
                }


            }
        }



        /// <summary>
        /// Scans the rectangle row by row and returns true at the first pixel whose collision value
        /// exceeds 51; returns false when none does, including for an empty rectangle.
        /// </summary>
        bool areaColDetctor(Rectangle testAreaOnObject)
        {
            int frameWidth = backAnimation.getFrameWidth();
            for (int y = testAreaOnObject.Top; y < testAreaOnObject.Bottom; y++)
            {
                for (int x = testAreaOnObject.Left; x < testAreaOnObject.Right; x++)
                {
                    // The collision data is indexed as frame offset plus row times texture width
                    // plus column. Reads past the end of the array are ignored rather than thrown.
                    int location = x + ((frameWidth * backAnimation.Frame) + (y * backAnimation.getTexture().Width));
                    if (location < objTex.colData.Length && objTex.colData[location] > 51)
                    {
                        return true;
                    }
                }
            }
            return false;
        }



        public virtual void Update(float elapsed)
        {

        }

        /// <summary>
        /// Drawn at world position minus the camera offset, always untinted.
        /// </summary>
        public override void DrawBack(SpriteBatch spriteBatch)
        {
            //Draw the moving objects back 
            backAnimation.DrawFrame(spriteBatch, location - gamePlay.camera.offset, Color.White);


        }
        public void DrawFore(SpriteBatch spriteBatch)
        {
            if (foreAnimation != null)
            {
                // The loop stops at the first overlapping player, so a later non-overlapping
                // player cannot reset the tint to white; with no active players the previous tint
                // stays.
                if (objectData.hideForeground)
                {
                    for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                    {
                        if (gamePlay.ActivePlayers[i].collisionRectangle.Intersects(locationRect))
                        {
                            // Black at alpha 40 leaves the front layer nearly see-through while a
                            // player stands under it.
                            foreColor = new Color((byte)0, (byte)0, (byte)0, (byte)40);
                            break;
                        }
                        foreColor = Color.White;
                    }
                }
                foreAnimation.DrawFrame(spriteBatch, location - gamePlay.camera.offset, foreColor);
            }
        }
    }

    /// <summary>
    /// Destructible object: hits lower HP, and once HP reaches zero or below it leaves DestructObjs
    /// and the collision grid, either at once or after its animation finishes.
    /// </summary>
    public class DestructObj : DynamicObject
    {
        /// <summary>
        /// May go below zero; zero or less is treated as destroyed everywhere in this class.
        /// </summary>
        public int HP;
        /// <summary>
        /// Computed once here, so sounds and particles keep using the original spot even after the
        /// object moves.
        /// </summary>
        public Vector2 CollisionCenter;
        DestructObjectData destObjData;
        /// <summary>
        /// Set by each takeDamage call and reused by Update to keep moving a destroyed object.
        /// </summary>
        Vector2 moveDir;
        /// <summary>
        /// Grid cell in DestructObjs, computed once from the starting location, so removal targets
        /// this cell even after the object has moved.
        /// </summary>
        private byte locX;
        private byte locY;

        public DestructObj(GamePlay gamePlay, DestructObjectData objectData) : base(gamePlay, objectData)
        {
            HP = objectData.HP;
            CollisionCenter = new Vector2(collisionRect.Center.X, collisionRect.Center.Y);
            destObjData = objectData;
            backAnimation.Pause();
            locX = (byte)(location.X / GamePlay.objGridSize);
            locY = (byte)(location.Y / GamePlay.objGridSize);
            // Player-destructible objects are listed on the HUD only while the current event's key
            // event is PlayerObject, or TimeFail with a PlayerObject fail condition.
            if (destObjData.objectType == DynamicObjectData.ObjectType.PlayerDestruct && gamePlay.eventHandler != null)
            {
                if (gamePlay.eventHandler.eventData.gameEvents[gamePlay.eventHandler.currentEvent].keyEvent == EventData.KeyEvent.PlayerObject || (gamePlay.eventHandler.eventData.gameEvents[gamePlay.eventHandler.currentEvent].keyEvent == EventData.KeyEvent.TimeFail && gamePlay.eventHandler.eventData.gameEvents[gamePlay.eventHandler.currentEvent].timeFail == EventData.TimeFail.PlayerObject))
                {
                      gamePlay.commonHUD.ObjectLocations.Add(this);
                }
            }
            // These name checks write into the passed-in data object itself; "Pot" must match
            // exactly while the others match substrings, and any bush is forced to 2 HP whatever
            // its data says.
            if (destObjData.name == "Pot")
            {
                destObjData.hitSound = DestructObjectData.HitSound.Metal;
            }
            else if (destObjData.name.Contains("Bush"))
            {
                HP = 2;
                destObjData.hitSound = DestructObjectData.HitSound.Plant;
            }
            else if (destObjData.name.Contains("Crate"))
            {
                destObjData.hitSound = DestructObjectData.HitSound.Wood;
            }
            else if (destObjData.name.Contains("Door_Entrence") || destObjData.name.Contains("Gate"))
            {
                destObjData.hitSound = DestructObjectData.HitSound.Wood;
            }
            else if (destObjData.name.Contains("Mushroom"))
            {
                destObjData.hitSound = DestructObjectData.HitSound.Stone;
            }

            // Each sound pair is loaded on first need and the null check stops later objects from
            // loading it again; the Metal case fills hitStone and hitStone2, which takeDamage's
            // Metal case plays.
            switch (destObjData.hitSound)
            {

                case DestructObjectData.HitSound.Wood:
                    if (gamePlay.hitWood == null)
                    {
                        gamePlay.hitWood = gamePlay.game1.Content.Load<SoundEffect>("Sounds\\BreakCrate");
                        gamePlay.hitWood2 =gamePlay.game1.Content.Load<SoundEffect>("Sounds\\BreakCrate2");
                       
                    }
                    break;
                case DestructObjectData.HitSound.Stone:
                    if (gamePlay.hitMetal == null)
                    {

                    }
                    break;
                case DestructObjectData.HitSound.Metal:
                    if (gamePlay.hitStone == null)
                    {
                        gamePlay.hitStone = gamePlay.game1.Content.Load<SoundEffect>("Sounds\\breaking pot");
                        gamePlay.hitStone2 = gamePlay.game1.Content.Load<SoundEffect>("Sounds\\breaking pot2");
                    }
                    break;
                case DestructObjectData.HitSound.Plant:
                    if (gamePlay.hitPlant == null)
                    {
                        gamePlay.hitPlant =gamePlay.game1.Content.Load<SoundEffect>("Sounds\\bush1");
                        gamePlay.hitPlant2 = gamePlay.game1.Content.Load<SoundEffect>("Sounds\\bush2");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Advances both animations each call, then handles removal according to
        /// playAnimationAfter.
        /// </summary>
        public override void Update(float elapsed)
        {
            backAnimation.UpdateFrame(elapsed);
            if(foreAnimation != null)
            {
                foreAnimation.UpdateFrame(elapsed);
            }
            if (destObjData.playAnimationAfter == DestructObjectData.PlayAnimationAfter.Destroyed)
            {
                if (HP <= 0 && destObjData.MoveWhenDestroyed)
                {
                    // Moves 6 units times moveDir per call, not scaled by elapsed, so drift speed
                    // follows the update rate.
                    location += moveDir * 6f;
                }

                // Once the last frame is reached the object leaves DestructObjs; its collision
                // cells are cleared only when it does not move.
                if (HP <= 0 && backAnimation.IsMaxFrame())
                {
                     gamePlay.DestructObjs[locX, locY].Remove(this);
                    if (!destObjData.MoveWhenDestroyed)
                    {
                        RemoveFromColGrid();
                    }
                }
            }
            else if (destObjData.playAnimationAfter != DestructObjectData.PlayAnimationAfter.DestroyKeep)
            {
                // Reached in Hit mode and any other value except DestroyKeep: when both animations
                // finish they rewind and pause, so the next hit plays them again, and a destroyed
                // object is removed at that point. DestroyKeep has no branch here, so such an
                // object stays listed after its animation.
                if (backAnimation.IsMaxFrame() && (foreAnimation == null || foreAnimation.IsMaxFrame()))
                {
                    backAnimation.resetAnimation();
                    backAnimation.Pause();
                    if (foreAnimation != null)
                    {
                        foreAnimation.resetAnimation();
                        foreAnimation.Pause();
                    }
                    if(HP <= 0)
                    {
                        gamePlay.DestructObjs[locX, locY].Remove(this);
                         RemoveFromColGrid();
                    }
                }

            }
        }

        /// <summary>
        /// Returns true when HP is zero or less after this hit, including hits on an already
        /// destroyed object still in play; e.g. HP 3 hit for 2 leaves 1 and returns false, and the
        /// next such hit leaves -1 and returns true.
        /// </summary>
        public bool takeDamage(int damage, Vector2 direction)
        {
            moveDir = direction;
            // Sound and particles play only if the object was still intact before this hit.
            if (HP > 0)
            {

                switch (destObjData.hitSound)
                {
                    case DestructObjectData.HitSound.None:
                        break;
                    case DestructObjectData.HitSound.Wood:
                        // Next(101) yields 0–100, so values above 50 pick the first sound for 50
                        // of the 101 outcomes.
                        if (gamePlay.random.Next(101) > 50)
                        {
                            gamePlay.PlaySoundAtLoc(gamePlay.hitWood, this.CollisionCenter);

                        }
                        else
                        {
                            gamePlay.PlaySoundAtLoc(gamePlay.hitWood2, this.CollisionCenter);
                        }
                        gamePlay.WoodPartEfect.addParticle(CollisionCenter, direction);
                        // Next(-5, 6) yields -5 to 5, so each extra particle's direction is
                        // shifted by -0.5 to 0.5 per axis in steps of 0.1.
                        gamePlay.WoodPartEfect.addParticle(CollisionCenter, direction - new Vector2(gamePlay.random.Next(-5,6)/10f, gamePlay.random.Next(-5, 6) / 10f));
                        gamePlay.WoodPartEfect.addParticle(CollisionCenter, direction - new Vector2(gamePlay.random.Next(-5, 6) / 10f, gamePlay.random.Next(-5, 6) / 10f));
                        gamePlay.WoodPartEfect.addParticle(CollisionCenter, direction - new Vector2(gamePlay.random.Next(-5, 6) / 10f, gamePlay.random.Next(-5, 6) / 10f));
                        break;
                    case DestructObjectData.HitSound.Stone:
                        if (gamePlay.random.Next(101) > 50)
                        {
                            gamePlay.PlaySoundAtLoc(ComContent.VillagerHit1, this.CollisionCenter);
                        }
                        else
                        {
                         gamePlay.PlaySoundAtLoc(ComContent.VillagerHit2, this.CollisionCenter);
                        }
                        break;
                    case DestructObjectData.HitSound.Metal:
                        if (gamePlay.random.Next(101) > 50)
                        {
                            gamePlay.PlaySoundAtLoc(gamePlay.hitStone, this.CollisionCenter);
                        }
                        else
                        {
                            gamePlay.PlaySoundAtLoc(gamePlay.hitStone2, this.CollisionCenter);
                        }
                        break;
                    case DestructObjectData.HitSound.Plant:

                       
                        if (gamePlay.random.Next(101) > 50)
                        {
                            gamePlay.PlaySoundAtLoc(gamePlay.hitPlant, this.CollisionCenter);

                        }
                        else
                        {
                            gamePlay.PlaySoundAtLoc(gamePlay.hitPlant2, this.CollisionCenter);
                        }
                        gamePlay.PlantPartEffect.addParticle(CollisionCenter, direction);
                        gamePlay.PlantPartEffect.addParticle(CollisionCenter, direction - new Vector2(gamePlay.random.Next(-5, 6) / 10f, gamePlay.random.Next(-5, 6) / 10f));
                        gamePlay.PlantPartEffect.addParticle(CollisionCenter, direction - new Vector2(gamePlay.random.Next(-5, 6) / 10f, gamePlay.random.Next(-5, 6) / 10f));
                        gamePlay.PlantPartEffect.addParticle(CollisionCenter, direction - new Vector2(gamePlay.random.Next(-5, 6) / 10f, gamePlay.random.Next(-5, 6) / 10f));
                        break;
                    default:
                        break;
                }

            }
            // In Hit mode every hit restarts the animations, whatever the HP.
            if(destObjData.playAnimationAfter == DestructObjectData.PlayAnimationAfter.Hit)
            {
                backAnimation.Play();
                if (foreAnimation != null)
                {
                    foreAnimation.Play();
                }
            }
            // HP is lowered only after the feedback above, which is why that feedback checks the
            // HP from before the hit.
            HP -= damage;
            if (HP <= 0)
            {
                // One immediate step; in Destroyed mode Update keeps moving it each call until the
                // animation ends.
                if (destObjData.MoveWhenDestroyed)
                {
                    location += moveDir * 6f;
                }
                // The animation is kept only when some layer has more than one frame to show;
                // otherwise the object is removed at once below.
                if ((destObjData.playAnimationAfter == DestructObjectData.PlayAnimationAfter.Destroyed || destObjData.playAnimationAfter == DestructObjectData.PlayAnimationAfter.DestroyKeep)
                    && (backAnimation.framecount > 1 || (foreAnimation != null && foreAnimation.framecount > 1)))
                {
                    backAnimation.Play();
                    if(foreAnimation != null)
                    {
                        foreAnimation.Play();
                    }
                }
                else
                {
                    gamePlay.DestructObjs[locX, locY].Remove(this);
                    RemoveFromColGrid();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears this object from the collision cells it may occupy; decorative objects are
        /// skipped, as updateColData never added them.
        /// </summary>
        private void RemoveFromColGrid()
        {
            if(objectData.objectType != DynamicObjectData.ObjectType.Decorative)
            {
                // Using Right and Bottom without subtracting one lets this range reach one cell
                // further than updateColData covered, and isCollision cells are visited too.
                for (int x = collisionRect.Left / gamePlay.checkSize; x <= collisionRect.Right / gamePlay.checkSize; x++)
                {
                    for (int y = collisionRect.Top / gamePlay.checkSize; y <= collisionRect.Bottom / gamePlay.checkSize; y++)
                    {
                        if (x < gamePlay.levelColMap.GetLength(0) && y < gamePlay.levelColMap.GetLength(1))
                        {
                            gamePlay.levelColMap[x, y].ObjOnNode.Remove(this);
                        }
                    }
                }
            }
            
        }
    }

}
