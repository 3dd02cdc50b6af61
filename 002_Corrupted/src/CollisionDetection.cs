using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;

namespace Corrupted
{
    /// <summary>
    /// Shared collision queries for one GamePlay. The scan bounds and tile coordinates are instance
    /// fields rather than locals, so calls on one instance must not overlap.
    /// </summary>
    public class CollisionDetection
    {
        GamePlay gamePlay;                                                      //A refrence to the gameplay class (for collision tests and others)

        private int yStart;                                                     //The coordinate where we should start checking collisions
        private int yFinish;                                                    //The coordinate where we should stop checking collisions
        private int xStart;                                                     //The coordinate where we should start checking collisions
        private int xFinish;                                                    //The coordinate where we should stop checking collisions
        private int tileX;                                                      //The x location of the tile we are currently testing
        private int tileY;                                                      //The y location of the tile we are currently testing
        private int pixelX;                                                     //The x pixel location in the tile we are testing
        private int pixelY;                                                     //The y pixedl location in the tile we are testing
        /// <summary>
        /// Width in pixels of the strip checked on the leading edge. With 1, the directional tests
        /// look at only the single outermost row or column of the rectangle.
        /// </summary>
        private int delta = 1;                                                  //The difference in location so we are not checking the 0 index of an array.


        /*Initiate the collision detection class with a reference to the gameplay class used to access spritebatch and a level*/
        public CollisionDetection(GamePlay _gamePlay)
        {
            gamePlay = _gamePlay;
        }

        /*Pixel Detection for a given Rectangle*/
        /*************************************************************************************************************************************/
        //Tests for collisions in the given Rectangle against a given level; returns true or false; used primarily for player testing and non moving and updating AI objects
        public bool areaColDetctor(Rectangle testAreaOnTile, Rectangle testAreaOnLevel, GamePlay gamePlay)
        {
            // Scans the rectangle row by row. Rectangle Bottom and Right are exclusive, so the
            // last pixel checked is Bottom - 1 and Right - 1.
            for (int y = testAreaOnTile.Top; y < testAreaOnTile.Bottom; y++)
            {
                //Pixel detection

                tileY = y / gamePlay.tileWidth;

                for (int x = testAreaOnTile.Left; x < testAreaOnTile.Right; x++)
                {
                    tileX = x / gamePlay.tileWidth;

                    // A tile without collision is passed over; a tile with collision returns
                    // true as soon as one of its pixels passes the threshold.
                    if (gamePlay.LevelTiles[tileX, tileY].hasCollision)
                    {
                        // Pixel offset inside the tile. Tiles are treated as square, so tileWidth
                        // serves for both axes. For example, with tileWidth 32, x = 70 gives tileX
                        // 2 and pixelX 6.
                        pixelX = x % gamePlay.tileWidth;
                        pixelY = y % gamePlay.tileWidth;

                        // The length check keeps the lookup from reading past a collision map that
                        // is shorter than tileWidth * tileWidth.
                        if (pixelX + (pixelY * gamePlay.tileWidth) < gamePlay.LevelTiles[tileX, tileY].getColData().Length)
                        {
                            // The collision byte must be above 32 to count as solid.
                            if (gamePlay.LevelTiles[tileX, tileY].getColData()[pixelX + (pixelY * gamePlay.tileWidth)] > 32)
                            {
                                return true;
                            }
                        }

                    }
                    else
                    {
                        continue;
                    }
                }


            }

            return false;
        }
        /*****************************************************************************************************************************************/

        
        //#####################################################################################################################################################//
        public bool PixelColDetectionX(Rectangle rect_Movingto, Vector2 movingDirection)
        {
            // Starts the horizontal-move test, which checks only the leading vertical edge over
            // the full height of the target rectangle.
            yStart = rect_Movingto.Top;
            yFinish = rect_Movingto.Bottom;

            //If the unit is moving to the Left, i.e. "Negative X, start the x collision at the left most point of the units collision rectangle. 
            //Else, start at the rightmost portion, but subract 1 from the starting position.
            if (movingDirection.X < 0)
            {
                // Moving left tests only the column x = Left. Moving right tests x = Right - 1,
                // because Right is exclusive. For example, Left 40 and Right 72 check column 40 or
                // column 71.
                xStart = rect_Movingto.Left;
                xFinish = rect_Movingto.Left + delta;
            }
            else
            {
                xStart = rect_Movingto.Right - delta;
                xFinish = rect_Movingto.Right;
            }

            //Increment pixel wise by the horizontal pixels between the starting and the ending col detection pixel. 
            for (int x = xStart; x < xFinish; x++)
            {
                // Multiplies by inverseTileSize instead of dividing by the tile size. The cast
                // truncates toward zero, so a negative coordinate maps to tile 0.
                tileX = (int)((x) * gamePlay.inverseTileSize);

                //Increment pixel wise by the vertical pixels between the starting and the ending col detection pixel. 
                for (int y = yStart; y < yFinish; y++)
                {
                    tileY = (int)((y) * gamePlay.inverseTileSize);

                    // A tile with collision is tested at pixel level. A tile without it either
                    // lets the scan jump ahead or ends the test with false.
                    if (gamePlay.LevelTiles[tileX, tileY].hasCollision)
                    {
                        // The pixel offset uses tileHeight, but the row stride on the next line
                        // uses tileWidth. Both only agree when tiles are square.
                        pixelX = x % gamePlay.tileHeight;
                        pixelY = y % gamePlay.tileHeight;

                        // The collision byte must be above 30 to count as solid in the directional
                        // tests.
                        if (gamePlay.LevelTiles[tileX, tileY].getColData()[pixelX + (pixelY * gamePlay.tileWidth)] > 30)
                        {
                            return true;
                        }


                    }
                    //If the current tile does not have collision, the next pixel location on the y axis should be the lowest y location in the next tile below the current tile.
                    //This should be most effecient method, as we will not calclulate the y value pixel wise in the current tile when there is no collision.
                    else if (((tileY + 1) < gamePlay.LevelTiles.GetLength(1)) && ((gamePlay.LevelTiles[tileX, tileY].Location.Y + 75) <= yFinish))
                    {
                        // The loop adds 1 after this assignment, so y is set relative to the next
                        // tile's Location.Y. This skips the rest of a tile that has no collision
                        // instead of walking it pixel by pixel.
                        y = (int)gamePlay.LevelTiles[tileX, (tileY + 1)].Location.Y - 75; //Since we are incrementing our value in the for loop, we want to set our 'y' to exit the 'y' for loop.
                    }
                    else
                    {
                        // Reached when the tile has no collision and the scan cannot skip to a
                        // further tile. The whole test then reports no collision.
                        return false;
                    }
                }
            }

            return false;
        }

