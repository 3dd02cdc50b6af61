/*
 * Shows a level's name and its description wrapped into short lines, with prompts to enter the
 * level or go back. Back closes this screen and re-enables level selection. Start either loads the
 * level through a Loading state whose callback, PlayGame, adds the GamePlay screen, or in trial
 * mode shows a purchase prompt. The game's asyncWait flag is set while that prompt is pending and
 * cleared by the message-box callbacks.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;
#endregion

namespace Corrupted
{
  internal class LevelDetails : GameScreen
  {
    #region Variables

    /// <summary>
    /// Filled by SplitString. A word is appended to the current line only while line length plus
    /// word length stays under 40, so a joined line is at most 40 characters. Example: "hello
    /// world" (11) plus "again" (5) gives 16, so the result is "hello world again". A single word
    /// longer than that still gets a line of its own.
    /// </summary>
    List<string> dialogsLines = new List<string>();

    LevelData levelData;

    DrawButtons drawButtons;

    Primitives.PrimitiveBatch primitiveBatch;

    #endregion

    #region Load, Update, Draw

    public LevelDetails( Game1 game1, LevelData _levelData )
      : base( game1 )
    {
      levelData = _levelData;
      this.font = game1.Content.Load<SpriteFont>( "fonts\\Kootenay20Bold" );
      this.drawButtons = new DrawButtons( game1 );
      // Needs levelData to be assigned first, because it reads levelDescription.
      SplitString();
      this.primitiveBatch = new Primitives.PrimitiveBatch( game1.GraphicsDevice );

    }

    public override void update( GameTime gametime )
    {
      if ( game1.inputAll.wasButtonPressed( Buttons.Back ) )
      {
        game1.RemoveState( this );
        game1.enableGameState( typeof( SelectLevel ) );
      }
      else if ( game1.inputAll.wasButtonPressed( Buttons.Start ) )
      {
        // In trial mode only level 0 (or lower) can be entered. For higher levels the upsell opens
        // unless the Guide is already showing, in which case Start does nothing.
        if ( Guide.IsTrialMode )
        {
          if ( (levelData.levelNumber > 0) && !Guide.IsVisible )
            UpSell();
          else if ( levelData.levelNumber < 1 )
          {
            // Existing screens are cleared before the Loading state is pushed.
            game1.RemoveAllStates();
            game1.AddState( new Loading( game1, levelData, new EventHandler<EventArgs>( PlayGame ), gametime ) );
          }
        }
        else if ( !Guide.IsTrialMode )
        {
          if ( MediaPlayer.GameHasControl )
            MediaPlayer.Stop();
          game1.RemoveAllStates();
          game1.AddState( new Loading( game1, levelData, new EventHandler<EventArgs>( PlayGame ), gametime ) );
        }
      }

      base.update( gametime );
    }

    private void PlayGame( object sender, EventArgs e )
    {
      // The cast requires the sender to be a LevelData, otherwise it throws InvalidCastException.
      game1.AddState( new GamePlay( game1, (LevelData)sender ) );
    }

    private void UpSell()
    {
      PlayerIndex player;
      player = (PlayerIndex)game1.inputAll.ActivePlayer;
      // Button index 1, "Purchase Now!", is the default, and ShowMarketPlace handles the result.
      Guide.BeginShowMessageBox(
          player,
          "Continue?",
          "That's all for the trial!\r\n\r\nPurchase the full game now to continue and be able to save your progress.\r\n\r\nPurchasing also unlocks Arena Mode which includes the Survival and Rush high-score mini-games.",
          new string[] { "Back to Main Menu", "Purchase Now!" },
          1,
          MessageBoxIcon.Alert,
          ShowMarketPlace,
          null);

      // Cleared later either by ShowMarketPlace or by EndAsycWait.
      game1.asyncWait = true;

    }

    private void ShowMarketPlace( IAsyncResult result )
    {
      // The result is a nullable index. Only 1 leads to the purchase path, so 0 or a dismissed box
      // (null) takes the reset branch.
      var choice = Guide.EndShowMessageBox( result );
      // Spins until the Guide closes, since XNA rejects opening another Guide screen while one is
      // still visible.
      while ( Guide.IsVisible ) { }
      if ( choice == 1 )
      {
        try
        {
          // Called before gamer is read below.
          game1.inputOne[game1.inputAll.ActivePlayer].getGamerInfo();
          PlayerIndex player;
          SignedInGamer locGamer;
          player = (PlayerIndex)game1.inputAll.ActivePlayer;
          locGamer = game1.inputOne[game1.inputAll.ActivePlayer].gamer;
          // if player has Purchase Content privileges, send them to the marketplace
          if ( locGamer != null && locGamer.Privileges.AllowPurchaseContent )
          {
            if ( locGamer.IsSignedInToLive )
            {
              Guide.ShowMarketplace( player );
              game1.asyncWait = false;
            }
            else
            {
              // Closing this box runs EndAsycWait, which releases asyncWait.
              Guide.BeginShowMessageBox(
              "Not Connected to Live",
              "You are not currently connected to Xbox Live.\n\nPlease connect and try again.",
              new string[] { "OK" },
              0,
              MessageBoxIcon.Error, EndAsycWait,
                                null);
            }
          }
          else
          {
            Guide.BeginShowMessageBox(
              "Not Able to Purchase",
              "Player " + player + " does not have the ability to purchase content.\n\nPlease sign in with a Xbox Live profile and try again.",
              new string[] { "OK" },
              0,
              MessageBoxIcon.Error, EndAsycWait,
              null);
          }
        }
        catch ( Exception ex )
        {
          // Any failure in the purchase path is reported with the exception's message, and closing
          // it also releases asyncWait.
          Guide.BeginShowMessageBox(
            "An unexcepted error has occured!",
            ex.Message,
            new string[] { "OK" },
            0,
            MessageBoxIcon.Error, EndAsycWait,
            null);
        }
      }
      else
      {
        // Replaces all four player units with new ones before returning to the main menu.
        for ( int i = 0; i < 4; i++ )
          game1.playerUnits[i] = new PlayerUnit( (PlayerIndex)i, game1 );
        game1.AddState( new MainMenu( game1 ) );
        game1.RemoveAllStates();
        game1.asyncWait = false;
      }

    }

    void EndAsycWait( IAsyncResult result )
    {
      game1.asyncWait = false;
    }


    void SplitString()
    {
      string[] textAsWords = levelData.levelDescription.Split( ' ' );
      dialogsLines = new List<string>();
      dialogsLines.Add( "" );

      int idx = 0;
      foreach ( string word in textAsWords )
      {
        if ( dialogsLines[idx].Length == 0 )
          dialogsLines[idx] = word;
        else if ( (dialogsLines[idx].Length + word.Length) < 40 )
          dialogsLines[idx] += " " + word;
        else
        {
          idx++;
          dialogsLines.Add( word );
        }
      }
    }

    public override void draw( SpriteBatch spriteBatch )
    {
      Vector2 location = new Vector2( 400, 180 );
      //Border
      spriteBatch.Draw( Mask, new Rectangle( 390, 170, 600, 400 ), Color.White );
      spriteBatch.Draw( Mask, new Rectangle( 390, 170, 600, 400 ), Color.White );
      spriteBatch.Draw( Mask, new Rectangle( 370, 150, 640, 440 ), Color.White );

      // The sprite batch is ended around the primitive lines so queued sprites are flushed before
      // the lines are drawn, then restarted for the text.
      spriteBatch.End();

      // Three one-pixel lines at offsets 44 to 46 form a 3-pixel underline, scaled by 1.35 to
      // match the title's draw scale.
      primitiveBatch.DrawLine( location + new Vector2( 30, 44 ), location + new Vector2( 30 + (font.MeasureString( levelData.name ).X) * 1.35f, 44 ), Color.Yellow, Color.Yellow );
      primitiveBatch.DrawLine( location + new Vector2( 30, 45 ), location + new Vector2( 30 + (font.MeasureString( levelData.name ).X) * 1.35f, 45 ), Color.Yellow, Color.Yellow );
      primitiveBatch.DrawLine( location + new Vector2( 30, 46 ), location + new Vector2( 30 + (font.MeasureString( levelData.name ).X) * 1.35f, 46 ), Color.Yellow, Color.Yellow );

      spriteBatch.Begin();

      spriteBatch.DrawString( font, levelData.name, location + new Vector2( 30, 0 ), Color.Yellow, 0, Vector2.Zero, 1.35f, SpriteEffects.None, 0 );

      // Leaves two line heights below the scaled title before the description lines.
      location.Y += font.LineSpacing * 2;

      for ( int i = 0; i < dialogsLines.Count; i++ )
      {
        spriteBatch.DrawString( font, dialogsLines[i], location, Color.White );
        location.Y += font.LineSpacing;
      }


      drawButtons.DrawInString( "", "to Enter Level", font, Color.WhiteSmoke, drawButtons.Start_Big, spriteBatch, new Vector2(540,480), .9f, .6f );
      drawButtons.DrawInString( "", " to Select a Different Level", font, Color.WhiteSmoke, drawButtons.B_Big, spriteBatch, new Vector2( 610, 535 ), .9f, .6f );


      base.draw( spriteBatch );
    }

    #endregion
  }
}
