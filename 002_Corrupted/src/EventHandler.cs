/*
 * Runs a level's list of scripted events one at a time. AddEventItems sets up what the event at
 * currentEvent needs: cutscene objects and actors, bosses, spawners, static enemies, timers, the
 * camera lock area and placed objects. update checks each frame whether that event's goal is met,
 * and nextEvent tidies up, advances currentEvent and calls AddEventItems again. The constructor
 * stores itself in gamePlay.eventHandler and sets up event 0, so it must run before update. When
 * the list runs out, levels that do not loop are marked Success, while Survive and StopWaves
 * levels restart at event 1 with stronger enemy types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using MyDataTypes;


namespace Corrupted
{
    public class EventHandler
    {
        private GamePlay gamePlay;
        /// <summary>
        /// Starts at 1 and goes up by one each time a Survive level wraps its event list back to
        /// event 1.
        /// </summary>
        public int ArenaRoundNumber = 1;
        public EventData eventData;
        public List<EnemySpawner> enemySpawner = new List<EnemySpawner>();
        private List<GameObject> eventObjects = new List<GameObject>();

        /// <summary>
        /// Loaded from the event's eventTimer only for Time and TimeFail events, then counted down
        /// by elapsed. Reaching zero advances a Time event but fails a TimeFail event.
        /// </summary>
        public float eventTimer;
        private bool destroyOldEventObjects;
        /// <summary>
        /// Index into eventData.gameEvents. update treats an index at or past the end of the list
        /// as level success.
        /// </summary>
        public int currentEvent = 0;
        public EventData.KeyEvent currentEventType;
        /// <summary>
        /// Compared against the event's maxEnemiesToReachGoal during StopRush events. This class
        /// only reads it.
        /// </summary>
        public int enemyThatReachedGoal = 0;
        /// <summary>
        /// Starts as the level's CameraArea. AddEventItems swaps it for each event, using either
        /// the event's own lockedtoArea or a fresh copy of CameraArea.
        /// </summary>
        public Rectangle lockedtoArea;

        public bool showHand = false;
        private AnimatedTexture Hand;
        /// <summary>
        /// Shared by two things: it counts down the area-number display (set to 2.5) and how long
        /// the hand stays up (reset to 4.5 when the hand is hidden).
        /// </summary>
        private float handTimer = 2.5f;

        //CUTSCEEN INFORMATION
        public CutScene cutScene;
        /// <summary>
        /// Index of the cutscene step being played in the current event's cutsenceData.events.
        /// Setting it to the step count ends the cutscene on the same frame.
        /// </summary>
        public int CSIndex;
        /// <summary>
        /// Once a Back press sets it, it stays true across back-to-back cutscene events, so a chain
        /// of cutscenes is skipped together. AddEventItems clears it when the event before the
        /// current one is not a cutscene.
        /// </summary>
        private bool CSskipped = false;

        //VISUAL AIDS IN GAME
        public bool showEnemyPointers = false;
        public bool showPDPointers = false;
        public bool showEDPointers = false;
        public bool showLocPointer = false;
        public bool displayAreaNumber;

        //ARENA INFORMATION
        public float ArenaTimer = 0;
        /// <summary>
        /// True only for Survive levels. It makes the event list loop and shows the area number
        /// again at every new event.
        /// </summary>
        private bool IsArena;


        /// <summary>
        /// levelData must already be loaded on the GamePlay, and eventData must hold at least one
        /// event, because event 0 is read straight away.
        /// </summary>
        public EventHandler(GamePlay _gamePlay, EventData _eventData)
        {
            gamePlay = _gamePlay;
            eventData = _eventData;

            gamePlay.eventHandler = this;
            lockedtoArea = gamePlay.levelData.CameraArea;

            //LOAD HAND SPRITE
            Hand = new AnimatedTexture(new Vector2(ComContent.hand.Width / 2, ComContent.hand.Height) / 2, 0.0f, 1.0f, 0.0f);
            // The first constructor argument works out to (Width / 4, Height / 2), so a 128x64
            // hand texture gives (32, 32).
            Hand.Load(ComContent.hand, 2, 4);

            //CUTSCENE LOADING
            cutScene = new CutScene(gamePlay);

            AddEventItems();
            // Read after AddEventItems because, when NoEvents is set, AddEventItems rewrites event
            // 0 into a Location event, and this picks up the changed type.
            currentEventType = eventData.gameEvents[currentEvent].keyEvent;


            // Survive levels show the area number for 2.5 seconds from the start. update counts it
            // down.
            if (gamePlay.levelData.levelMode == LevelData.LevelMode.Survive)
            {
                IsArena = true;
                displayAreaNumber = true;
                handTimer = 2.5f;
            }

        }

        /// <summary>
        /// Builds the world state for eventData.gameEvents[currentEvent]. It runs once from the
        /// constructor and then from nextEvent each time currentEvent has been advanced, including
        /// after a looping level wraps.
        /// </summary>
        private void AddEventItems()
        {

            // Only on level 0 at event index 3, every active player's superAttackMutliper is set
            // to 1. currentEvent is read through gamePlay.eventHandler, which the constructor
            // pointed at this instance.
            if (gamePlay.levelData.levelNumber == 0 && gamePlay.eventHandler.currentEvent == 3)
            {
                for (int n = 0; n < gamePlay.ActivePlayers.Count; n++)
                {
                    gamePlay.ActivePlayers[n].superAttackMutliper = 1;
                }
            }

            // When game1.NoEvents is set, the else branch below is taken instead. No cutscene,
            // timer, boss, spawner, static enemy or lock area is set up for the event.
            if (!gamePlay.game1.NoEvents)
            {
                if (eventData.gameEvents[currentEvent].keyEvent == EventData.KeyEvent.Cutscene)
                {
                    // The song changes when a cutscene leads straight into a Boss event. The
                    // bounds check keeps the last event in the list from reading past the end.
                    if (currentEvent + 1 < eventData.gameEvents.Count && eventData.gameEvents[currentEvent + 1].keyEvent == EventData.KeyEvent.Boss)
                    {
                        gamePlay.ChangeSong();
                    }
                    cutScene.LoadContent();

                    // Leftover arrows, fire and ice particles, soul, health and gold effects are
                    // cleared before the cutscene starts. Each group is checked for null first,
                    // and the fire and ice effects are cleared only when arrows exists.
                    if (gamePlay.arrows != null)
                    {
                        gamePlay.arrows.ArrowList.Clear();
                        gamePlay.firePartEffect.ClearParticles();
                        gamePlay.icePartEffect.ClearParticles();
                    }

                    if (gamePlay.SoulEffect != null)
                    {
                        for (int n = 0; n < gamePlay.SoulEffect.Length; n++)
                        {
                            gamePlay.SoulEffect[n].ClearItems();
                        }
                    }

                    if (gamePlay.HPEffect != null)
                    {
                        gamePlay.HPEffect.ClearParticles();
                    }

                    if (gamePlay.goldPartEffect != null)
                    {
                        for (int n = 0; n < gamePlay.goldPartEffect.Length; n++)
                        {
                            gamePlay.goldPartEffect[n].ClearItems();
                        }
                    }

                    // Puts every player into a neutral state for the cutscene: moving, no
                    // vibration, idle animation, default move speed, no focus ring or reticle, and
                    // the slam effect paused and reset. A player at 0 HP or below comes back with
                    // 5 HP.
                    for (int n = 0; n < gamePlay.ActivePlayers.Count; n++)
                    {
                        gamePlay.ActivePlayers[n].unitState = PlayerUnit.UnitState.Moving;
                        GamePad.SetVibration(gamePlay.ActivePlayers[n].playerIndex, 0, 0);
                        if (gamePlay.ActivePlayers[n].HP <= 0)
                        {
                            gamePlay.ActivePlayers[n].HP = 5;
                        }
                        gamePlay.ActivePlayers[n].currentAnimation = gamePlay.ActivePlayers[n].currentIdleAnimation;
                        gamePlay.ActivePlayers[n].overrideMovementAnimations = false;
                        gamePlay.ActivePlayers[n].moveSpeed = gamePlay.ActivePlayers[n].playerData.getMoveSpeed();
                        gamePlay.ActivePlayers[n].showFocusRing = false;
                        gamePlay.ActivePlayers[n].showTargetingRectical = false;
                        gamePlay.ActivePlayers[n].slamEffect.Pause();
                        gamePlay.ActivePlayers[n].slamEffect.Reset();
                    }
                    if (CSskipped)
                    {
                        if (eventData.gameEvents[currentEvent - 1].keyEvent != EventData.KeyEvent.Cutscene)
                        {
                            CSskipped = false;
                        }
                    }


                    // The cutscene starts from step events[0], which supplies the camera target
                    // and zoom and the starting pose of every object and actor. An empty events
                    // list would throw here.
                    gamePlay.levelState = GamePlay.LevelState.Cutscene;
                    CutsceneData tempCSData = eventData.gameEvents[currentEvent].cutsenceData;
                    CutsceneEvent tempEvent = eventData.gameEvents[currentEvent].cutsenceData.events[0];


                    gamePlay.camera.cameraMode = Camera.CameraMode.ViewLocation;
                    gamePlay.camera.ViewLocation(tempEvent.cameraData.Location);
                    gamePlay.camera.changeZoomTo = tempEvent.cameraData.zoom;
                    gamePlay.camera.isMoving = true;
                    cutScene.setCameraLocation = false;

                    // Each cutscene object's int key also indexes the first step's location,
                    // rotation, scale, hide, blink, spin and animation tables. Every key in
                    // Objects therefore needs an entry in each of those tables.
                    foreach (KeyValuePair<int, CSObjectData> temp in tempCSData.Objects)
                    {
                        gamePlay.csObjects.Add(new CSObject(gamePlay, temp.Value));
                        gamePlay.csObjects.Last().UpdateAnimationLocation(tempEvent.objectLocation[temp.Key]);
                        gamePlay.csObjects.Last().UpdateAnimationRotation(tempEvent.objectRotation[temp.Key]);
                        gamePlay.csObjects.Last().UpdateAnimationScale(tempEvent.objectScale[temp.Key]);
                        gamePlay.csObjects.Last().hide = tempEvent.objectHide[temp.Key];
                        gamePlay.csObjects.Last().blink = tempEvent.objectBlink[temp.Key];
                        gamePlay.csObjects.Last().spin = tempEvent.objectSpin[temp.Key];
                        gamePlay.csObjects.Last().AnimationState(tempEvent.objectPlayAnimation[temp.Key]);
                    }



                    // actors maps an actor key to an index into gamePlay.EnemiesTypes. Actors are
                    // built as Enemy instances but kept in gamePlay.Actors rather than Enemies.
                    // When the cutscene ends, update moves every actor that is not hidden into
                    // Enemies.
                    foreach (KeyValuePair<int, int> temp in tempCSData.actors)
                    {
                        gamePlay.Actors.Add(new Enemy(gamePlay.EnemiesTypes[temp.Value], tempEvent.actorLocation[temp.Key], new Enemy.Target(tempEvent.actorLocation[temp.Key]), gamePlay, Unit.AIStates.AttackPlayer, DropType.Nothing));
                        gamePlay.Actors.Last().currentAnimation.Rotation = tempEvent.actorRotation[temp.Key];
                        gamePlay.Actors.Last().Hide = tempEvent.ActorHide[temp.Key];
                        gamePlay.Actors.Last().Key = temp.Key;
                    }
                }

                // Only timed events load the countdown. For other event types eventTimer keeps
                // whatever value it last had.
                if (eventData.gameEvents[currentEvent].keyEvent == EventData.KeyEvent.Time || eventData.gameEvents[currentEvent].keyEvent == EventData.KeyEvent.TimeFail)
                {
                    eventTimer = eventData.gameEvents[currentEvent].eventTimer;
                }
                // One Boss is created per bossData entry. The Boss event completes once both
                // bosses and Enemies are empty.
                if (eventData.gameEvents[currentEvent].keyEvent == EventData.KeyEvent.Boss)
                {
                    for (int n = 0; n < eventData.gameEvents[currentEvent].bossData.Count; n++)
                    {
                        gamePlay.bosses.Add(new Boss(eventData.gameEvents[currentEvent].bossData[n], gamePlay));
                    }
                }

                // Reset for every event, not just cutscenes, so each cutscene event starts from
                // step 0.
                CSIndex = 0;
                // Spawners are appended to the existing list. Earlier spawners stay alive unless
                // the event that just ended had destroyOldSpawns set.
                if (eventData.gameEvents[currentEvent].spawnPoints != null)
                {
                    foreach (SpawnPointData spawn in eventData.gameEvents[currentEvent].spawnPoints)
                    {
                        enemySpawner.Add(new EnemySpawner(gamePlay, spawn));
                    }
                }

                if (eventData.gameEvents[currentEvent].staticEnemies != null)
                {
                    foreach (StaticEnemyData enemy in eventData.gameEvents[currentEvent].staticEnemies)
                    {
                        Unit.AIStates aiState;
                        Enemy.Target target;
                        // Attack targets a random active player (Next(Count) gives an index from 0
                        // to Count - 1). Patrol heads first for PatrolPath[0]. Any other setting
                        // waits at the spawn location.
                        switch (enemy.setting)
                        {
                            case StaticEnemyData.Setting.Attack:
                                aiState = Unit.AIStates.AttackPlayer;
                                target = new Enemy.Target(gamePlay.ActivePlayers[gamePlay.random.Next(gamePlay.ActivePlayers.Count)]);
                                break;
                            case StaticEnemyData.Setting.Patrol:
                                aiState = Unit.AIStates.Patrol;
                                target = new Enemy.Target(enemy.PatrolPath[0]);
                                break;
                            default:  //WAIT
                                aiState = Unit.AIStates.Wait;
                                target = new Enemy.Target(enemy.location);
                                break;
                        }

                        gamePlay.Enemies.Add(new Enemy(gamePlay.EnemiesTypes[enemy.enemyType], enemy.location, target, gamePlay, aiState, enemy.dropType));
                        gamePlay.Enemies.Last().currentAnimation.Rotation = enemy.rotation;
                        // The patrol path is attached after construction, so the enemy starts
                        // toward PatrolPath[0] and then follows the full path.
                        if (enemy.setting == StaticEnemyData.Setting.Patrol)
                        {
                            gamePlay.Enemies.Last().PatrolPath = enemy.PatrolPath;
                        }

                    }
                }

                // A locked event confines the camera to the event's rectangle. Otherwise the lock
                // goes back to the level's CameraArea, and the camera is told to move when the
                // previous event was locked, so it can pan out of the old area.
                if (eventData.gameEvents[currentEvent].isLockedtoArea && !gamePlay.game1.NoEvents)
                {

                    lockedtoArea = eventData.gameEvents[currentEvent].lockedtoArea;
                    gamePlay.camera.isMoving = true;
                }
                else
                {
                    if (currentEvent > 0 && eventData.gameEvents[currentEvent - 1].isLockedtoArea)
                    {
                        gamePlay.camera.isMoving = true;
                    }
                    lockedtoArea = new Rectangle(gamePlay.levelData.CameraArea.X, gamePlay.levelData.CameraArea.Y, gamePlay.levelData.CameraArea.Width, gamePlay.levelData.CameraArea.Height);
                }
            }
            else
            {
                // The event is read into tempData, edited and stored back at the same index. From
                // then on, update and nextEvent see a Location event with an empty rectangle, and
                // the camera follows the players.
                EventData.GameEvent tempData = eventData.gameEvents[currentEvent];
                tempData.keyEvent = EventData.KeyEvent.Location;
                tempData.location = new Rectangle();
                eventData.gameEvents[currentEvent] = tempData;
                gamePlay.camera.isMoving = false;
                gamePlay.camera.cameraMode = Camera.CameraMode.ViewPlayers;
                for (int n = 0; n < gamePlay.ActivePlayers.Count; n++)
                {
                    gamePlay.ActivePlayers[n].Hide = false;
                }
            }


            // Placed objects are created whether or not NoEvents is set. Each one lowers the
            // static draw layers LayerDynObjBack and LayerDynObjFore by 0.00001, so later objects
            // get slightly lower layer values; three objects lower each layer by 0.00003.
            if (eventData.gameEvents[currentEvent].eventObjects != null)
            {
                foreach (ObjectData tempObjData in eventData.gameEvents[currentEvent].eventObjects)
                {
                    GamePlay.LayerDynObjBack -= 0.00001f;
                    GamePlay.LayerDynObjFore -= 0.00001f;

                    // These are independent ifs, not else-ifs. Event, cash and destructible data
                    // are matched on their exact runtime type, while powerup, scenery and event
                    // objects are matched on objectType, so every object is tested against every
                    // branch.
                    if (tempObjData.GetType() == typeof(EventObjectData))
                    {
                        gamePlay.EventObjects.Add(new EventObject(gamePlay, (EventObjectData)tempObjData));
                    }
                    if (tempObjData.GetType() == typeof(CashObjectData))
                    {
                        gamePlay.droppedCash.Add(new Cash(gamePlay, (CashObjectData)tempObjData));
                    }
                    if (tempObjData.objectType == ObjectData.ObjectType.Powerup)
                    {
                        gamePlay.droppedPowerUps.Add(new Powerup(gamePlay, (PowerupObjectData)tempObjData));
                    }
                    if (tempObjData.GetType() == typeof(DestructObjectData))
                    {
                        // Destructible and scenery objects go into a grid of lists. The cell is
                        // the location divided by GamePlay.objGridSize and truncated, so with a
                        // grid size of 256 an object at (700, 300) lands in cell [2, 1].
                        int x = (int)(tempObjData.location.X / GamePlay.objGridSize);
                        int y = (int)(tempObjData.location.Y / GamePlay.objGridSize);
                        gamePlay.DestructObjs[x, y].Add(new DestructObj(gamePlay, (DestructObjectData)tempObjData));
                    }
                    if (tempObjData.objectType == ObjectData.ObjectType.Scenary)
                    {
                        int x = (int)(tempObjData.location.X / GamePlay.objGridSize);
                        int y = (int)(tempObjData.location.Y / GamePlay.objGridSize);
                        gamePlay.SceneryObjs[x, y].Add(new Scenery(gamePlay, (DynamicObjectData)tempObjData));
                    }

                    if (tempObjData.objectType == ObjectData.ObjectType.Event)
                    {
                        gamePlay.EventObjects.Add(new EventObject(gamePlay, (DynamicObjectData)tempObjData));
                    }
                }
                // Set only when the event has placed objects; otherwise the value from an earlier
                // event stays.
                destroyOldEventObjects = eventData.gameEvents[currentEvent].destroyOldObjects;
            }

        }

        /// <summary>
        /// Called every frame with the elapsed time. It advances timers and spawners, then runs the
        /// completion check for the current event's keyEvent. A met goal calls nextEvent, which
        /// changes currentEvent and sets up the next event within the same call.
        /// </summary>
        public void update(float elapsed)
        {
            //Arena Timer update.
            if (gamePlay.levelData.levelMode == LevelData.LevelMode.StopWaves)
            {
                // Counts up only in StopWaves mode. Survive levels never advance it here.
                ArenaTimer += elapsed;
            }

            // The area-number display and the hand share handTimer. While the number is showing it
            // counts down here, and the hand block below can count it down again in the same
            // frame.
            if (displayAreaNumber)
            {
                handTimer -= elapsed;
                if (handTimer < 0)
                {
                    displayAreaNumber = false;
                }
            }

            // Reached when the last event finished on a level that does not loop. Success is set
            // every frame and nothing else runs.
            if (currentEvent >= eventData.gameEvents.Count)
            {
                gamePlay.levelState = GamePlay.LevelState.Success;
                return;
            }


            // The hand animates only once the camera has stopped. When its timer runs out it is
            // hidden and reset to 4.5, except during Location events, where it stays up until
            // nextEvent or the players reaching the area hides it.
            if (showHand && !gamePlay.camera.isMoving)
            {
                Hand.UpdateFrame(elapsed);
                handTimer -= elapsed;
                if (handTimer < 0)
                {
                    if (eventData.gameEvents[currentEvent].keyEvent != EventData.KeyEvent.Location) // Added To Keep The Hand Up For Triggers.
                    {
                        handTimer = 4.5f;
                        showHand = false;
                    }
                }
            }

            // Iterating from the end keeps indices valid if a spawner's update removes entries
            // from enemySpawner.
            for (int n = (enemySpawner.Count - 1); n >= 0; n--)
            {
                enemySpawner[n].update(elapsed);
            }

            switch (eventData.gameEvents[currentEvent].keyEvent)
            {
                case EventData.KeyEvent.EnemySpawns:
                    // Completes once every spawner is gone and no enemy is left. Pointers turn on
                    // after spawning ends with fewer than 6 enemies left, for example 5.
                    if (enemySpawner.Count == 0 && gamePlay.Enemies.Count == 0)
                    {

                        enemySpawner.Clear();
                        nextEvent();
                    }
                    if (enemySpawner.Count == 0 && gamePlay.Enemies.Count < 6)
                    {
                        showEnemyPointers = true;
                    }
                    break;

                case EventData.KeyEvent.StaticEnemys:
                    if (gamePlay.Enemies.Count == 0)
                    {
                        nextEvent();
                    }
                    if (gamePlay.Enemies.Count < 6)
                    {
                        showEnemyPointers = true;
                    }
                    break;
                case EventData.KeyEvent.PlayerObject:
                    // Adds up the positive HP of every PlayerDestruct object in the whole grid,
                    // and the event completes when that sum is 0 or less. For example, objects at
                    // HP 3 and 0 give 3 and keep it running; a grid with none completes at once.
                    // TotalDestObjs counts destructible objects of every type, and pointers show
                    // when fewer than 4 exist.
                    int count = 0;
                    int TotalDestObjs = 0;
                    int DestObjsGridWidth = gamePlay.DestructObjs.GetLength(0);
                    int DestObjsGridHeight = gamePlay.DestructObjs.GetLength(1);

                    for (int x = 0; x < DestObjsGridWidth; x++)
                    {
                        for (int y = 0; y < DestObjsGridHeight; y++)
                        {
                            int tempCount = gamePlay.DestructObjs[x, y].Count;
                            TotalDestObjs += tempCount;

                            for (int k = 0; k < tempCount; k++)
                            {
                                if (gamePlay.DestructObjs[x, y][k].objectData.objectType == ObjectData.ObjectType.PlayerDestruct)
                                {
                                    if (gamePlay.DestructObjs[x, y][k].HP > 0)
                                    {
                                        count += gamePlay.DestructObjs[x, y][k].HP;
                                    }
                                }
                            }
                        }
                    }
                    if (TotalDestObjs < 4)
                    {
                        showPDPointers = true;
                    }

                    if (count <= 0)
                    {
                        nextEvent();
                        break;
                    }
                    break;

                case EventData.KeyEvent.Location:
                    // Every player's collision rectangle must lie fully inside the event
                    // rectangle, so one player outside keeps the event running. With no active
                    // players, inRect stays true and the event completes.
                    bool inRect = true;
                    for (int n = 0; n < gamePlay.ActivePlayers.Count; n++)
                    {
                        if (eventData.gameEvents[currentEvent].location.Contains(gamePlay.ActivePlayers[n].collisionRectangle) == false)
                        {
                            inRect = false;
                            break;
                        }
                    }
                    if (inRect)
                    {
                        nextEvent();
                        break;
                    }
                    break;
                case EventData.KeyEvent.Time:
                    // Completes the first frame the countdown reaches zero or below.
                    eventTimer -= elapsed;
                    if (eventTimer <= 0)
                    {
                        nextEvent();
                        break;
                    }
                    break;
                case EventData.KeyEvent.StopRush:
                    // Failure is checked before completion, so hitting the goal limit on the same
                    // frame the last wave ends still fails. In StopWaves mode the enemies still
                    // alive do not matter; only the spawners must be gone.
                    if (enemyThatReachedGoal >= eventData.gameEvents[currentEvent].maxEnemiesToReachGoal)
                    {
                        gamePlay.levelState = GamePlay.LevelState.Failed;
                        break;
                    }
                    if ((gamePlay.Enemies.Count == 0 || gamePlay.levelData.levelMode == LevelData.LevelMode.StopWaves) && enemySpawner.Count == 0)
                    {
                        nextEvent();
                        break;
                    }

                    break;
                case EventData.KeyEvent.Boss:
                    // Pointers show only after every boss is down and enemies remain. The event
                    // completes when both lists are empty.
                    if (gamePlay.bosses.Count == 0 && gamePlay.Enemies.Count == 0)
                    {
                        nextEvent();
                    }
                    if (gamePlay.bosses.Count == 0 && gamePlay.Enemies.Count > 0)
                    {
                        showEnemyPointers = true;
                    }
                    break;

                case EventData.KeyEvent.Cutscene:
                    //WAIT FOR 'BACK' BUTTON PRESSED TO SKIP
                    if (gamePlay.game1.inputOne[0].wasButtonPressed(Buttons.Back) ||
                        gamePlay.game1.inputOne[1].wasButtonPressed(Buttons.Back) ||
                        gamePlay.game1.inputOne[2].wasButtonPressed(Buttons.Back) ||
                        gamePlay.game1.inputOne[3].wasButtonPressed(Buttons.Back) ||
                        CSskipped == true)
                    {
                        // A skip works on every level except level 11 from event index 2 onward.
                        // It jumps CSIndex to the step count and passes the last step to
                        // cutScene.Skipped. Because CSskipped stays true, a following cutscene
                        // event skips itself on its first frame.
                        if (gamePlay.levelData.levelNumber != 11 || currentEvent < 2)
                        {
                            CSIndex = eventData.gameEvents[currentEvent].cutsenceData.events.Count;
                            cutScene.Skipped(eventData.gameEvents[currentEvent].cutsenceData.events[CSIndex - 1]);
                            CSskipped = true;
                        }
                    }

                    // A cutscene ends when every step has played or it was skipped. If the next
                    // event is also a cutscene, the camera mode, level state and cutScene content
                    // are left as they are. Otherwise play resumes and the content is unloaded. In
                    // both cases, visible actors become enemies and the cutscene lists are
                    // emptied.
                    if (CSIndex == eventData.gameEvents[currentEvent].cutsenceData.events.Count || CSskipped == true)
                    {
                        if ((currentEvent + 1 < eventData.gameEvents.Count) && (eventData.gameEvents[currentEvent + 1].keyEvent != EventData.KeyEvent.Cutscene))
                        {
                            gamePlay.camera.cameraMode = Camera.CameraMode.ViewPlayers;
                            gamePlay.levelState = GamePlay.LevelState.Playing;

                            for (int n = 0; n < gamePlay.Actors.Count; n++)
                            {
                                if (!gamePlay.Actors[n].Hide)
                                {
                                    gamePlay.Enemies.Add(gamePlay.Actors[n]);
                                }
                            }

                            cutScene.UnloadContent();
                        }
                        else
                        {
                            for (int n = 0; n < gamePlay.Actors.Count; n++)
                            {
                                if (!gamePlay.Actors[n].Hide)
                                {
                                    gamePlay.Enemies.Add(gamePlay.Actors[n]);
                                }
                            }
                        }
                        gamePlay.Actors.Clear();
                        gamePlay.csObjects.Clear();
                        for (int n = 0; n < gamePlay.ActivePlayers.Count; n++)
                        {
                            gamePlay.ActivePlayers[n].Hide = false;
                        }
                        gamePlay.camera.isMoving = true;

                        nextEvent();
                        break;
                    }
                    // cutScene.update returns true when the current step is done. The next frame
                    // then plays the following step, starting from the SetActors stage.
                    if (cutScene.update(eventData.gameEvents[currentEvent].cutsenceData.events[CSIndex], elapsed))
                    {
                        cutScene.stage = CutScene.Stage.SetActors;
                        CSIndex++;
                        break;
                    }

                    break;

                case EventData.KeyEvent.TimeFail:
                    // The sub-goal named by timeFail is checked first, then the countdown runs.
                    // Running out of time sets Failed instead of advancing.
                    switch (eventData.gameEvents[currentEvent].timeFail)
                    {
                        case EventData.TimeFail.StaticEnemys:
                            if (gamePlay.Enemies.Count < 5)
                            {
                                showEnemyPointers = true;
                            }

                            if (gamePlay.Enemies.Count == 0)
                            {
                                nextEvent();
                            }
                            break;
                        case EventData.TimeFail.Location:

                            // Unlike a Location event, one player whose rectangle touches the area
                            // (Intersects) is enough. The break leaves only the player loop.
                            for (int n = 0; n < gamePlay.ActivePlayers.Count; n++)
                            {
                                if (gamePlay.ActivePlayers[n].collisionRectangle.Intersects(eventData.gameEvents[currentEvent].location))
                                {
                                    nextEvent();
                                    break;
                                }
                            }
                            break;

                        case EventData.TimeFail.PlayerObject:
                            // countObjs counts PlayerDestruct objects at any HP, whereas
                            // TotalDestObjs in PlayerObject counts every destructible. Pointers
                            // show when fewer than 3 remain.
                            count = 0;
                            int countObjs = 0;
                            DestObjsGridWidth = gamePlay.DestructObjs.GetLength(0);
                            DestObjsGridHeight = gamePlay.DestructObjs.GetLength(1);

                            for (int x = 0; x < DestObjsGridWidth; x++)
                            {
                                for (int y = 0; y < DestObjsGridHeight; y++)
                                {
                                    int tempCount = gamePlay.DestructObjs[x, y].Count;
                                    for (int k = 0; k < tempCount; k++)
                                    {
                                        if (gamePlay.DestructObjs[x, y][k].objectData.objectType == ObjectData.ObjectType.PlayerDestruct)
                                        {
                                            // As in CLEARDESTRUCTOBJECTS, only HP above zero is
                                            // added, so a negative HP cannot cancel out a live portal.
                                            if (gamePlay.DestructObjs[x, y][k].HP > 0)
                                                count += gamePlay.DestructObjs[x, y][k].HP;
                                            countObjs++;
                                        }
                                    }
                                }
                            }
                            if (countObjs < 3)
                            {
                                showPDPointers = true;
                            }

                            if (count <= 0)
                            {
                                nextEvent();
                                break;
                            }

                            break;

                    }


                    eventTimer -= elapsed;
                    if (eventTimer <= 0)
                    {
                        gamePlay.levelState = GamePlay.LevelState.Failed;
                        break;
                    }
                    break;

                case EventData.KeyEvent.FillCorruption:
                    for (int n = 0; n < gamePlay.ActivePlayers.Count; n++)
                    {
                        // Fill events are instant: they apply to every active player and complete
                        // on the same frame they are checked.
                        gamePlay.ActivePlayers[n].Corruption = gamePlay.ActivePlayers[n].CorruptionMax;
                    }
                    nextEvent();

                    break;
                case EventData.KeyEvent.FillSuper:

                    for (int n = 0; n < gamePlay.ActivePlayers.Count; n++)
                    {
                        gamePlay.ActivePlayers[n].superAttackCounter = PlayerUnit.superAttackCounterMax;
                    }


                    nextEvent();

                    break;
            }

        }

        /// <summary>
        /// Ends the current event and starts the next one. The steps that read the finished event's
        /// flags (hand, destroyOldSpawns, destroyOldObjects, showHand) must run before currentEvent
        /// is incremented. The pointer flags are then reset, and AddEventItems runs for the new
        /// index.
        /// </summary>
        private void nextEvent()
        {

            if (showHand && eventData.gameEvents[currentEvent].keyEvent == EventData.KeyEvent.Location)
                {
                    showHand = false;
                    handTimer = 4.5f;
                }

            // Spawners from the finished event are removed before AddEventItems adds the next
            // event's spawners.
            if (eventData.gameEvents[currentEvent].destroyOldSpawns)
            {
                enemySpawner.Clear();
            }
            if (eventData.gameEvents[currentEvent].destroyOldObjects)
            {
                eventObjects.Clear();
            }

            // The hand is raised using the event being finished. Draw later reads HandLocation
            // from currentEvent - 1 so that location matches this rotation.
            if (eventData.gameEvents[currentEvent].showHand)
            {
                showHand = true;
                Hand.Rotation = eventData.gameEvents[currentEvent].HandRotation;
            }

            // Every EventObject still marked triggerable is activated when an event ends. Its flag
            // is then cleared, so it fires only once.
            foreach (EventObject item in gamePlay.EventObjects)
            {
                if (item.triggerable)
                {
                    item.activate();
                    item.triggerable = false;
                }

            }

            // In Survive levels every new event shows the area number again for 2.5 seconds.
            if (IsArena)
            {
                displayAreaNumber = true;
                handTimer = 2.5f;
            }


            // The HUD's object markers belong to the event just finished, so they are cleared
            // before the next event is set up.
            gamePlay.commonHUD.ObjectLocations.Clear();

            currentEvent++;
            if (currentEvent >= eventData.gameEvents.Count)
            {
                //if arena level keep looping events.

                if (!IsArena && gamePlay.levelData.levelMode != LevelData.LevelMode.StopWaves)
                {

                    // Levels that do not loop end here. Each dropped coin still in the camera view
                    // adds 0.6 to succesTimer, so 5 coins on screen add 3.0.
                    gamePlay.levelState = GamePlay.LevelState.Success;

                    for (int n = 0; n < gamePlay.droppedCash.Count; n++)
                    {
                        if (gamePlay.camera.view.Contains(gamePlay.droppedCash[n].collisionRect))
                        {
                            gamePlay.succesTimer += 0.6f;
                        }
                    }

                    return;
                }

                // Survive levels restart at event 1, skipping event 0, after raising enemy stats.
                // They also drop one health powerup per player in a row 100 apart from (1900,
                // 2200): players 0 and 1 get (1900, 2200) and (2000, 2200).
                if (IsArena)
                {
                    currentEvent = 1;
                    upgradeEnemies();
                    ArenaRoundNumber++;

                    for (int n = 0; n < gamePlay.ActivePlayers.Count; n++)
                    {
                        gamePlay.droppedPowerUps.Add(new Powerup(gamePlay, PowerupObjectData.PowerupType.Health, new Vector2(1900 + (100 * n), 2200)));
                    }
                }
                else if (gamePlay.levelData.levelMode == LevelData.LevelMode.StopWaves)
                {
                    // StopWaves levels also restart at event 1, but with the smaller speed and
                    // health upgrade.
                    currentEvent = 1;
                    upgradeEnemySpeed();
                }
            }

            // Reads from levelData.levelEvents, not eventData. The two must be the same list, or
            // the type read here will not match the event being run.
            currentEventType = gamePlay.levelData.levelEvents.gameEvents[currentEvent].keyEvent;

            // Pointer flags are cleared so the new event starts without any. update turns them
            // back on as its counts drop.
            showEnemyPointers = false;
            showEDPointers = false;
            showPDPointers = false;
            showLocPointer = false;

            if (currentEventType == EventData.KeyEvent.Location)
            {
                gamePlay.camera.isMoving = true;
            }

            AddEventItems();

            // If the hand was raised and the new event is a Location event the players already
            // satisfy, the hand is hidden at once. This uses the same all-players-inside test as
            // update.
            if (showHand)
            {
                if (currentEventType == EventData.KeyEvent.Location)
                {
                    bool inRect = true;
                    for (int n = 0; n < gamePlay.ActivePlayers.Count; n++)
                    {
                        if (eventData.gameEvents[currentEvent].location.Contains(gamePlay.ActivePlayers[n].collisionRectangle) == false)
                        {
                            inRect = false;
                            break;
                        }
                    }
                    if (inRect)
                    {
                        showHand = false;
                    }
                }
            }

        }

        /// <summary>
        /// Changes the shared enemy type templates in place, so enemies built from EnemiesTypes
        /// afterwards get +1 health and +0.02 moveRate per loop.
        /// </summary>
        private void upgradeEnemySpeed()
        {
            int count = gamePlay.EnemiesTypes.Count;
            for (int n = 0; n < count; n++)
            {
                Enemy tempEnemy = gamePlay.EnemiesTypes[n];
                tempEnemy.enemyData.health += 1;
                tempEnemy.enemyData.moveRate += 0.02f;
            }

            // Spawn times in events 1 onward drop by 1 while above their floor: minSpawnTime stops
            // at 10 and maxSpawnTime at 25, so 12 goes to 11, then 10, then stays. Each of those
            // events must have a spawnPoints list here.
            count = gamePlay.levelData.levelEvents.gameEvents.Count;
            for (int n = 1; n < count; n++)
            {
                for (int i = 0; i < gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints.Count; i++)
                {
                    if (gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints[i].minSpawnTime > 10)
                    {
                        gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints[i].minSpawnTime -= 1;
                    }
                    if (gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints[i].maxSpawnTime > 25)
                    {
                        gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints[i].maxSpawnTime -= 1;
                    }
                }
            }
        }

        /// <summary>
        /// Raises the shared enemy templates once per Survive round: +25 health, +4 to both melee
        /// damage bounds, +2 to both ranged damage bounds and +0.02 moveRate. After three rounds,
        /// health is up 75.
        /// </summary>
        private void upgradeEnemies()
        {
            int count = gamePlay.EnemiesTypes.Count;
            for (int n = 0; n < count; n++)
            {
                Enemy tempEnemy = gamePlay.EnemiesTypes[n];
                tempEnemy.enemyData.health += 25;
                tempEnemy.enemyData.minMeleeDamage += 4;
                tempEnemy.enemyData.maxMeleeDamage += 4;
                tempEnemy.enemyData.minRangedDamage += 2;
                tempEnemy.enemyData.maxRangedDamage += 2;
                tempEnemy.enemyData.moveRate += 0.02f;
            }

            count = gamePlay.levelData.levelEvents.gameEvents.Count;
            // Each spawn point in events 1 onward spawns 3 more enemies per round, with spawn
            // times floored as in upgradeEnemySpeed. These edits reach the spawners AddEventItems
            // builds only if levelData.levelEvents and eventData are the same list.
            for (int n = 1; n < count; n++)
            {
                for (int i = 0; i < gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints.Count; i++)
                {
                    gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints[i].numberToSpawn += 3;
                    if (gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints[i].minSpawnTime > 10)
                    {
                        gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints[i].minSpawnTime -= 1;
                    }
                    if (gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints[i].maxSpawnTime > 25)
                    {
                        gamePlay.levelData.levelEvents.gameEvents[n].spawnPoints[i].maxSpawnTime -= 1;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the hand only while showHand is set and the camera has stopped. The position comes
        /// from the event just finished, at currentEvent - 1.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (showHand && !gamePlay.camera.isMoving)
            {
                // Rotations between 1.5 and 4.6, roughly π/2 to 3π/2 radians, are drawn flipped
                // vertically. All other rotations are drawn normally in white.
                if (Hand.Rotation > 1.5f && Hand.Rotation < 4.6f)
                {
                    Hand.DrawFrame(spriteBatch, eventData.gameEvents[currentEvent - 1].HandLocation, SpriteEffects.FlipVertically);
                }
                else
                {
                    Hand.DrawFrame(spriteBatch, eventData.gameEvents[currentEvent - 1].HandLocation, Color.White);
                }
            }
        }
    }
}