        //#####################################################################################################################################################//
        public bool PixelColDetectionY(Rectangle rect_Movingto, Vector2 movingDirection)
        {
            // Starts the vertical-move test, which checks only the leading horizontal edge over
            // the full width of the target rectangle.
            xStart = rect_Movingto.Left;
            xFinish = rect_Movingto.Right;

            //if the unit is moving up... 
            if (movingDirection.Y < 0)
            {
                // Moving up tests the row y = Top. Moving down tests y = Bottom - 1, because
                // Bottom is exclusive.
                yStart = rect_Movingto.Top;
                yFinish = rect_Movingto.Top + delta;
            }
            else
            {
                yStart = rect_Movingto.Bottom - delta;
                yFinish = rect_Movingto.Bottom;
            }

            //Increment pixel wise by the vertical pixels between the starting and the ending col detection pixel. 
            for (int y = yStart; y < yFinish; y++)
            {
                // Converts the pixel coordinate to a tile index with the same truncating multiply
                // as the X test.
                tileY = (int)((y) * gamePlay.inverseTileSize);

                //Increment pixel wise by the horiontal pixels between the starting and the ending col detection pixel. 
                for (int x = xStart; x < xFinish; x++)
                {
                    tileX = (int)((x) * gamePlay.inverseTileSize);
                    if (gamePlay.LevelTiles[tileX, tileY].hasCollision)
                    {
                        // Here the offset uses tileWidth for both axes, which matches the row
                        // stride on the line below.
                        pixelX = x % gamePlay.tileWidth;
                        pixelY = y % gamePlay.tileWidth;

                        if (gamePlay.LevelTiles[tileX, tileY].getColData()[pixelX + (pixelY * gamePlay.tileWidth)] > 30)
                        {
                            return true;
                        }

                    }
                    //If the current tile does not have collision, the next pixel location on the x axis should be the lowest x location in the knext tile above the current tile.
                    //This should be most effecient method, as we will not calclulate the x value pixel wise in the current tile when there is no collision.
                    else if (((tileX + 1) < gamePlay.LevelTiles.GetLength(0)) && ((gamePlay.LevelTiles[tileX, tileY].Location.X + 75) <= xFinish))
                    {
                        // Jumps x ahead relative to the next tile's Location.X, with the same skip
                        // and loop increment as the Y jump in the X test.
                        x = (int)(gamePlay.LevelTiles[tileX + 1, tileY].Location.X - 75);     //Since we are incrementing our value in the for loop, we want to set our 'x' to exit the 'x' for loop.
                    }
                    else
                    {
                        // Reached when the tile has no collision and the scan cannot skip to a
                        // further tile. The whole test then reports no collision.
                        return false;
                    }

                }

            }
            return false;
        }
        //#####################################################################################################################################################//


