/*
 * Moves every live arrow once per Update, applies its hits, and removes it once it hits something
 * or leaves the play area. Player-owned arrows strike enemies and then bosses. Enemy and boss
 * arrows strike active players, with damage rolled from the shooter's data. Fire and Ice arrows
 * leave particle trails and apply their element on impact. After the hit checks, an arrow is
 * tested against terrain tiles pixel by pixel, then against event, breakable and scenery objects.
 * Draw renders the surviving list relative to the camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Corrupted
{
    public class Arrows
    {
        /// <summary>
        /// Distance added along the arrow's direction on each Update call. For example, direction
        /// (1,0) and movingVelocity (2,0) move the arrow 16 + 2 = 18 pixels.
        /// </summary>
        private float ArrowSpeed = 16.0f;
        /// <summary>
        /// Depth of the leading-edge strip scanned by the tile pixel tests. With 1, only a single
        /// column (X test) or a single row (Y test) of pixels is checked.
        /// </summary>
        private int delta = 1;
        public List<Arrow> ArrowList;
        private GamePlay gamePlay;
        public Texture2D arrowTex; //Arrow Texture
        CollisionDetection collisionDector;
        Rectangle SourceRect;
        Vector2 ArrowOrigin;
        /// <summary>
        /// Scan bounds kept as instance fields and overwritten on every PixelColDetectionX/Y call.
        /// They carry nothing from one call to the next.
        /// </summary>
        private int xStart, xFinish, yStart, yFinish;
        private int tileX, tileY;
        private int pixelX, pixelY;
        /// <summary>
        /// Loads the single arrow texture, shared by all arrows, and builds the collision helper
        /// from the same GamePlay.
        /// </summary>
        public Arrows(GamePlay _gamePlay)
        {
            gamePlay = _gamePlay;
            arrowTex = gamePlay.game1.Content.Load<Texture2D>("Objects//Arrows//Arrow");
            ArrowList = new List<Arrow>();
            collisionDector = new CollisionDetection(gamePlay);
            SourceRect = new Rectangle(0, 0, arrowTex.Width, arrowTex.Height);
            // The origin of (7,7) matches the -7 offsets Update uses when placing arrowBounds, so
            // a drawn arrow is positioned from the same point as its hit box.
            ArrowOrigin = new Vector2(7, 7);
        }

        public void AddArrow(Enemy unit, Vector2 location, Vector2 direction, Vector2 movingVelocity, Arrow.AType aType, float rot)
        {
            ArrowList.Add(new Arrow(unit, location, direction, movingVelocity, aType, rot));
        }

        public void AddArrow(Boss unit, Vector2 location, Vector2 direction, Vector2 movingVelocity, Arrow.AType aType, float rot)
        {
            ArrowList.Add(new Arrow(unit, location, direction, movingVelocity, aType, rot));
        }

        /// <summary>
        /// Overload that passes WasSA = false, so these arrows always feed the combo and
        /// super-attack counters when they hit.
        /// </summary>
        public void AddArrow(PlayerUnit unit, Vector2 location, Vector2 direction, Vector2 movingVelocity, Arrow.AType aType, float rot)
        {
            ArrowList.Add(new Arrow(unit, location, direction, movingVelocity, aType,false, rot));
        }
        public void AddArrow(PlayerUnit unit, Vector2 location, Vector2 direction, Vector2 movingVelocity, Arrow.AType aType, bool WasSA, float rot)
        {
            ArrowList.Add(new Arrow(unit, location, direction, movingVelocity, aType, WasSA, rot));
        }

        /// <summary>
        /// Processes each arrow in the same order every frame: move, refresh bounds, emit trail
        /// particles, resolve hits against units, then remove it or test it against terrain and
        /// objects. An arrow can damage at most one target per frame, because every hit loop breaks
        /// on its first hit.
        /// </summary>
        public void Update(float elapsed)
        {
            int a, i, j, k;
            float p, x, y;
            // Iterating backwards lets RemoveAt(i) drop the current arrow without shifting any
            // arrow that has not yet been processed this frame.
            for (i = ArrowList.Count - 1; i >= 0; i--)
            {
                Arrow arrow = ArrowList[i];
                bool killthisArrow = false;
                // Movement is not scaled by elapsed. Each call adds direction * ArrowSpeed plus
                // the velocity stored when the arrow was fired.
                arrow.location += (arrow.direction * ArrowSpeed) + arrow.movingVelocity;
                // The bounds are re-centred on the new location before any hit test, so every test
                // in this frame uses the moved position.
                arrow.arrowBounds.X = (int)arrow.location.X - 7;
                arrow.arrowBounds.Y = (int)arrow.location.Y - 7;
                
                // An arrow with a unit set is resolved as a player shot, using that unit's
                // playerData. All other arrows go to the branch that checks players.
                if (arrow.unit != null)
                {
                    switch (arrow.aType)
                    {
                        case Arrow.AType.Fire:
                            a = arrow.unit.playerData.Enchancement_Fire;
                            p = 3.0f;
                            x = 5.5f;
                            y = 0.2f;
                            // Next(-1-a, 2+a) gives offsets from -1-a to 1+a, so the trail widens
                            // with the enchantment level. With Enchancement_Fire = 2, particles
                            // land within ±3 pixels of the centre.
                            gamePlay.firePartEffect.addParticle(new Vector2(arrow.arrowBounds.Center.X + gamePlay.random.Next(-1-a,2+a), arrow.arrowBounds.Center.Y + gamePlay.random.Next(-1-a,2+a)), p, x, y, .7f, 255);
                            break;
                        case Arrow.AType.Ice:
                            a = arrow.unit.playerData.Enchancement_Ice;
                            p = 3.0f;
                            x = 5.5f;
                            y = 0.2f;
                            gamePlay.icePartEffect.addParticle(new Vector2(arrow.arrowBounds.Center.X + gamePlay.random.Next(-1-a,2+a), arrow.arrowBounds.Center.Y + gamePlay.random.Next(-1-a,2+a)), p, x, y, .7f, 255);
                            break;
                    }
                    // Only the first live enemy whose collision rectangle overlaps the arrow takes
                    // the hit. The arrow is then marked for removal and the loop breaks.
                    for (j = 0; j < gamePlay.Enemies.Count; j++)
                    {
                        // Base damage is 2 plus the owner's Ranged_Damage. For example,
                        // Ranged_Damage 3 gives 5 before any elemental change.
                        int damageTaken = (2 + arrow.unit.playerData.Ranged_Damage);
                        Enemy curr = gamePlay.Enemies[j];
						if (curr.unitState != Unit.UnitState.Dead && arrow.arrowBounds.Intersects(curr.collisionRectangle))
                        {
							if (arrow.aType == Arrow.AType.Fire)
                            {
                                p = 5.6f;
                                x = 10.2f;
                                y = 0.4f;
                                // Next(0,100) returns 0..99. With Effects_Chance 0, the values
                                // 0..49 pass, about a 50% chance. With a chance of 50 or more, the
                                // test always passes.
                                if (arrow.unit.playerData.Enchancement_Fire_Effects_Chance + 50 > gamePlay.random.Next(0, 100))
                                {
                                    curr.SetOnFire(arrow.unit);
                                    // When the enemy is set on fire, damage is averaged with the
                                    // fire bonus using integer division. Base 5 with
                                    // Enchancement_Fire 2 gives (5 + 3) / 2 = 4, and the addition
                                    // after the particle then brings it to 7.
                                    damageTaken = (damageTaken + arrow.unit.playerData.Enchancement_Fire + 1) / 2;
                                }
                                else
                                {
                                    damageTaken += arrow.unit.playerData.Enchancement_Fire + 1;
                                }
                                gamePlay.firePartEffect.addParticle(new Vector2(arrow.arrowBounds.Center.X + gamePlay.random.Next(-5,5), arrow.arrowBounds.Center.Y + gamePlay.random.Next(-5,5)), p, x, y, .7f, 255);
                                damageTaken += arrow.unit.playerData.Enchancement_Fire + 1;
							}
							if (arrow.aType == Arrow.AType.Ice)
                            {
                                p = 5.6f;
                                x = 10.2f;
                                y = 0.4f;
                                // The result of Iced decides the formula. On true, damage is
                                // averaged with the ice bonus; on false, the bonus is added in
                                // full. The later addition is applied in both cases.
                                if (curr.Iced(arrow.unit))
                                {
                                    damageTaken = (damageTaken + arrow.unit.playerData.Enchancement_Ice + 1)/2;
                                }
                                else
                                {
                                    damageTaken += arrow.unit.playerData.Enchancement_Ice + 1;
                                }
                                gamePlay.icePartEffect.addParticle(new Vector2(arrow.arrowBounds.Center.X + gamePlay.random.Next(-5,5), arrow.arrowBounds.Center.Y + gamePlay.random.Next(-5,5)), p, x, y, .7f, 255);
                                damageTaken += arrow.unit.playerData.Enchancement_Ice + 1;
							}
                            // Arrows flagged WasSA do not advance the ranged combo or the
                            // super-attack counter, so such shots do not charge further super
                            // attacks.
                            if(!arrow.WasSA)
                            {
                                arrow.unit.comboRangedCounter++;
			                    arrow.unit.updateSuperAttackCounter();
                            }
                            // Knockback is the arrow's direction with Y negated. The final damage
                            // is added to the owner's levelRangedDamage, and levelKills grows only
                            // when takeDamage returns more than 1.
                            int hits = curr.takeDamage(arrow.direction * new Vector2(1, -1), damageTaken, .05f, arrow.unit, 0);
							arrow.unit.levelRangedDamage += damageTaken;
							if (hits > 1)
								arrow.unit.levelKills += 1;
							killthisArrow = true;
							break;
						}
					}
					// Bosses are checked only if no enemy absorbed the arrow this frame, so one
					// arrow never damages both an enemy and a boss.
					if (!killthisArrow)
					{
						for (j = 0; j < gamePlay.bosses.Count; j++)
						{
							if (gamePlay.bosses[j].unitState != Unit.UnitState.Dead)
							{
								// Damage is recomputed from the base for each live boss before the
								// overlap test, so nothing carries over from the enemy loop.
								int damageTaken = (2 + arrow.unit.playerData.Ranged_Damage);
								if (arrow.arrowBounds.Intersects(gamePlay.bosses[j].collisionRectangle))
								{

									if (arrow.aType == Arrow.AType.Fire)
                                    {
                                        p = 5.6f;
                                        x = 10.2f;
                                        y = 0.4f;
                                        // Uses the same odds as the enemy case, but setting a boss
                                        // on fire does not change its damage. The fire bonus is
                                        // always added.
                                        if (arrow.unit.playerData.Enchancement_Fire_Effects_Chance + 50 > gamePlay.random.Next(0, 100))
                                        {
                                            gamePlay.bosses[j].SetOnFire(arrow.unit);
                                        }
                                        gamePlay.firePartEffect.addParticle(new Vector2(arrow.arrowBounds.Center.X + gamePlay.random.Next(-5,5), arrow.arrowBounds.Center.Y + gamePlay.random.Next(-5,5)), p, x, y, .7f, 255);
										damageTaken += arrow.unit.playerData.Enchancement_Fire + 1;
                                    }

                                    if (arrow.aType == Arrow.AType.Ice)
									{
                                        p = 5.6f;
                                        x = 10.2f;
                                        y = 0.4f;
                                        gamePlay.bosses[j].Iced(arrow.unit);
										gamePlay.icePartEffect.addParticle(new Vector2(arrow.arrowBounds.Center.X + gamePlay.random.Next(-5,5), arrow.arrowBounds.Center.Y + gamePlay.random.Next(-5,5)), p, x, y, .7f, 255);
										damageTaken += arrow.unit.playerData.Enchancement_Ice + 1;
									}

                                    // Boss damage is cut after the elemental bonus. A normal shot
                                    // of 7 deals 7 / 2 = 3. A WasSA shot deals 7 / 3 = 2, and a
                                    // value of 2 would become 0 and is raised to the minimum of 1.
                                    if (!arrow.WasSA)
                                    {
                                        arrow.unit.comboRangedCounter++;
                                        arrow.unit.updateSuperAttackCounter();
                                        damageTaken /= 2;
                                    }
                                    else
                                    {
                                        damageTaken /= 3;
                                        if (damageTaken < 1)
                                            damageTaken = 1;
                                    }
                                        int hits = gamePlay.bosses[j].takeDamage(arrow.direction * new Vector2(1, -1), damageTaken, .05f, arrow.unit, 0);
									arrow.unit.levelRangedDamage += damageTaken;
									if (hits > 1)
									{
										arrow.unit.levelKills += 1;
									}
									killthisArrow = true;
									break;
								}
							}
						}
					}
				}
                else
                {
                    // Handles enemy- and boss-fired arrows. Their trail uses a fixed spread, and
                    // their damage is rolled from the shooter's data.
                    int damageTaken = 0;
                    switch (arrow.aType)
                    {
                        case Arrow.AType.Fire:
                            // With a fixed a = 5, trail particles fall within -6..6 pixels of the
                            // arrow centre.
                            a = 5;
                            p = 3.0f;
                            x = 5.5f;
                            y = 0.2f;
                            gamePlay.firePartEffect.addParticle(new Vector2(arrow.arrowBounds.Center.X + gamePlay.random.Next(-1-a,2+a), arrow.arrowBounds.Center.Y + gamePlay.random.Next(-1-a,2+a)), p, x, y, .7f, 255);
                            break;
                        case Arrow.AType.Ice:
                            a = 5;
                            p = 3.0f;
                            x = 5.5f;
                            y = 0.2f;
                            gamePlay.icePartEffect.addParticle(new Vector2(arrow.arrowBounds.Center.X + gamePlay.random.Next(-1-a,2+a), arrow.arrowBounds.Center.Y + gamePlay.random.Next(-1-a,2+a)), p, x, y, .7f, 255);
                            break;
                    }
                    // The +1 makes maxRangedDamage reachable. With min 3 and max 6, Next(3, 7)
                    // yields 3..6. When enemy is null, the arrow's boss is used for the roll.
                    if (ArrowList[i].enemy != null)
                    {
                        damageTaken = gamePlay.random.Next(ArrowList[i].enemy.enemyData.minRangedDamage, ArrowList[i].enemy.enemyData.maxRangedDamage + 1);
                    }
                    else
                    {
                        damageTaken = gamePlay.random.Next(ArrowList[i].boss.bossData.minRangedDamage, ArrowList[i].boss.bossData.maxRangedDamage + 1);
                    }
					// Only the first live player whose collision rectangle overlaps the arrow is
					// hit, and then the loop breaks.
					for (k = 0; k < gamePlay.ActivePlayers.Count; k++)
					{
						if (gamePlay.ActivePlayers[k].unitState != Unit.UnitState.Dead && ArrowList[i].arrowBounds.Intersects(gamePlay.ActivePlayers[k].collisionRectangle))
						{
                            // Fire and ice effects are applied only to a player in the Moving
                            // state. Damage below is applied in every non-dead state.
                            if (gamePlay.ActivePlayers[k].unitState == Unit.UnitState.Moving)
                            {
                                if (arrow.aType == Arrow.AType.Fire)
                                {
                                    p = 5.6f;
                                    x = 10.2f;
                                    y = 0.4f;
                                    // Only values 81..99 pass, which is 19 of the 100 possible
                                    // rolls.
                                    if (gamePlay.random.Next(0, 100) > 80)
                                    {
                                        gamePlay.ActivePlayers[k].SetOnFire();
                                    }
                                    gamePlay.firePartEffect.addParticle(new Vector2(arrow.arrowBounds.Center.X + gamePlay.random.Next(-5,5), arrow.arrowBounds.Center.Y + gamePlay.random.Next(-5,5)), p, x, y, .7f, 255);
                                }
                                else if (arrow.aType == Arrow.AType.Ice)
                                {
                                    p = 5.6f;
                                    x = 10.2f;
                                    y = 0.4f;
                                    gamePlay.ActivePlayers[k].Iced();
                                    gamePlay.icePartEffect.addParticle(new Vector2(arrow.arrowBounds.Center.X + gamePlay.random.Next(-5,5), arrow.arrowBounds.Center.Y + gamePlay.random.Next(-5,5)), p, x, y, .7f, 255);
                                }
                            }
                                // The shooter, enemy or boss, is passed as the damage source, with
                                // no knockback amount and the arrow's direction unchanged.
                                if (ArrowList[i].enemy != null)
                                {
                                    gamePlay.ActivePlayers[k].takeDamage(ArrowList[i].direction, damageTaken, 0, ArrowList[i].enemy);
                                }
                                else
                                {
                                    gamePlay.ActivePlayers[k].takeDamage(ArrowList[i].direction, damageTaken, 0, ArrowList[i].boss);
                                }
                                killthisArrow = true;
							break;
						}
					}
				}

                // Rectangle is a struct, so Inflate changes only this local copy and not the
                // camera's view. Inflate adds the amount on every side, so 1000 widens the view by
                // 2000 pixels in each dimension.
                Rectangle viewport = gamePlay.camera.view;
                if (ArrowList[i].enemy != null)
                    viewport.Inflate(1000, 1000);
                else
                    viewport.Inflate(1500, 1500);

				// Contains requires the whole arrow box to be inside the rectangle. An arrow that
				// only partly crosses the inflated view or the level edge is removed. Terrain and
				// objects are tested only for arrows that survive this check.
				if (killthisArrow || !viewport.Contains(ArrowList[i].arrowBounds) || !gamePlay.levelRect.Contains(ArrowList[i].arrowBounds))
				{
					ArrowList.RemoveAt(i);
				}
				else
					if (PixelColDetectionX(ArrowList[i].arrowBounds, ArrowList[i].direction) || PixelColDetectionY(ArrowList[i].arrowBounds, ArrowList[i].direction) || dynamicObjColDectX(ArrowList[i].arrowBounds, ArrowList[i].direction) || dynamicObjColDectY(ArrowList[i].arrowBounds, ArrowList[i].direction))
					{
						// The tests run in the order tile X, tile Y, object X, object Y.
						// Short-circuit evaluation stops at the first one that reports a hit.
						ArrowList.RemoveAt(i);
					}
			}
        }

        /// <summary>
        /// Reports whether the leading vertical edge of rect_Movingto touches a solid pixel of any
        /// object. Event objects are checked from the full list. Breakable and scenery objects are
        /// checked only in the grid cells between the camera's DrawObj bounds. A cheap rectangle
        /// overlap test guards each pixel test.
        /// </summary>
        public bool dynamicObjColDectX(Rectangle rect_Movingto, Vector2 movingDirection)
        {
            int i, j, k;

            //Event Objects
            for (k = 0; k < gamePlay.EventObjects.Count; k++)
            {
                if (rect_Movingto.Intersects(gamePlay.EventObjects[k].locationRect) && DynamicObjectPixColRectX(rect_Movingto, gamePlay.EventObjects[k], movingDirection))
                    return true;
            }

            // Both grid loops include their end values, so DrawObjRight and DrawObjBottom must be
            // valid indices into DestructObjs and SceneryObjs.
            for (i = gamePlay.camera.DrawObjLeft; i <= gamePlay.camera.DrawObjRight; i++)
            {
                for (j = gamePlay.camera.DrawObjTop; j <= gamePlay.camera.DrawObjBottom; j++)
                {
                    //Breakable objects
                    for (k = 0; k < gamePlay.DestructObjs[i, j].Count; k++)
                    {
                        if (rect_Movingto.Intersects(gamePlay.DestructObjs[i, j][k].collisionRect) && DynamicObjectPixColRectX(rect_Movingto, gamePlay.DestructObjs[i, j][k], movingDirection))
                            return true;
                    }
                }
            }

            for (i = gamePlay.camera.DrawObjLeft; i <= gamePlay.camera.DrawObjRight; i++)
            {
                for (j = gamePlay.camera.DrawObjTop; j <= gamePlay.camera.DrawObjBottom; j++)
                {
                    //Scenery
                    for (k = 0; k < gamePlay.SceneryObjs[i, j].Count; k++)
                    {
                        if (rect_Movingto.Intersects(gamePlay.SceneryObjs[i, j][k].collisionRect) && DynamicObjectPixColRectX(rect_Movingto, gamePlay.SceneryObjs[i, j][k], movingDirection))
                            return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Same search as dynamicObjColDectX, but each candidate object is tested with the pixel
        /// row at the leading top or bottom edge.
        /// </summary>
        public bool dynamicObjColDectY(Rectangle rect_Movingto, Vector2 movingDirection)
        {
            int i, j, k;

            //Event Objects
            for (k = 0; k < gamePlay.EventObjects.Count; k++)
            {
                if (rect_Movingto.Intersects(gamePlay.EventObjects[k].locationRect) && DynamicObjectPixColRectY(rect_Movingto, gamePlay.EventObjects[k], movingDirection))
                    return true;
            }

            for (i = gamePlay.camera.DrawObjLeft; i <= gamePlay.camera.DrawObjRight; i++)
            {
                for (j = gamePlay.camera.DrawObjTop; j <= gamePlay.camera.DrawObjBottom; j++)
                {
                    //Breakable objects
                    for (k = 0; k < gamePlay.DestructObjs[i, j].Count; k++)
                    {
                        if (rect_Movingto.Intersects(gamePlay.DestructObjs[i, j][k].collisionRect) && DynamicObjectPixColRectY(rect_Movingto, gamePlay.DestructObjs[i, j][k], movingDirection))
                            return true;
                    }
                }
            }
            for (i = gamePlay.camera.DrawObjLeft; i <= gamePlay.camera.DrawObjRight; i++)
            {
                for (j = gamePlay.camera.DrawObjTop; j <= gamePlay.camera.DrawObjBottom; j++)
                {
                    //Scenery
                    for (k = 0; k < gamePlay.SceneryObjs[i, j].Count; k++)
                    {
                        if (rect_Movingto.Intersects(gamePlay.SceneryObjs[i, j][k].collisionRect) && DynamicObjectPixColRectY(rect_Movingto, gamePlay.SceneryObjs[i, j][k], movingDirection))
                            return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Scans the leading vertical strip of rect_Movingto, delta pixels wide, from Top to
        /// Bottom. Each pixel is mapped to a level tile through inverseTileSize. The method returns
        /// true on the first solid pixel it finds.
        /// </summary>
        public bool PixelColDetectionX(Rectangle rect_Movingto, Vector2 movingDirection)
        {
            yStart = rect_Movingto.Top;
            yFinish = rect_Movingto.Bottom;

            //detect collision
            if (movingDirection.X < 0)
            {
                xStart = rect_Movingto.Left;
                xFinish = rect_Movingto.Left + delta;
            }
            else
            {
                xStart = rect_Movingto.Right - delta;
                xFinish = rect_Movingto.Right;
            }

            // A negative X direction scans at Left; zero or a positive X direction scans the last
            // delta pixels before Right.
            for (int i = xStart; i < xFinish; i++)
            {
                // For example, if inverseTileSize is 1/75, pixel 160 falls in tile column 2.
                tileX = (int)(i * gamePlay.inverseTileSize);
                for (int j = yStart; j < yFinish; j++)
                {
                    tileY = (int)(j * gamePlay.inverseTileSize);
                    // In a tile with collision, the pixel's offset inside the tile indexes the
                    // tile's collision data, and values above 120 count as solid. For a tile
                    // without collision, j is moved using the next tile's Location.Y when one
                    // exists below. Otherwise the method returns false without checking the
                    // remaining pixels.
                    if (gamePlay.LevelTiles[tileX, tileY].hasCollision == true)
                    {
                        pixelX = (i % gamePlay.tileHeight);
                        pixelY = (j % gamePlay.tileHeight);

                        if (gamePlay.LevelTiles[tileX, tileY].getColData()[pixelX + pixelY * gamePlay.tileWidth] > 120)
                            return true;
                    }
                    else
                        if ((tileY + 1) < gamePlay.LevelTiles.GetLength(1) && gamePlay.LevelTiles[tileX, tileY].Location.Y + 75 <= yFinish)
                            j = (int)gamePlay.LevelTiles[tileX, tileY + 1].Location.Y - 75;

                        else
                            return false;
                }
            }

            // Reached when the strip has been scanned and no solid pixel was found.
            return false;
        }

        /// <summary>
        /// Mirrors PixelColDetectionX on the leading horizontal row. Up uses Top; zero or a
        /// downward direction uses the row just above Bottom.
        /// </summary>
        public bool PixelColDetectionY(Rectangle rect_Movingto, Vector2 movingDirection)
        {
            xStart = rect_Movingto.Left;
            xFinish = rect_Movingto.Right;
            //detect collision
            if (movingDirection.Y < 0) //up
            {
                yStart = rect_Movingto.Top;
                yFinish = rect_Movingto.Top + delta;
            }
            else
            {
                yStart = rect_Movingto.Bottom - delta;
                yFinish = rect_Movingto.Bottom;
            }

            for (int i = yStart; i < yFinish; i++)
            {
                tileY = (int)(i * gamePlay.inverseTileSize);
                for (int j = xStart; j < xFinish; j++)
                {
                    tileX = (int)(j * gamePlay.inverseTileSize);
                    // On a tile without collision, j is moved using the next tile's Location.X, or
                    // the scan ends with false when no such tile exists.
                    if (gamePlay.LevelTiles[tileX, tileY].hasCollision == true)
                    {
                        pixelX = (j % gamePlay.tileWidth);
                        pixelY = (i % gamePlay.tileWidth);

                        if (gamePlay.LevelTiles[tileX, tileY].getColData()[pixelX + pixelY * gamePlay.tileWidth] > 120)
                            return true;
                    }
                    else
                        if ((tileX + 1) < gamePlay.LevelTiles.GetLength(0) && gamePlay.LevelTiles[tileX, tileY].Location.X + 75 <= xFinish)
                            j = (int)(gamePlay.LevelTiles[tileX + 1, tileY].Location.X - 75);

                        else
                            return false;
                }
            }

            return false;
        }
        /// <summary>
        /// Clips rect_Movingto to the object's locationRect and converts the overlap to
        /// object-local coordinates. It then keeps only the leading column. For example, an arrow
        /// spanning X 100..115 against an object whose left edge is 108 gives xStart 0 and xFinish
        /// 7; moving right, only column 6 is tested.
        /// </summary>
        public bool DynamicObjectPixColRectX(Rectangle rect_Movingto, DynamicObject obj, Vector2 movingDirection)
        {
            int yStart = Math.Max(rect_Movingto.Top, obj.locationRect.Top) - obj.locationRect.Top;
            int yFinish = Math.Min(rect_Movingto.Bottom, obj.locationRect.Bottom) - obj.locationRect.Top;

            int xStart = Math.Max(rect_Movingto.Left, obj.locationRect.Left) - obj.locationRect.Left;
            int xFinish = Math.Min(rect_Movingto.Right, obj.locationRect.Right) - obj.locationRect.Left;

            // When moving left, the first overlapping column is kept. Otherwise, the last
            // overlapping column is kept.
            if (movingDirection.X < 0) //left
            {
                xFinish = xStart + 1;
            }
            else //right
            {
                xStart = xFinish - 1;
            }

            int pixel;
            for (int x = xStart; x < xFinish; x++)
            {
                for (int y = yStart; y < yFinish; y++)
                {
                    // Indices outside colData are skipped by the range check rather than throwing.
                    // Values above 150 count as solid.
                    pixel = x + ((x) * obj.backAnimation.Frame) + y * obj.locationRect.Width;
                    if (pixel >= 0 && pixel < obj.objTex.colData.Length && obj.objTex.colData[pixel] > 150)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same clipping as the X variant, but it keeps a single row: the top overlapping row when
        /// moving up, otherwise the bottom one.
        /// </summary>
        public bool DynamicObjectPixColRectY(Rectangle rect_Movingto, DynamicObject obj, Vector2 movingDirection)
        {
            int yStart = Math.Max(rect_Movingto.Top, obj.locationRect.Top) - obj.locationRect.Top;
            int yFinish = Math.Min(rect_Movingto.Bottom, obj.locationRect.Bottom) - obj.locationRect.Top;

            int xStart = Math.Max(rect_Movingto.Left, obj.locationRect.Left) - obj.locationRect.Left;
            int xFinish = Math.Min(rect_Movingto.Right, obj.locationRect.Right) - obj.locationRect.Left;

            if (movingDirection.Y < 0) //up
            {
                yFinish = yStart + 1;
            }
            else //down
            {
                yStart = yFinish - 1;
            }
            int pixel;
            for (int x = xStart; x < xFinish; x++)
            {
                for (int y = yStart; y < yFinish; y++)
                {
                    pixel = x+((x) * obj.backAnimation.Frame) + y * obj.locationRect.Width;
                    if (pixel >= 0 && pixel < obj.objTex.colData.Length && obj.objTex.colData[pixel] > 150)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Draws each arrow at its world location minus the camera offset, rotated about
        /// ArrowOrigin, at layer depth .85.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            int ArrowCount = ArrowList.Count;
            for (int i = 0; i < ArrowCount; ++i)
            {
                // Boss arrows are drawn only when they are Normal. Boss fire and ice arrows are
                // shown only through their particle trails.
                if (ArrowList[i].boss == null || ArrowList[i].aType == Arrow.AType.Normal)
                    spriteBatch.Draw(arrowTex, ArrowList[i].location - gamePlay.camera.offset, SourceRect, Color.White, ArrowList[i].rotation, ArrowOrigin, 1f, SpriteEffects.None, .85f);
            }
        }
    }
}
