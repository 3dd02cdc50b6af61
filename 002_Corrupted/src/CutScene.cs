using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;

namespace Corrupted
{
    /// <summary>
    /// Plays one cutscene step at a time for the EventHandler: the camera goes to the step's view,
    /// actors and players walk to their marks, play their animation and take their hide, the
    /// cutscene objects move and take their settings, then the dialog waits for A.
    /// </summary>
    public class CutScene
    {
        public enum Stage
        {
            SetActors,
            AnimateActors,
            MoveObjects,
            Dialog
        }

        GamePlay gamePlay;
        public ContentManager Content;
        public bool setCameraLocation;
        public Stage stage = Stage.SetActors;

        //DIALOG
        Texture2D portrait;
        string text;
        Rectangle boxRect = new Rectangle(300, 500, 860, 170);
        Rectangle portraitRect = new Rectangle(100, 470, 200, 200);

        public CutScene(GamePlay _gamePlay)
        {
            gamePlay = _gamePlay;
            Content = new ContentManager(gamePlay.game1.Services, gamePlay.game1.Content.RootDirectory);
        }

        #region Content
        /// <summary>
        /// Called at the start of every cutscene: the scene starts at its first stage and the
        /// portraits of all its steps are loaded now rather than in the middle of the scene.
        /// </summary>
        public void LoadContent()
        {
            stage = Stage.SetActors;
            foreach (CutsceneEvent step in gamePlay.eventHandler.eventData.gameEvents[gamePlay.eventHandler.currentEvent].cutsenceData.events)
            {
                if (step.portrait != CutsceneData.Portraits.None)
                {
                    Content.Load<Texture2D>(@"CutScenes\Portraits\" + step.portrait);
                }
            }
        }

        public void UnloadContent()
        {
            Content.Unload();
        }
        #endregion

        #region Update
        /// <summary>
        /// Runs the step one frame further; true once every phase of the step is done and A has
        /// closed its dialog.
        /// </summary>
        public bool update(CutsceneEvent step, float elapsed)
        {
            for (int i = 0; i < gamePlay.csObjects.Count; i++)
            {
                gamePlay.csObjects[i].Update(elapsed);
            }

            switch (stage)
            {
                case Stage.SetActors:
                    if (!setCameraLocation)
                    {
                        gamePlay.camera.ViewLocation(step.cameraData.Location);
                        gamePlay.camera.changeZoomTo = step.cameraData.zoom;
                        gamePlay.camera.isMoving = true;
                        setCameraLocation = true;
                    }
                    // Every unit is moved each frame; MoveActor keeps an arrived unit on its mark.
                    bool arrived = true;
                    foreach (Enemy actor in gamePlay.Actors)
                    {
                        arrived = actor.MoveActor(step.actorLocation[actor.Key], step.actorSpeed[actor.Key], step.actorRotation[actor.Key]) && arrived;
                    }
                    foreach (PlayerUnit player in gamePlay.ActivePlayers)
                    {
                        arrived = player.MoveActor(playerMark(step.playerLocation, player), step.playerSpeed, step.playerRotation) && arrived;
                    }
                    if (arrived)
                    {
                        foreach (Enemy actor in gamePlay.Actors)
                        {
                            actor.setActorAnimation(step.actorAnimations[actor.Key]);
                        }
                        foreach (PlayerUnit player in gamePlay.ActivePlayers)
                        {
                            player.setActorAnimation(step.playerAnimation);
                        }
                        stage = Stage.AnimateActors;
                    }
                    break;

                case Stage.AnimateActors:
                    bool animated = true;
                    foreach (Enemy actor in gamePlay.Actors)
                    {
                        animated = actor.AnimateActor() && animated;
                    }
                    foreach (PlayerUnit player in gamePlay.ActivePlayers)
                    {
                        animated = player.AnimateActor() && animated;
                    }
                    if (animated)
                    {
                        foreach (Enemy actor in gamePlay.Actors)
                        {
                            actor.Hide = step.ActorHide[actor.Key];
                        }
                        foreach (PlayerUnit player in gamePlay.ActivePlayers)
                        {
                            player.Hide = step.PlayerHide;
                        }
                        setObjects(step);
                        stage = Stage.MoveObjects;
                    }
                    break;

                case Stage.MoveObjects:
                    bool placed = true;
                    int n = 0;
                    foreach (int key in objectKeys())
                    {
                        CSObject obj = gamePlay.csObjects[n++];
                        Vector2 toGo = step.objectLocation[key] - obj.objLoc;
                        if (toGo.Length() <= step.objectSpeed[key])
                        {
                            obj.UpdateAnimationLocation(step.objectLocation[key]);
                        }
                        else
                        {
                            toGo.Normalize();
                            obj.UpdateAnimationLocation(obj.objLoc + toGo * step.objectSpeed[key]);
                            placed = false;
                        }
                    }
                    if (placed)
                    {
                        if (String.IsNullOrEmpty(step.dialog))
                        {
                            return endStep();
                        }
                        portrait = null;
                        if (step.portrait != CutsceneData.Portraits.None)
                        {
                            portrait = Content.Load<Texture2D>(@"CutScenes\Portraits\" + step.portrait);
                        }
                        text = wrapText(step.dialog, boxRect.Width - 60);
                        stage = Stage.Dialog;
                    }
                    break;

                case Stage.Dialog:
                    for (int i = 0; i < 4; i++)
                    {
                        if (gamePlay.game1.inputOne[i].wasButtonPressed(Buttons.A))
                        {
                            return endStep();
                        }
                    }
                    break;
            }
            return false;
        }

        private bool endStep()
        {
            setCameraLocation = false;
            return true;
        }

        /// <summary>
        /// The csObjects were made in the order of the cutscene's Objects keys (EventHandler), so
        /// the n-th key belongs to gamePlay.csObjects[n].
        /// </summary>
        private IEnumerable<int> objectKeys()
        {
            return gamePlay.eventHandler.eventData.gameEvents[gamePlay.eventHandler.currentEvent].cutsenceData.Objects.Keys;
        }

        private void setObjects(CutsceneEvent step)
        {
            int n = 0;
            foreach (int key in objectKeys())
            {
                CSObject obj = gamePlay.csObjects[n++];
                obj.UpdateAnimationRotation(step.objectRotation[key]);
                obj.UpdateAnimationScale(step.objectScale[key]);
                obj.hide = step.objectHide[key];
                obj.blink = step.objectBlink[key];
                obj.spin = step.objectSpin[key];
                obj.AnimationState(step.objectPlayAnimation[key]);
            }
        }

        private string wrapText(string dialog, float width)
        {
            SpriteFont font = ComContent.HUDFont;
            string wrapped = "";
            string line = "";
            foreach (string word in dialog.Split(' '))
            {
                if (line.Length > 0 && font.MeasureString(line + " " + word).X > width)
                {
                    wrapped += line + "\n";
                    line = word;
                }
                else
                {
                    line = line.Length > 0 ? line + " " + word : word;
                }
            }
            return wrapped + line;
        }
        #endregion

        #region Skip
        /// <summary>
        /// Back was pressed: everyone and everything takes the place the last step leaves them in.
        /// </summary>
        public void Skipped(CutsceneEvent last)
        {
            foreach (Enemy actor in gamePlay.Actors)
            {
                placeUnit(actor, last.actorLocation[actor.Key], last.actorRotation[actor.Key]);
                actor.Hide = last.ActorHide[actor.Key];
            }
            foreach (PlayerUnit player in gamePlay.ActivePlayers)
            {
                placeUnit(player, playerMark(last.playerLocation, player), last.playerRotation);
                player.Hide = last.PlayerHide;
            }
            int n = 0;
            foreach (int key in objectKeys())
            {
                gamePlay.csObjects[n++].UpdateAnimationLocation(last.objectLocation[key]);
            }
            setObjects(last);
        }

        /// <summary>
        /// A step has one mark for all players: player one stands on it and the others beside it
        /// in a 2 x 2 block, for players left on one spot block each other's moves for good.
        /// </summary>
        private Vector2 playerMark(Vector2 mark, PlayerUnit player)
        {
            return mark + new Vector2(player.activePlayerNumber % 2 * (player.sizeX + 4), player.activePlayerNumber / 2 * (player.sizeY + 4));
        }

        private void placeUnit(Unit unit, Vector2 location, float rotation)
        {
            unit.location = location;
            unit.UpdateCollisionLocation();
            unit.velocity = Vector2.Zero;
            unit.currentAnimation = unit.idle;
            unit.currentAnimation.Rotation = rotation;
        }
        #endregion

        #region Draw
        /// <summary>
        /// Screen space, over the level: the dialog box, the speaker's portrait, the text and the
        /// A prompt, while a dialog waits.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            if (stage == Stage.Dialog)
            {
                spriteBatch.Draw(ComContent.chatBubble, boxRect, Color.White);
                if (portrait != null)
                {
                    spriteBatch.Draw(portrait, portraitRect, Color.White);
                }
                spriteBatch.DrawString(ComContent.HUDFont, text, new Vector2(boxRect.X + 30, boxRect.Y + 20), Color.Black);
                ComContent.drawButtons.Draw(ComContent.drawButtons.A_Small, spriteBatch, new Vector2(boxRect.Right - 60, boxRect.Bottom - 25), 1.0f);
            }
        }
        #endregion
    }
}
