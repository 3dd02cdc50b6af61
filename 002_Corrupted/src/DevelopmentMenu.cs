/*
 * A debug options screen whose menu items switch two global flags on the game object, with labels
 * that follow each flag. Cancelling the menu closes this screen and re-enables the screen type it
 * was opened from. The class also holds handlers that write sample data through DataXMLWriter (an
 * empty tile table, a one-event test level and a player stats table) and one that deletes a pad's
 * saves through PlayerSaves. Each frame the menu is updated before the base screen, and it is
 * drawn after the title and before the base screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;

namespace Corrupted
{
    class DevelopmentMenu : GameScreen
    {
        /// <summary>
        /// Screen type handed in by the caller and stored once; the cancel handler re-enables it
        /// after this screen is removed.
        /// </summary>
        private Type type;

        Menu menu;

        public DevelopmentMenu(Game1 g1, Type tp)
            : base(g1)
        {
            type = tp;

            // The menu holds both toggles. AcceptAllPlayerInput is set so that its input is not
            // tied to one pad.
            menu = new MenuUpDown(game1);
            menu.AcceptAllPlayerInput = true;

            // The starting labels are fixed strings. Each toggle handler rewrites its own label
            // from the flag's new state on every press.
            menu.AddMenuItem("God Mode Off", new Vector2(200, 300), godModeToggle);
            menu.AddMenuItem("Events On", new Vector2(200, 330), NoEventsToggle);

            // Cancel (back) on the menu is the only way out of this screen.
            menu.cancelAction +=new EventHandler<EventArgs>(menu_cancelAction);
        }

        /// <summary>
        /// The sender is cast to MenuItem, so this handler must only be attached to menu items.
        /// Each press inverts game1.godMode and writes the resulting state into the item's label,
        /// for example true becomes false with the label "God Mode Off".
        /// </summary>
        private void godModeToggle(object sender, EventArgs e)
        {
            if (game1.godMode)
            {
                game1.godMode = false;
                ((MenuItem)sender).Text = "God Mode Off";
            }
            else
            {
                game1.godMode = true;
                ((MenuItem)sender).Text = "God Mode On";
            }
        }

        /// <summary>
        /// Same pattern with inverted wording: NoEvents true means events are disabled, so the
        /// label reads "Events Off" when the flag is set.
        /// </summary>
        private void NoEventsToggle(object sender, EventArgs e)
        {
            if (game1.NoEvents)
            {
                game1.NoEvents = false;
                ((MenuItem)sender).Text = "Events On";
            }
            else
            {
                game1.NoEvents = true;
                ((MenuItem)sender).Text = "Events Off";
            }
        }

        /// <summary>
        /// The screen removes itself from the game's state list first, then turns the stored type
        /// back on, so control returns to the screen that opened this menu.
        /// </summary>
        void menu_cancelAction(object sender, EventArgs e)
        {
            game1.RemoveState(this);
            game1.enableGameState(type);
        }

        /// <summary>
        /// The pad index comes from the pressed item, so only that player's save file is targeted.
        /// PlayerSaves.deleteSavedGames blocks until the storage selector completes.
        /// </summary>
        void deleteSavedGames(object sender, EventArgs e)
        {
            MenuItem i = (MenuItem)sender;
            PlayerSaves p = new PlayerSaves(game1);
            p.deleteSavedGames(i.playerIndex);
        }

        void createTileInfoFile(object sender, EventArgs e)
        {
            // The dictionary is left empty, so the written tile info holds no entries.
            Dictionary<int, TileInfo> tileDictionary = new Dictionary<int, TileInfo>();

            DataXMLWriter d = new DataXMLWriter();
            d.SaveTileInfoXML(game1, tileDictionary);
        }

        void createLevelXML(object sender, EventArgs e)
        {
            DataXMLWriter d = new DataXMLWriter();
            List<TileData> tileData = new List<TileData>();
            // Builds level 0 with two player starts and a single event. That event has one spawn
            // point sending 100 enemies of type 0 from a 60x60 area at (10,1300) toward a 100x100
            // goal at (1000,1200), with spawn times between 1 and 3. It also has one static enemy
            // at (400,900) and one event object with an empty rectangle at the origin. tileData is
            // an empty list.
            d.SaveLevelXML(game1, new LevelData {levelNumber = 0, 
                name = "Test", 
                playerStartLocation = new List<Vector2> {new Vector2(800,800), new Vector2(830,840) }, 
                levelEvents = new EventData { gameEvents = new List<EventData.GameEvent> {new EventData.GameEvent {
                    spawnPoints = new List<SpawnPointData> {new SpawnPointData{attackPlayers = true, enemyType = 0, goalLocation = new Rectangle(1000,1200,100,100), minSpawnTime = 1, maxSpawnTime=3, numberToSpawn = 100, spawnLocation = new Rectangle(10,1300,60,60), spawnPointType = SpawnPointData.SpawnPointType.SpawnedNumber, TimerInSeconds = 0 } },
                    staticEnemies = new List<StaticEnemyData> { new StaticEnemyData { location = new Vector2(400,900), enemyType = 0, eventNumber = 0 } }, 
                    eventTimer = 0,
                    eventObjects = new List<ObjectData> { new EventObjectData { texture = "Texture", collisionRectangle = new Rectangle(), location = new Vector2() } }                     
                } } },
                levelDescription = "Stop an onslaught of enemies from eaching the east side of the area", tileData = tileData });
        }

        void createPlayerStatsXML(object sender, EventArgs e)
        {
            DataXMLWriter d = new DataXMLWriter();
            // For every upgrade that has a Max field, its Costs and Effect arrays have exactly Max
            // entries, one per level. For example, Might_Damage_Max is 5 with costs 100, 300, 600,
            // 1200, 1600 and effects 10 to 50.
            PlayerStats player1 = new PlayerStats
            {
                Might_Effect_HP = new int[] { 10, 10, 10, 10, 20, 20, 20, 20, 20, 20, 30, 30, 30, 35, 40 },
                Might_Damage_Max = 5,
                Might_Damage_Costs = new int[] { 100, 300, 600, 1200, 1600 },
                Might_Damage_Effect = new int[] { 10, 20, 30, 40, 50 },
                Might_Defense_Max = 4,
                Might_Defense_Costs = new int[] { 200, 600, 1000, 1200 },
                Might_Defense_Effect_ReduceDamage = new int[] { 10, 20, 30, 40 },
                Might_Defense_Effect_ReduceKnockBack = new int[] { 10, 20, 30, 40 },
                Might_Defense_Effect_SpeedPenaltyReduction = new int[] { 10, 20, 30, 40 },
                Might_Combo_Max = 3,
                Might_Combo_Costs = new int[] { 600, 1200, 2000 },
                Might_AttackRange_Max = 3,
                Might_AttackRange_Costs = new int[] { 400, 800, 1200 },
                Might_AttackRange_Effect = new int[] { 5, 10, 15 },
                Ranged_Effect_Dodge = new int[] { 5, 5, 5, 5, 10, 10, 10, 10, 10, 10, 15, 15, 15, 15, 15, 20 },
                Ranged_Damage_Max = 5,
                Ranged_Damage_Costs = new int[] { 100, 300, 600, 1200, 1600 },
                Ranged_Damage_Effect = new int[] { 10, 20, 30, 40, 50 },
                Ranged_Arrows_Max = 3,
                Ranged_Arrows_Costs = new int[] { 600, 1200, 2000 },
                Ranged_MoveSpeed_Max = 5,
                Ranged_MoveSpeed_Costs = new int[] { 100, 300, 600, 1200, 1600 },
                Ranged_MoveSpeed_Effect = new int[] { 10, 20, 30, 40, 50 },
                Ranged_AttackMovement_Max = 3,
                Ranged_AttackMovement_Costs = new int[] { 400, 800, 1200 },
                Ranged_AttackMovement_Effect = new int[] { 20, 40, 60 },
                Enchancement_TotalPoints_Effect_PowerupDuration = new int[] { 10, 10, 10, 10, 20, 20, 20, 20, 20, 20, 30, 30, 30, 35, 40 },
                Enchancement_Fire_Max = 5,
                Enchancement_Fire_Costs = new int[] { 100, 300, 600, 1200, 1600 },
                Enchancement_Fire_Effects_CanCarry = new int[] { 0, 1, 1, 1, 2 },
                Enchancement_Fire_Effects_Chance = new int[] { 10, 20, 30, 40, 50 },
                Enchancement_Fire_Effects_Damage = new int[] { 10, 20, 30, 40, 50 },
                Enchancement_Fire_Effects_DropRate = new int[] { 10, 20, 30, 40, 50 },
                Enchancement_Fire_Effects_Duration = new int[] { 10, 20, 30, 40, 50 },
                Enchancement_Ice_Max = 5,
                Enchancement_Ice_Costs = new int[] { 100, 300, 600, 1200, 1600 },
                Enchancement_Ice_Effects_CanCarry = new int[] { 0, 1, 1, 1, 2 },
                Enchancement_Ice_Effects_DropRate = new int[] { 10, 20, 30, 40, 50 },
                Enchancement_Ice_Effects_Freezing_Chance = new int[] { 10, 20, 30, 40, 50 },
                Enchancement_Ice_Effects_Freezing_Duration = new int[] { 10, 20, 30, 40, 50 },
                Enchancement_Ice_Effects_Slowing_Duration = new int[] { 10, 20, 30, 40, 50 },
                Enchancement_Ice_Effects_Slowing_Rate = new int[] { 10, 20, 30, 40, 50 },
                Enchantment_Leadership_Max = 5,
                Enchantment_Leadership_Costs = new int[] { 100, 300, 600, 1200, 1600},
                Enchantment_Leadership_Effects_Duration = new int[] { 10, 20, 30, 40, 50 },
                Enchantment_Leadership_Effects_Radius = new int[] { 10, 20, 30, 40, 50 }

            };
            d.SavePlayerStatsXML(game1, player1);
        }

        public override void update(GameTime gametime)
        {
            
            // The menu reads input before the base screen updates.
            menu.update(gametime);

            base.update(gametime);

        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // font is not declared here and comes from the base screen. The title is drawn first,
            // so the menu and anything the base draws sit on top of it.
            spriteBatch.DrawString(font, "Options Screen", new Vector2(600, 80), Color.White);

            menu.draw(spriteBatch, font, Color.Red);

            base.draw(spriteBatch);
        }
    }
}
