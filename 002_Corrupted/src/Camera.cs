/*
 * Keeps a 2D camera as a world-space offset plus a zoom, and derives from them the visible
 * rectangle, a title-safe rectangle and the range of scenery grid cells to draw. Update runs once
 * per frame in one of three modes: framing all active players, gliding to a set location, or
 * stepping toward a target at a fixed speed. In the player mode, updateCameraOnPlayers picks a
 * zoom and offset from the players' bounding box, fitted inside the event handler's locked area,
 * and can roll back its own zoom changes when a player would leave the safe area. Each mode ends
 * by clamping the offset to the level's camera area and recomputing the draw bounds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;

namespace Corrupted
{

    /// <summary>
    /// ..................CAMERA.....................
    /// </summary>
    #region Camera

    public class Camera
    {
        // Enumarations
        public enum CameraMode
        {
            /// <summary>
            /// Frames all active players; while isMoving it eases toward the framing, and
            /// afterwards it re-frames directly each frame.
            /// </summary>
            ViewPlayers,
            /// <summary>
            /// Eases offset and zoom toward the point set by ViewLocation.
            /// </summary>
            ViewLocation,
            /// <summary>
            /// Steps toward the point set by ViewLocation by MoveSpeed per frame.
            /// </summary>
            followTarget
        }

        // Data Types
        public CameraMode cameraMode;
        /// <summary>
        /// Scale factor: view size is screen size divided by zoom, so values below 1 show more of
        /// the world.
        /// </summary>
        public float zoom;
        /// <summary>
        /// Target zoom that the ViewPlayers and ViewLocation modes ease toward by 4% of the gap per
        /// frame.
        /// </summary>
        public float changeZoomTo;
        /// <summary>
        /// World-space rectangle on screen; its position comes from offset and its size from zoom.
        /// </summary>
        public Rectangle view;
        /// <summary>
        /// Title-safe region in world space, placed 35 units below the screen's title-safe offset
        /// when positions are updated.
        /// </summary>
        public Rectangle viewSafeArea;
        /// <summary>
        /// Top-left of view in world coordinates; drawing subtracts it to get screen positions, as
        /// Cash.DrawBack does.
        /// </summary>
        public Vector2 offset;
        /// <summary>
        /// Destination stored by ViewLocation and read by the ViewLocation and followTarget modes.
        /// </summary>
        Vector2 LocationToView;
        /// <summary>
        /// True while a transition runs; each mode clears it when its transition ends.
        /// </summary>
        public bool isMoving;
        /// <summary>
        /// Range of scenery grid cells to draw, derived from view at the end of Update.
        /// </summary>
        public int DrawObjLeft;
        public int DrawObjTop;
        public int DrawObjRight;
        public int DrawObjBottom;

        /// <summary>
        /// Destination offset of the current transition.
        /// </summary>
        Vector2 moveToOffset = Vector2.Zero;
        Game1 game1;
        /// <summary>
        /// Step length in world units per Update in followTarget mode.
        /// </summary>
        float MoveSpeed = 10;
        /// <summary>
        /// Seconds-style countdown that cuts a ViewPlayers transition short; it starts at 5 and is
        /// reset to 2.5 after firing.
        /// </summary>
        float timer = 5;

        /// <summary>
        /// Starts at zoom 1 with view matching the full screen and the safe area copied from the
        /// title-safe area; isMoving starts true, and cameraMode defaults to ViewPlayers as the
        /// enum's first value.
        /// </summary>
        public Camera(Game1 _game1)
        {
            game1 = _game1;
            zoom = 1.0f;
            view = new Rectangle(0, 0, game1.FullScreenArea.Width, game1.FullScreenArea.Height);
            viewSafeArea = new Rectangle(game1.TitleSafeArea.X, game1.TitleSafeArea.Y, game1.TitleSafeArea.Width, game1.TitleSafeArea.Height);
            offset = Vector2.Zero;
            isMoving = true;
            changeZoomTo = 1f;
        }

        /// <summary>
        /// Computes the offset that centres the camera on the players' average location inside the
        /// event handler's locked area, possibly changing zoom, view and viewSafeArea. It returns
        /// that offset when every player's collision rectangle fits the safe area or NoSafeView is
        /// true; otherwise it restores the saved zoom and rectangles and returns the current
        /// offset. Both callers in Update call it only when there is at least one active player.
        /// </summary>
        public Vector2 updateCameraOnPlayers(GamePlay gamePlay, bool NoSafeView)
        {
            Vector2 tempoffset = offset;
            Vector2 avgLocation=Vector2.Zero;
            // Bounds start inverted, left at level width and right at 0, so the first player sets
            // them.
            float left=gamePlay.levelWidth, right=0, top=gamePlay.levelHeight, bottom=0;
            float hZoom = 0, vZoom = 0;

            float distColorToZero;

            for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
            {
                // The average uses location, while the bounding box below uses collisionCenter.
                avgLocation += gamePlay.ActivePlayers[i].location;

                if (gamePlay.ActivePlayers[i].collisionCenter.X < left)
                    left = gamePlay.ActivePlayers[i].collisionCenter.X;
                if (gamePlay.ActivePlayers[i].collisionCenter.X > right)
                    right = gamePlay.ActivePlayers[i].collisionCenter.X;

                if (gamePlay.ActivePlayers[i].collisionCenter.Y < top)
                    top = gamePlay.ActivePlayers[i].collisionCenter.Y;
                if (gamePlay.ActivePlayers[i].collisionCenter.Y > bottom)
                    bottom = gamePlay.ActivePlayers[i].collisionCenter.Y;
            }

            avgLocation /= gamePlay.ActivePlayers.Count;

            hZoom = right - left / (game1.FullScreenArea.Width / game1.FullScreenArea.Height);
            vZoom = bottom - top;
            // Length of the diagonal formed from hZoom and vZoom, the players' spread.
            distColorToZero = (float)Math.Sqrt((vZoom * vZoom) + (hZoom * hZoom));

            // Example on a 720-high screen: a spread of 920 gives 1 - (720/720)/2 = 0.5, clamped
            // up to 0.65; a spread of 200 or less gives 1 or more, clamped down to 0.93.
            float tempZoomTo = 1.0f - ((distColorToZero - 200) / (game1.FullScreenArea.Height)/2);
            tempZoomTo = MathHelper.Clamp(tempZoomTo, 0.65f, 0.93f);

            // Saved so the zoom and both rectangles can be restored if the safe-area check fails.
            float tempzoom = zoom;
            Rectangle tempview = view;
            Rectangle tempviewSafeArea = viewSafeArea;

            // The new zoom is applied only if the resulting view is smaller than the locked area
            // in both directions; otherwise the previous zoom stays.
            if(
                ((game1.FullScreenArea.Width / tempZoomTo) < gamePlay.eventHandler.lockedtoArea.Width) &&
                ((game1.FullScreenArea.Height / tempZoomTo) < gamePlay.eventHandler.lockedtoArea.Height)
                )
            {
                zoom = tempZoomTo;
                view.Width = (int)(game1.FullScreenArea.Width / zoom);
                view.Height = (int)(game1.FullScreenArea.Height / zoom);
                viewSafeArea.Width = (int)(game1.TitleSafeArea.Width / zoom);
                // 35 is trimmed from the height, matching the 35 added to the safe area's Y
                // further down.
                viewSafeArea.Height = (int)(game1.TitleSafeArea.Height / zoom) - 35;
            }

            // Centres the view on the average location, then pulls it back if its right or bottom
            // edge passes the locked area.
            tempoffset = avgLocation - new Vector2(view.Width, view.Height) / 2;
            if (tempoffset.X + view.Width > gamePlay.eventHandler.lockedtoArea.X + gamePlay.eventHandler.lockedtoArea.Width)
                tempoffset.X -= (tempoffset.X + view.Width) - (gamePlay.eventHandler.lockedtoArea.X + gamePlay.eventHandler.lockedtoArea.Width);
            if (tempoffset.Y + view.Height > gamePlay.eventHandler.lockedtoArea.Y + gamePlay.eventHandler.lockedtoArea.Height)
                tempoffset.Y -= (tempoffset.Y + view.Height) - (gamePlay.eventHandler.lockedtoArea.Y + gamePlay.eventHandler.lockedtoArea.Height);

            // Keeps the view's top-left within the locked area, which also handles the left and
            // top edges.
            tempoffset.X = MathHelper.Clamp(tempoffset.X, gamePlay.eventHandler.lockedtoArea.X, gamePlay.eventHandler.lockedtoArea.X+gamePlay.eventHandler.lockedtoArea.Width - view.Width);
            tempoffset.Y = MathHelper.Clamp(tempoffset.Y, gamePlay.eventHandler.lockedtoArea.Y, gamePlay.eventHandler.lockedtoArea.Y+gamePlay.eventHandler.lockedtoArea.Height - view.Height);


                changeZoomTo = zoom;
                // The safe area follows the candidate offset so the containment test below checks
                // the new framing.
                viewSafeArea.X = (int)tempoffset.X + game1.TitleSafeArea.X;
                viewSafeArea.Y = (int)tempoffset.Y + game1.TitleSafeArea.Y+35;

                bool allplayersInSafeArea = true;
                for (int i = 0; i < gamePlay.ActivePlayers.Count; i++)
                {
                    allplayersInSafeArea = allplayersInSafeArea && viewSafeArea.Contains(gamePlay.ActivePlayers[i].collisionRectangle);
                    if (allplayersInSafeArea == false)
                        break;
                }
                // Accepts the framing when all players fit, or regardless when NoSafeView is true,
                // as Update passes during transitions.
                if (allplayersInSafeArea == true || NoSafeView == true)
                    return tempoffset;
                else
                {
                    // Rolls back zoom and both rectangles, including the safe area's position.
                    zoom = tempzoom;
                    view = tempview;
                    viewSafeArea = tempviewSafeArea;
                }
            // Keeps the camera where it is when the new framing would push a player out of the
            // safe area.
            return offset;
        }

        /// <summary>
        /// Only stores the destination; later Update calls in ViewLocation or followTarget mode
        /// move toward it, or jump straight there if isMoving is false.
        /// </summary>
        public void ViewLocation(Vector2 location)
        {
           LocationToView = location;
        }

        /// <summary>
        /// Advances the camera one frame for the current mode, then clamps offset to the level's
        /// CameraArea and derives the view position, safe-area position and scenery cell range.
        /// </summary>
        public void Update(GamePlay gamePlay)
        {
            Vector2 moveDirection = Vector2.Zero;
            switch (cameraMode)
            {
                case CameraMode.ViewPlayers:
                    if (isMoving && gamePlay.ActivePlayers.Count > 0)
                    {
                        // NoSafeView is true here, so the transition target is accepted even if a
                        // player leaves the safe area.
                        moveToOffset = updateCameraOnPlayers(gamePlay, true);
                        moveDirection = moveToOffset - offset;
                        moveDirection.Normalize();

                        // Caps the transition: once timer runs out the camera jumps to the target,
                        // stops moving, and timer resets to 2.5 for the next one.
                        timer -= gamePlay.elapsed;
                        if (timer < 0)
                        {
                            timer = 2.5f;
                            offset = moveToOffset;
                            isMoving = false;
                        }


                        // Eases only while the offset is strictly inside the camera area's allowed
                        // range; on or past an edge it jumps straight to the target.
                        if (isMoving == true &&
                            offset.X > gamePlay.levelData.CameraArea.X &&
                            offset.X < gamePlay.levelData.CameraArea.X + gamePlay.levelData.CameraArea.Width - view.Width && 
                            offset.Y > gamePlay.levelData.CameraArea.Y &&
                            offset.Y < gamePlay.levelData.CameraArea.Y + gamePlay.levelData.CameraArea.Height - view.Height)
                        {
                            // Zoom moves 4% of the remaining gap per frame, e.g. from 1.0 toward
                            // 0.8 it becomes 0.992, and the view sizes follow it.
                            if (Math.Abs(changeZoomTo - zoom) >= 0.01f)
                            {
                                zoom = MathHelper.Lerp(zoom, changeZoomTo, 0.04f);
                                view.Width = (int)(game1.FullScreenArea.Width / zoom);
                                view.Height = (int)(game1.FullScreenArea.Height / zoom);
                                viewSafeArea.Width = (int)(game1.TitleSafeArea.Width / zoom);
                                viewSafeArea.Height = (int)(game1.TitleSafeArea.Height / zoom);
                            }
                            // Each axis moves 10 units along the unit direction and snaps to the
                            // target once within 10 units.
                            if (Math.Abs(offset.X - moveToOffset.X) > 10)
                                offset.X += moveDirection.X * 10;
                            else
                                offset.X = moveToOffset.X;

                            if (Math.Abs(offset.Y - moveToOffset.Y) > 10)
                                offset.Y += moveDirection.Y * 10;
                            else
                                offset.Y = moveToOffset.Y;

                            // Ends the transition when zoom is within 0.01 of its target and the
                            // offset within 6 units.
                            if (Math.Abs(changeZoomTo - zoom) <= 0.01f & (offset - moveToOffset).Length() <= 6.0f)
                                isMoving = false;
                        }
                        else
                        {
                            offset = moveToOffset;
                            isMoving = false;
                        }
                    }
                    else if (gamePlay.ActivePlayers.Count > 0)
                        offset = updateCameraOnPlayers(gamePlay, false);
                    break;
                case CameraMode.ViewLocation:
                    // Same easing as ViewPlayers but toward LocationToView, with inclusive edge
                    // checks and no timer; at or past an edge, or when not moving, it jumps to the
                    // location.
                    if (isMoving &&
                        offset.X >= gamePlay.levelData.CameraArea.X &&
                        offset.X <= gamePlay.levelData.CameraArea.X + gamePlay.levelData.CameraArea.Width - view.Width &&
                        offset.Y >= gamePlay.levelData.CameraArea.Y &&
                        offset.Y <= gamePlay.levelData.CameraArea.Y + gamePlay.levelData.CameraArea.Height - view.Height)
                    {
                        moveToOffset = LocationToView;
                        moveDirection = moveToOffset - offset;
                        moveDirection.Normalize();

                        if (Math.Abs(changeZoomTo - zoom) >= 0.01f)
                        {
                            zoom = MathHelper.Lerp(zoom, changeZoomTo, 0.04f);
                            view.Width = (int)(game1.FullScreenArea.Width / zoom);
                            view.Height = (int)(game1.FullScreenArea.Height / zoom);
                            viewSafeArea.Width = (int)(game1.TitleSafeArea.Width / zoom);
                            viewSafeArea.Height = (int)(game1.TitleSafeArea.Height / zoom);
                        }
                        if (Math.Abs(offset.X - moveToOffset.X) > 10)
                            offset.X += moveDirection.X * 10;
                        else
                            offset.X = moveToOffset.X;

                        if (Math.Abs(offset.Y - moveToOffset.Y) > 10)
                            offset.Y += moveDirection.Y * 10;
                        else
                            offset.Y = moveToOffset.Y;

                        if (Math.Abs(changeZoomTo - zoom) <= 0.01f)
                        {
                            Vector2 test = offset-moveToOffset;
                            if (test.Length() <= 6.0f)
                                isMoving = false;
                        }
                    }
                    else
                    {
                        offset = LocationToView;
                        isMoving = false;
                    }
                    break;
                case CameraMode.followTarget:
                    if (isMoving)
                    {
                        // This moves toward the target MoveSpeed pixels each frame and snaps
                        // once it is within one step.
                        moveToOffset = LocationToView;
                        // The direction points from target to camera, so the step below subtracts
                        // it.
                        moveDirection = offset - moveToOffset;
                        moveDirection.Normalize();
                        // Keeps stepping while more than one step remains; e.g. 25 units away with
                        // MoveSpeed 10 takes two steps, then snaps across the last 5.
                        if ((offset - moveToOffset).Length() > (moveDirection * MoveSpeed).Length())
                            offset -= moveDirection * MoveSpeed;
                        else
                        {
                            offset = moveToOffset;
                            isMoving = false;
                        }
                    }
                    else
                        offset = LocationToView;
                    break;
            }

            // Runs for every mode, holding offset between the camera area's origin and its far
            // edge minus the view size.
            offset.X =  MathHelper.Clamp(offset.X, gamePlay.levelData.CameraArea.X, gamePlay.levelData.CameraArea.X + gamePlay.levelData.CameraArea.Width - view.Width);
            offset.Y =  MathHelper.Clamp(offset.Y, gamePlay.levelData.CameraArea.Y, gamePlay.levelData.CameraArea.Y + gamePlay.levelData.CameraArea.Height - view.Height);
            
            // Positions are truncated to whole units.
            view.X = (int)offset.X;
            view.Y = (int)offset.Y;
            viewSafeArea.X = (int)offset.X + game1.TitleSafeArea.X;
            viewSafeArea.Y = (int)offset.Y + game1.TitleSafeArea.Y+35;

            // Includes one extra cell to the left when the view is at least one cell from the
            // edge; e.g. with a grid size of 64, Left 200 gives 200/64 - 1 = 2.
            if (view.Left >= GamePlay.objGridSize)
                DrawObjLeft = (view.Left / GamePlay.objGridSize) - 1;
            else
                DrawObjLeft = (view.Left / GamePlay.objGridSize);
            if (view.Top >= GamePlay.objGridSize)
                DrawObjTop = (view.Top / GamePlay.objGridSize) - 1;
            else
                DrawObjTop = (view.Top / GamePlay.objGridSize);
            DrawObjRight = (view.Right / GamePlay.objGridSize);
            // Right and bottom indices are capped at the last index of SceneryObjs so they stay
            // valid array indices.
            if (DrawObjRight >= gamePlay.SceneryObjs.GetLength(0))
                DrawObjRight = gamePlay.SceneryObjs.GetLength(0) - 1;
            DrawObjBottom = (view.Bottom /GamePlay.objGridSize);
            if (DrawObjBottom >= gamePlay.SceneryObjs.GetLength(1))
                DrawObjBottom = gamePlay.SceneryObjs.GetLength(1) - 1;
        }
    }
    #endregion
}