        /// <summary>
        /// Tests to see if a unit is collided with map-based objects 
        /// </summary>
        /// <param name="rect_Movingto"></param>
        /// <param name="unit"></param>
        /// <returns>True or False</returns>
        public bool objectColDetection(Rectangle rect_Movingto, Unit unit)
        {
            //If the unit is a player, check to see if they have grabbed any loot
            if (unit.isPlayer)
            {
                //Check to see if the player grabs any resource objects
                for (int i = gamePlay.droppedCash.Count - 1; i >= 0; i--)
                {
                    // The cash list is walked from the end, so RemoveAt(i) never shifts an item
                    // that has not been checked yet.
                    if (gamePlay.droppedCash[i].collisionRect.Intersects(rect_Movingto))
                    {
                        // Pickups are only collected when unit.isPlayer is true, and this cast
                        // expects such units to be PlayerUnit.
                        PlayerUnit playerUnit = unit as PlayerUnit;
                        // Stays 0 if the picking player is not found in ActivePlayers, in which
                        // case the loot goes to slot 0.
                        int playerIndex = 0;
                        
                        //Get the index of the player to add the loot too.
                        for (int j = 0; j < gamePlay.ActivePlayers.Count; j++)
                        {
                            // Converts the player's own playerIndex into its position in
                            // ActivePlayers, because goldToAdd and the pickup lists are indexed by
                            // that position.
                            if (gamePlay.ActivePlayers[j].playerIndex == playerUnit.playerIndex)
                            {
                                playerIndex = j;
                            }
                        }
                        
                        //Add the loot
                        switch (gamePlay.droppedCash[i].cashType)
                        {
                            case Cash.CashType.Coin:
                                // The added values 1, 2 and 3 record which cash type was picked
                                // up, next to the location where it happened.
                                gamePlay.goldToAdd[playerIndex] += gamePlay.coinValue;
                                gamePlay.GoldPickededUp[playerIndex].Add(1);
                                gamePlay.GoldPickedUpLoc[playerIndex].Add(unit.collisionCenter);
                                break;

                            case Cash.CashType.Bag:
                                gamePlay.goldToAdd[playerIndex] += gamePlay.barValue;
                                gamePlay.GoldPickededUp[playerIndex].Add(2);
                                gamePlay.GoldPickedUpLoc[playerIndex].Add(unit.collisionCenter);
                                break;

                            case Cash.CashType.Chest:
                                // A chest pays ChestValue to every active player, not only the one
                                // who touched it.
                                for (int j = 0; j < gamePlay.ActivePlayers.Count; j++)
                                {
                                    gamePlay.goldToAdd[j] += gamePlay.ChestValue;
                                    gamePlay.GoldPickededUp[j].Add(3);
                                    gamePlay.GoldPickedUpLoc[j].Add(unit.collisionCenter);
                                }
                                break;

                            default:
                                break;
                        }

                        //Remove the cash object
                        gamePlay.droppedCash.RemoveAt(i);
                    }
                }

                //Check to see if the player grabs any powerup objects
                for(int i = gamePlay.droppedPowerUps.Count - 1; i >= 0; i--)
                {
                    // Walked from the end for the same reason as the cash list. Each case removes
                    // only its own entry.
                    if(gamePlay.droppedPowerUps[i].collisionRect.Intersects(rect_Movingto))
                    {
                        switch (gamePlay.droppedPowerUps[i].powerupType)
                        {
                            // The casts assume that only PlayerUnit instances reach this point.
                            case PowerupObjectData.PowerupType.Fire:
                                //Determine if we can carry anymore points. IF we are at the max, then we do nothing.
                                if (((PlayerUnit)unit).playerData.FirePowerUps >= ((PlayerUnit)unit).playerData.Enchancement_Fire_CanCarry)
                                    continue;

                                //++ fire powerups
                                ((PlayerUnit)unit).playerData.FirePowerUps += 1;
                                // The item is removed only after the count has been raised, so it
                                // is consumed only when it was actually picked up.
                                gamePlay.droppedPowerUps.RemoveAt(i);
                                break;
                            case PowerupObjectData.PowerupType.Ice:
                                //Determine if we can carry anymore points. IF we are at the max, then we do nothing.
                                if (((PlayerUnit)unit).playerData.IcePowerUps >= ((PlayerUnit)unit).playerData.Enchancement_Ice_CanCarry)
                                    continue;

                                //++ ice powerups
                                ((PlayerUnit)unit).playerData.IcePowerUps += 1;
                                gamePlay.droppedPowerUps.RemoveAt(i);
                                break;
                            // A health pickup is skipped when one more potion would exceed
                            // potionsMax. For example, at 3 of 3 potions, 3 + 1 > 3 and the potion
                            // stays on the ground.
                            case PowerupObjectData.PowerupType.Health:
                                //Determine if we can carry anymore points. IF we are at the max, then we do nothing.
                                if (((PlayerUnit)unit).HealthPotions + 1 > ((PlayerUnit)unit).playerData.potionsMax)
                                    continue;
                                //++ b/c can do damage to mobs
                                ((PlayerUnit)unit).HealthPotions += 1;
                                gamePlay.droppedPowerUps.RemoveAt(i);
                                // Only the health pickup plays a sound here.
                                gamePlay.PlaySoundAtLoc(ComContent.PickupHealth, unit.collisionCenter);
                                break;
                        }
                    }
                }
            }

            //Interaction between players and objects has been moved to the "Player Input" method.

            //Test the unit against other player units

            int actPlayersCount = gamePlay.ActivePlayers.Count;
            // The order of the tests matters: contact with a player returns before bosses and
            // enemies are checked, so a unit touching both gets only the player reaction.
            for (int i = 0; i < actPlayersCount ; i++)
            {
                //While we will not likely self test, test anyway
                if (unit != gamePlay.ActivePlayers[i])
                {
                    //Just cache active player
                    PlayerUnit activePlayer = gamePlay.ActivePlayers[i];

                    //Test for intersection
                    if (activePlayer.collisionRectangle.Intersects(rect_Movingto))
                    {
                        //If the unit is not the player (i.e. its an enemy of NPC) and unitCollision is on for that object
                        if (!unit.isPlayer)
                        {
                            //It is currently holding us... update its target b/c we are close to hitting it. Set its AI state to attacking, so that it tries to attack us next update.
                            Enemy enemy = unit as Enemy;
                            // A non-player unit that is not an Enemy is handled below as a Boss.
                            if (enemy != null)
                            {
                                // A burning enemy keeps its onFire state and does not switch to
                                // attacking the player.
                                if (unit.AIState != Unit.AIStates.onFire)
                                {
                                    enemy.target.targetUnit = activePlayer;
                                    enemy.AIState = Unit.AIStates.AttackPlayer;
                                }
                            }
                            //Boss is attacking a player
                            else
                            {
                                // Assumes every non-player, non-Enemy unit is a Boss.
                                Boss boss = unit as Boss;
                                // The boss attacks only while it is in attack2, is idle itself,
                                // and the player is not currently attacking.
                                if ((boss.currentState == BossData.State.AttackPlayer) && (boss.unitState == Unit.UnitState.Moving) && (activePlayer.unitState != Unit.UnitState.Attacking))
                                {
                                    // Points from the boss to the player. Normalize gives NaN
                                    // components if the two centres are equal.
                                    Vector2 direction = activePlayer.collisionCenter - unit.collisionCenter;
                                    direction.Normalize();
                                    boss.AttackingDirection = direction;
                                    boss.attack();
                                }
                            }
                        }

                        //Return the fact that we collided
                        return true;
                    }
                }
            }

            //Collision detection between the player and any boss
            int count = gamePlay.bosses.Count;
            // Dead bosses are ignored, so their rectangles no longer block movement.
            for (int i = 0; i < count; i++)
            {
                //Test for intersection
                if( (gamePlay.bosses[i].unitState != Unit.UnitState.Dead) && (unit != gamePlay.bosses[i]) && gamePlay.bosses[i].collisionRectangle.Intersects(rect_Movingto))
                {
                    return true;
                }
            }

            //Test against the other enemies
            actPlayersCount = gamePlay.Enemies.Count;
            // Reuses actPlayersCount to hold the enemy count. The count is read once, so the list
            // must not change size during the loop.
            for (int i = 0; i < actPlayersCount; i++)
            {
                Enemy enemyUnit = gamePlay.Enemies[i];

                //While we will not likely self test, test anyway
                if ((unit != enemyUnit) && (enemyUnit.unitState != Unit.UnitState.Dead) && enemyUnit.collisionRectangle.Intersects(rect_Movingto))
                {
                    // Cache the available variable
                    if(!unit.isPlayer)
                    {
                        Enemy unitEnemy = unit as Enemy;
                        if(unitEnemy != null)
                        {
                            //If the SOURCE Enemy (i.e. enemy which hit other enemy) is hit...
                            if (unit.unitState == Unit.UnitState.Hit)
                            {
                                //Hit the other enemy
                                enemyUnit.unitState = Unit.UnitState.Hit;

                                //Sync the movement and timers for continued push back
                                enemyUnit.wasHitTimer = unit.wasHitTimer;
                                enemyUnit.moveSpeed = unit.moveSpeed;
                                enemyUnit.movingDirection = unit.movingDirection;
                                enemyUnit.overrideMovementAnimations = true;
                                //Dont need to set effect or "hit" enemy, this is done by the function that checks player attacks against the enemies.

                                //Pass along the velocity to get the continued push back
                                enemyUnit.velocity = unit.velocity;
                            }
                            //If the source enemy unit is on fire
                            else if (unit.AIState == Unit.AIStates.onFire && enemyUnit.AIState != Unit.AIStates.onFire)
                            {
                                //Spread the fire to the other unit
                                if (gamePlay.random.Next(100) < unitEnemy.PowerUpPlayer.playerData.Enchancement_Fire_Effects_Chance + 20)
                                {
                                    // The new fire uses the source's power-up player and its
                                    // remaining PowerUpTimer.
                                    enemyUnit.SetOnFire(unitEnemy.PowerUpPlayer, unit.PowerUpTimer);
                                }
                            }
                            //If the target enemy is frozen, it may freeze the source as well
                            else if (enemyUnit.AIState == Unit.AIStates.Frozen && gamePlay.random.Next(100) < enemyUnit.PowerUpPlayer.playerData.Enchancement_Ice_Effects_Freezing_Chance + 30)
                            {
                                unit.IcedFrozen(enemyUnit.PowerUpPlayer);
                            }
                        }

                    }

                    //If this unit has been determined to be the one attacking (i.e. player), push back the enemies it hits.
                    if (unit.isPlayer && unit.unitState == Unit.UnitState.Attacking)
                    {
                        //Go away from the attacking person... pushback
                        Vector2 dirToMove;
                        Vector2.Subtract(ref enemyUnit.collisionCenter, ref unit.collisionCenter, out dirToMove);
                        dirToMove.Normalize();
                        enemyUnit.movingDirection = dirToMove;
                    }


                    // Any contact with a living enemy counts as a collision, whatever else
                    // happened above.
                    return true;
                }
            }

            //Return false
            return false;
        }
        //*********************************************************************************************************************************//

        //Pixel Detection for Rectangle Vs. an Object
        //**********************************************************************************************************************************************//
        public bool dynamicObjColDectX(Rectangle rect_Movingto, Unit unit, Vector2 movingDirection)
        {
            //Check against event objects (i.e. stationary object not controlled by an object grid)
            for (int i = 0; i < gamePlay.EventObjects.Count; i++)
            {
                //Check to see if the units new rectangle intersects one of these stationary objects (i.e. eventObj)
                if (rect_Movingto.Intersects(gamePlay.EventObjects[i].locationRect))
                {
                    // Event objects are tested first, one by one, and return as soon as one pixel
                    // collides.
                    if (DynamicObjectPixColRectX(rect_Movingto, gamePlay.EventObjects[i], movingDirection, unit))
                    {
                        return true;
                    }
                }
            }

            //Generate the bounds for the object grids
            int xStart = (int)(rect_Movingto.Left * GamePlay.objGridSizeIns) - 1;
            if (xStart < 0) { xStart = 0; }
            int yStart = (int)(rect_Movingto.Top * GamePlay.objGridSizeIns) - 1;
            if (yStart < 0) { yStart = 0; }
            // The cell range includes xEnd and yEnd, because the loops below use <=.
            int xEnd = (int)(rect_Movingto.Right * GamePlay.objGridSizeIns);
            int yEnd = (int)(rect_Movingto.Bottom * GamePlay.objGridSizeIns);

            //Check against destructable object grid
            for (int x = xStart; x <= xEnd; x++)
            {
                for (int y = yStart; y <= yEnd; y++)
                {
                    //Store the count to prevent multiple calls
                    int destructCount = gamePlay.DestructObjs[x, y].Count;
                    //Check against any destructable objects in the bounds
                    for (int i = 0; i < destructCount; i++)
                    {
                        if (rect_Movingto.Intersects(gamePlay.DestructObjs[x, y][i].collisionRect))
                        {
                            // Only an object that collides at pixel level triggers the attack and
                            // the blocking result.
                            if (DynamicObjectPixColRectX(rect_Movingto, gamePlay.DestructObjs[x, y][i], movingDirection, unit))
                            {
                                //If it was not a player colliding
                                if (!unit.isPlayer && unit.AIState != Unit.AIStates.onFire)
                                {
                                    //The unit is "attacking" the destructable object...
                                    if (((ObjectData)gamePlay.DestructObjs[x, y][i].objectData).objectType == ObjectData.ObjectType.Destruct || ((ObjectData)gamePlay.DestructObjs[x, y][i].objectData).objectType == ObjectData.ObjectType.Destruct)
                                    {
                                        //If the colliding unit was a boss (i.e. object should take more damage...)
                                        if (unit.isBoss)
                                        {
                                            // A unit with isBoss set is expected to be a Boss and
                                            // attacks with the boss damage rules.
                                            Boss boss = unit as Boss;
                                            boss.attackObject(gamePlay.elapsed, gamePlay.DestructObjs[x, y][i]);
                                        }
                                        //If the colliding unit was regular enemy, attack regularly...
                                        else
                                        {
                                            Enemy enemy = unit as Enemy;
                                            enemy.attackObject(gamePlay.elapsed, gamePlay.DestructObjs[x, y][i]);
                                        }
                                    }
                                }

                                // Returns true for any blocking destructible object, whether or
                                // not it was attacked.
                                return true;
                            }
                        }
                    }
                }
            }
            //Check against the scenery object grid (scenery objects are not destructable and will not count towards attacking or destruction)
            for (int x = xStart; x <= xEnd; x++)
            {
                for (int y = yStart; y <= yEnd; y++)
                {
                    //Store the count to prevent multiple calls
                    int scenCount = gamePlay.SceneryObjs[x, y].Count;
                    //Check against any scenery objects in the bounds
                    for (int i = 0; i < scenCount; i++)
                    {
                        //Check to see if the collision rectangles for each unit intersect
                        if (rect_Movingto.Intersects(gamePlay.SceneryObjs[x, y][i].collisionRect))
                        {
                            // Scenery only blocks movement and triggers no attack.
                            if (DynamicObjectPixColRectX(rect_Movingto, gamePlay.SceneryObjs[x, y][i], movingDirection, unit))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            //Return false if we did not collide with anything
            return false;
        }
        //**************************************************************************************************************************************************//
        //Pixel Detection for Rect vs. an Object
        //***********************************************************************************************************************************//
        public bool dynamicObjColDectY(Rectangle rect_Movingto, Unit unit, Vector2 movingDirection)
        {
            //Check against event objects (i.e. not controlled by the object grids or pooling)
            for (int i = 0; i < gamePlay.EventObjects.Count; i++)
            {
                //Check to see if the units new rectangle intersects one of these stationary objects (i.e. eventObj)
                if (rect_Movingto.Intersects(gamePlay.EventObjects[i].locationRect))
                {
                    if (DynamicObjectPixColRectY(rect_Movingto, gamePlay.EventObjects[i], movingDirection, unit))
                    {
                        return true;
                    }
                }
            }

            //Generate the bounds for the object grids
            int xStart = (int)(rect_Movingto.Left * GamePlay.objGridSizeIns) - 1;
            if (xStart < 0) { xStart = 0; }
            int yStart = (int)(rect_Movingto.Top * GamePlay.objGridSizeIns) - 1;
            if (yStart < 0) { yStart = 0; }
            int xEnd = (int)(rect_Movingto.Right * GamePlay.objGridSizeIns);
            int yEnd = (int)(rect_Movingto.Bottom * GamePlay.objGridSizeIns);

            //Check against destructable object grid
            for (int x = xStart; x <= xEnd; x++)
            {
                for (int y = yStart; y <= yEnd; y++)
                {
                    //Store the count to prevent multiple calls
                    int destructCount = gamePlay.DestructObjs[x, y].Count;
                    //Check against any destructable objects in the bounds
                    for (int i = 0; i < destructCount; i++)
                    {
                        if (rect_Movingto.Intersects(gamePlay.DestructObjs[x, y][i].collisionRect))
                        {
                            if (DynamicObjectPixColRectY(rect_Movingto, gamePlay.DestructObjs[x, y][i], movingDirection, unit))
                            {
                                //If it was not a player colliding
                                if (!unit.isPlayer && unit.AIState != Unit.AIStates.onFire)
                                {
                                    //The unit is "attacking" the destructable object...
                                    if (((ObjectData)gamePlay.DestructObjs[x, y][i].objectData).objectType == ObjectData.ObjectType.Destruct || ((ObjectData)gamePlay.DestructObjs[x, y][i].objectData).objectType == ObjectData.ObjectType.Destruct)
                                    {
                                        //If the colliding unit was a boss (i.e. object should take more damage...)
                                        if (unit.isBoss)
                                        {
                                            Boss boss = unit as Boss;
                                            boss.attackObject(gamePlay.elapsed, gamePlay.DestructObjs[x, y][i]);
                                        }
                                        //If the colliding unit was regular enemy, attack regularly...
                                        else
                                        {
                                            Enemy enemy = unit as Enemy;
                                            enemy.attackObject(gamePlay.elapsed, gamePlay.DestructObjs[x, y][i]);
                                        }
                                    }
                                }

                                return true;
                            }
                        }
                    }
                }
            }
            //Check against the scenery object grid (scenery objects are not destructable and will not count towards attacking or destruction)
            for (int x = xStart; x <= xEnd; x++)
            {
                for (int y = yStart; y <= yEnd; y++)
                {
                    //Store the count to prevent multiple calls
                    int scenCount = gamePlay.SceneryObjs[x, y].Count;
                    //Check against any scenery objects in the bounds
                    for (int i = 0; i < scenCount; i++)
                    {
                        //Check to see if the collision rectangles for each unit intersect
                        if (rect_Movingto.Intersects(gamePlay.SceneryObjs[x, y][i].collisionRect))
                        {
                            // Scenery only blocks movement and triggers no attack.
                            if (DynamicObjectPixColRectY(rect_Movingto, gamePlay.SceneryObjs[x, y][i], movingDirection, unit))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            //Return false if we did not collide with anything
            return false;
        }
        //***********************************************************************************************//

        //**************************************************************//
        //Does pixel wise col detection b/w the provided object and rect
        public bool DynamicObjectPixColRectX(Rectangle rect_Movingto, DynamicObject obj, Vector2 movingDirection, Unit unit)
        {
            //Declare variables for col checking from the provided rect and the current object. Will first move the objtoCheck colRect so that it starts at (0, 0)
            int rect_MovingtoStartingY = Math.Max(rect_Movingto.Top, obj.locationRect.Top) - obj.locationRect.Top;
            // The overlap of the rectangle and the object, in object-local pixels, so that 0,0 is
            // the object's top-left corner. For example, an object at Left 100 and a rectangle
            // from 90 to 120 give local x from 0 to 20.
            int rect_MovingtoMaxY = Math.Min(rect_Movingto.Bottom, obj.locationRect.Bottom) - obj.locationRect.Top;
            int rect_MovingtortingX = Math.Max(rect_Movingto.Left, obj.locationRect.Left) - obj.locationRect.Left;
            int rect_MovingtoMaxX = Math.Min(rect_Movingto.Right, obj.locationRect.Right) - obj.locationRect.Left;
            int BelowRowPixleIndex;

            //Set the colfinish variable so that we know the total number of columns we are checking against. 26 means the units feet can be colliding. 51 means only the top can be colliding un the units top
            int colFinish;
            // The collision byte must be above 26 for players and above 51 for every other unit,
            // so other units collide with fewer pixels of the same object.
            if (unit.isPlayer)
                colFinish = 26;
            else
                colFinish = 51;

            //Adjust the start and end pixels by the speed
            if (movingDirection.X < 0)
            {
                // A unit that is not MovingFast tests only its one-pixel leading column. A fast
                // unit tests the whole overlap, so it cannot skip past a thin object in one step.
                if (unit.MovingFast == false)
                    rect_MovingtoMaxX = rect_MovingtortingX + delta;
            }
            else
            {
                if (unit.MovingFast == false)
                    rect_MovingtortingX = rect_MovingtoMaxX - delta;
            }

            //Create aliases to the fields
            int WidthOfAnimFrames = obj.locationRect.Width;
            // Animation frames sit side by side in one texture row, so the current frame starts at
            // Width * Frame within each texture row.
            int BackAnimFrame = obj.backAnimation.Frame;
            int ColDataLength = obj.objTex.colData.Length;
            byte[] ColData = obj.objTex.colData;


            for (int x = rect_MovingtortingX; x < rect_MovingtoMaxX; x++)
            {
                for (int y = rect_MovingtoStartingY; y < rect_MovingtoMaxY; y++)
                {
                    //Find the below row pixle index to test
                    BelowRowPixleIndex = x + (WidthOfAnimFrames * BackAnimFrame) + (y * obj.backAnimation.myTexture.Width);
                    // An index outside the collision data is treated as empty rather than causing
                    // an error.
                    if (BelowRowPixleIndex >= 0 && BelowRowPixleIndex < ColDataLength)
                    {
                        if (ColData[BelowRowPixleIndex] > colFinish)
                        {
                            return true;
                        }
                    }
                }
            }
            
            return false;
        }
        //**********************************************************//

        //**************************************************************//
        //Does pixel wise col detection b/w the provided object and rect
        public bool DynamicObjectPixColRectY(Rectangle rect_Movingto, DynamicObject obj, Vector2 movingDirection, Unit unit)
        {
            //Declare variables for col checking from the provided rect and the current object. Will first move the objtoCheck colRect so that it starts at (0, 0)
            int rect_MovingtoStartingY = Math.Max(rect_Movingto.Top, obj.locationRect.Top) - obj.locationRect.Top;
            int rect_MovingtoMaxY = Math.Min(rect_Movingto.Bottom, obj.locationRect.Bottom) - obj.locationRect.Top;
            int rect_MovingtortingX = Math.Max(rect_Movingto.Left, obj.locationRect.Left) - obj.locationRect.Left;
            int rect_MovingtoMaxX = Math.Min(rect_Movingto.Right, obj.locationRect.Right) - obj.locationRect.Left;
            int BelowRowPixleIndex;

            //Set the colfinish variable so that we know the total number of rows we are checking against. 26 means the units feet can be colliding. 51 means only the top can be colliding un the units top
            int colFinish;
            // Same thresholds as in the X test: above 26 for players, above 51 for other units.
            if (unit.isPlayer)
                colFinish = 26;
            else
                colFinish = 51;

            //Adjust the start and end pixels by the speed
            if (movingDirection.Y < 0)
            {
                // A unit that is not MovingFast tests only its one-pixel leading row. A fast unit
                // tests the whole vertical overlap.
                if (unit.MovingFast == false)
                    rect_MovingtoMaxY = rect_MovingtoStartingY + delta;
            }
            else
            {
                if (unit.MovingFast == false)
                    rect_MovingtoStartingY = rect_MovingtoMaxY - delta;
            }

            //Create Aliases to the fields
            int WidthOfAnimFrames = obj.locationRect.Width;
            int BackAnimFrame = obj.backAnimation.Frame;
            int ColDataLength = obj.objTex.colData.Length;
            byte[] ColData = obj.objTex.colData;

            for (int x = rect_MovingtortingX; x < rect_MovingtoMaxX; x++)
            {
                for (int y = rect_MovingtoStartingY; y < rect_MovingtoMaxY; y++)
                {
                    //Find the below row pixle index to test
                    BelowRowPixleIndex = x + (WidthOfAnimFrames * BackAnimFrame) + (y * obj.backAnimation.myTexture.Width);
                    if (BelowRowPixleIndex >= 0 && BelowRowPixleIndex < ColDataLength)
                    {
                        if (ColData[BelowRowPixleIndex] > colFinish)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        //**********************************************************//
    }
}
