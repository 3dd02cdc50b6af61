using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Corrupted
{
    /// <summary>
    /// Holds a flat list of entries, the index of the highlighted one and optional nested
    /// sub-menus; confirm and cancel are polled each update, but moving the selection is left to
    /// subclasses.
    /// </summary>
    class Menu
    {
        #region Fields

        /// <summary>
        /// Produces the pulsing highlight color; update stores its result in SelectedItemColor once
        /// per frame, so draw only shows a pulse if update runs first.
        /// </summary>
        public ColorChanger colorChanger;                                   // colorChanger increments the color back and forth from green->black->green...

        public Color SelectedItemColor;

        public int selectedItem;                                    // The Selected Item in the List of Menu Items

        public List<MenuItem> menuItems;                            // Not a Fixed Array because new flat lists are easier to maintain and in C# it is a same thing.

        protected Game1 game1;                                      // Needed in order to update and draw

        /// <summary>
        /// Left false by both constructors unless set, so by default only the gamepad at
        /// playerIndex is read.
        /// </summary>
        public bool AcceptAllPlayerInput;                           // Accept all controls or a specific one

        public bool isSubMenu = false;

        public PlayerIndex playerIndex = PlayerIndex.One;             // If we only accept specific player input, this holds the player index

        public event EventHandler<EventArgs> cancelAction;          // Raised when the player cancels out of the menu

        protected SoundEffect SFXmove;                              // Sound fx for player moving
        protected SoundEffect SFXselect;                            // Sound fx for player selecting
        protected SoundEffect SFXdeselect;                          // Sound fx for player deselecting

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Menu(Game1 g1)
        {
            game1 = g1;                                     // Hold the game so we can access it later
            menuItems = new List<MenuItem>();               // Create a List of MenuItems
            selectedItem = 0;                               // Start at item zero in the list
            // Pulses between opaque green and the same green at alpha 80 of 255.
            colorChanger = new ColorChanger(Color.Green, new Color(0, 255, 0, 80));        // Colors to alternate between
            loadSFX();
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public Menu(Game1 g1, PlayerIndex pIndex)
        {
            game1 = g1;                                     // Hold the game so we can access it later
            menuItems = new List<MenuItem>();               // Create a List of MenuItems
            selectedItem = 0;                               // Start at item zero in the list
            playerIndex = pIndex;                           // Set player index
            AcceptAllPlayerInput = false;                   // We're not gonna accept all players input in this case
            colorChanger = new ColorChanger(Color.Green, new Color(0, 255, 0, 80));        // Colors to alternate between
            loadSFX();
        }

        /// <summary>
        /// Load sound effects needed for menu
        /// </summary>
        private void loadSFX()
        {
             // Load in sound effects needed for menu
            SFXmove = game1.Content.Load<SoundEffect>("Sounds\\move");
            SFXselect = game1.Content.Load<SoundEffect>("Sounds\\select");
            SFXdeselect = game1.Content.Load<SoundEffect>("Sounds\\deselect");
        }
        #endregion

        #region Functions

        public void AddMenuItem(string tex, Vector2 loc, EventHandler<EventArgs> action)
        {
            // New entries take this menu's playerIndex, so call this after the index is final.
            menuItems.Add(new MenuItem() { Text = tex, location = loc, playerIndex = playerIndex});   // Create new list entry
            if (action != null)                                                                                     // Set this menu items action if it's not null
                menuItems[menuItems.Count - 1].action += action;

            // Each entry's index is its position at insertion; ClearMenu resets the list but
            // entries added later start again at zero.
            menuItems[menuItems.Count - 1].index = (menuItems.Count - 1);
        }

        public void AddSubMenuItem(int menuItemIndex, string tex, Vector2 loc, EventHandler<EventArgs> action)
        {
            // Assumes the entry at menuItemIndex was made by one of the sub-menu adders; a plain
            // entry has no subMenu and this line throws.
            menuItems[menuItemIndex].subMenu.AddMenuItem(tex, loc, action);
            // The stored index is taken from this parent menu's count, not the sub-menu's, so
            // sub-entries get the parent's last position.
            menuItems[menuItemIndex].subMenu.menuItems[menuItems[menuItemIndex].subMenu.menuItems.Count - 1].index = (menuItems.Count - 1);
            
        }

         public void AddLeftRightSubMenuItem()
        {
            // Sub-menu entries carry no Text or location; draw shows their sub-items instead.
            menuItems.Add(new MenuItem() { subMenu = new MenuLeftRight(game1) }); 
            // Marks the child so its own behavior can tell it is nested.
            menuItems.Last().subMenu.isSubMenu = true;
        }

         public void AddLeftRightSubMenuItem(PlayerIndex pIndex)
         {
             menuItems.Add(new MenuItem() { subMenu = new MenuLeftRight(game1, pIndex), playerIndex = pIndex });
             menuItems.Last().subMenu.isSubMenu = true;
         }

        public void AddUpDownSubMenuItem()
        {
            menuItems.Add(new MenuItem() { subMenu = new MenuUpDown(game1) }); 
            menuItems.Last().subMenu.isSubMenu = true;
        }
        
        public void AddUpDownSubMenuItem(PlayerIndex pIndex)
        {
            menuItems.Add(new MenuItem() { subMenu = new MenuUpDown(game1, pIndex), playerIndex = pIndex });
            menuItems.Last().subMenu.isSubMenu = true;
        }

        // This function clears all the items from this current menu but keeps the color changer
        public void ClearMenu()
        {
            // selectedItem is left as is, so it must be reset or kept below the new count before
            // the next update or draw.
            menuItems.Clear();
        }

        public void callCancelAction()
        {
            // Copy-free null check; if a handler is removed on another thread between check and
            // call this could fault, though menu code runs on the game thread.
            if (cancelAction != null)
                cancelAction(this, EventArgs.Empty);    // Event Triggered | Code in Main Game1 Listens for this event so it knows when to continue |
        }

        public int getMenuItemCount()
        {
            return menuItems.Count;
        }

        /// <summary>
        /// Returns null when index is past the end; a negative index throws.
        /// </summary>
        public string getMenuItemText(int index)
        {
            if ((menuItems.Count > index) && (menuItems[index] != null))
            {
                if (menuItems[index].subMenu == null)
                {
                    return menuItems[index].Text;
                }
                else
                {
                    // For a sub-menu entry this gives the text of the sub-menu's selected item,
                    // which throws if that sub-menu is empty.
                    return menuItems[index].subMenu.menuItems[menuItems[index].subMenu.selectedItem].Text;
                }
            }
            return null;
        }
        /// <summary>
        /// Start confirms and B cancels in the same frame if both are pressed, action first.
        /// </summary>
        public virtual void update(GameTime gameTime)
        {
            SelectedItemColor = colorChanger.Update(gameTime);

            // inputAll is checked for any controller; otherwise inputOne is indexed by the player,
            // for PlayerIndex.One through Four that is 0 to 3.
            if (AcceptAllPlayerInput)
            {
                // Throws when the list is empty, since selectedItem 0 has no entry.
                if (game1.inputAll.wasButtonPressed(Buttons.Start))
                    menuItems[selectedItem].callAction();
                if (game1.inputAll.wasButtonPressed(Buttons.B))
                    callCancelAction();
            }
            else
            {
                if (game1.inputOne[(int)playerIndex].wasButtonPressed(Buttons.Start))
                    menuItems[selectedItem].callAction();
                if (game1.inputOne[(int)playerIndex].wasButtonPressed(Buttons.B))
                    callCancelAction();
            }

            // Only the highlighted entry's sub-menu is updated, so only it reacts to input; empty
            // sub-menus are skipped.
            if (menuItems.Count > 0 && menuItems[selectedItem].subMenu != null &&
                menuItems[selectedItem].subMenu.menuItems.Count > 0)
            {
                menuItems[selectedItem].subMenu.update(gameTime);
            }
        }

        // This function basically does the same thing as the DrawShadowed, except it does not 
        // add the drop shadow to the text
        public void draw(SpriteBatch spriteBatch, SpriteFont font, Color color)
        {
            int i = 0;          // This int is used when the super menu is selected.
            int j = 0;          // This int is used when a sub menu is selected.
            foreach (MenuItem m in menuItems)                                                   // For each menu item in the list of menu items..
            {
                j = 0;
                if (m.subMenu == null)
                {
                    if (selectedItem == i)                                                      // If we're hovering over the menu option..
                        spriteBatch.DrawString(font, m.Text, m.location, SelectedItemColor);       // Draw in highlight color
                    else                                                                        // Else we're not hovering over the item..
                        spriteBatch.DrawString(font, m.Text, m.location, color);                // Draw non highlight color
                }
                else
                {
                    // j restarts at 0 for each entry, so this checks the first sub-item; an empty
                    // sub-menu throws here.
                    if (m.subMenu.menuItems[j] == null)
                    {
                        if (selectedItem == i)                                                      // If we're hovering over the menu option..
                            spriteBatch.DrawString(font, m.Text, m.location, SelectedItemColor);       // Draw in highlight color
                        else                                                                        // Else we're not hovering over the item..
                            spriteBatch.DrawString(font, m.Text, m.location, color);                // Draw non highlight color
                    }
                    else
                    {
                        if (selectedItem == i)
                        {
                            foreach (MenuItem subItem in m.subMenu.menuItems)
                            {
                                if (subItem.Text != null)
                                {
                                    if (m.subMenu.selectedItem == j)
                                        spriteBatch.DrawString(font, subItem.Text, subItem.location, SelectedItemColor);
                                    else
                                        spriteBatch.DrawString(font, subItem.Text, subItem.location, color);
                                }
                                j++;
                            }
                        }
                        else
                        {
                            foreach (MenuItem subItem in m.subMenu.menuItems)
                            {
                                if (subItem.Text != null)
                                    spriteBatch.DrawString(font, subItem.Text, subItem.location, color);
                            }
                        }
                    }
                }
                i++;                                                                            // Iterate to Next item in list, this is just for counting purposes.
            }
        }

        public void drawShadowed(SpriteBatch spriteBatch, SpriteFont font, Color color, float offset)
        {
            // Shadow is drawn offset right and down by the same amount, e.g. offset 2 puts it at
            // location plus (2, 2).
            Vector2 Shadow = new Vector2(offset, offset);
            int i = 0;                  // This int is used when the super menu is selected.
            int j = 0;                  // This int is used when the sub menu is selected.
            foreach (MenuItem m in menuItems)                                                   // For each menu item in the list of menu items..
            {
                j = 0;
                if (m.subMenu == null)                                                          // .. If the menu item isn't a sub menu, it's all the same, foreach's don't work
                {
                    // Shadow first so the main text is painted over it.
                    spriteBatch.DrawString(font, m.Text, m.location + Shadow, Color.Black);         // Draw the Menu Item Shadow

                    if (selectedItem == i)
                        spriteBatch.DrawString(font, m.Text, m.location, SelectedItemColor);           // Draw in highlight color
                    else
                        spriteBatch.DrawString(font, m.Text, m.location, color);                    // Draw non highlight color
                }
                else if (m.subMenu.menuItems[j] == null)                                         // .. If the first entry in the subMenu is null, it's pointless to read the rest, they are too.
                {
                    spriteBatch.DrawString(font, m.Text, m.location + Shadow, Color.Black);         // Draw the Menu Item Shadow

                    if (selectedItem == i)
                        spriteBatch.DrawString(font, m.Text, m.location, SelectedItemColor);           // Draw in highlight color
                    else
                        spriteBatch.DrawString(font, m.Text, m.location, color);                    // Draw non highlight color
                }
                else                                                                            // .. If this menu item is a sub menu..
                {
                    if (selectedItem == i)                                                          // .. If we're hovering over this menu..
                    {
                        // Sub-items of the selected sub-menu get no shadow here, unlike the
                        // unselected ones below.
                        foreach (MenuItem subItem in m.subMenu.menuItems)                               // .. For each sub menu item in the list of sub menu items..
                        {
                            if (subItem.Text != null)
                            {
                                if (m.subMenu.selectedItem == j)                                            // If we're hovering over the sub menu option..
                                    spriteBatch.DrawString(font, subItem.Text, subItem.location, SelectedItemColor);   // Draw in highlight color
                                else                                                                        // Else we're not hovering over the sub item..
                                    spriteBatch.DrawString(font, subItem.Text, subItem.location, color);               // Draw non highlight color
                            }
                            j++;                                                                    // Iterate to Next item in list, this is just for counting purposes.
                        }
                    }
                    else
                    {
                        foreach (MenuItem subItem in m.subMenu.menuItems)
                        {
                            if (subItem.Text != null)
                            {
                                spriteBatch.DrawString(font, subItem.Text, subItem.location + Shadow, Color.Black);                   // Draw Shadow First
                                spriteBatch.DrawString(font, subItem.Text, subItem.location, color);                // Draw non highlight color
                            }
                        }
                    }
                }

                i++;                                                                            // Iterate to Next item in list, this is just for counting purposes.
            }
        }

        /// <summary>
        /// This function will draw the menu with a drop shadow as well has a manual color selection for the 
        /// shadow. (Mostly Used to create the GAME OVER Menu and Pause Menu)
        /// </summary>
        /// <param name="spriteBatch">SpriteBatch variable from game</param>
        /// <param name="font">Font used in Menu display</param>
        /// <param name="color">Color used for non-selected menu items</param>
        /// <param name="offset">Value used for size of shadow </param>
        /// <param name="ShadowColor">Color for the shadow of the menu items</param>
        public void drawShadowed(SpriteBatch spriteBatch, SpriteFont font, Color color, float offset, Color ShadowColor)
        {
            Vector2 Shadow = new Vector2(offset, offset);
            int i = 0;                  // This int is used when the super menu is selected.
            int j = 0;                  // This int is used when the sub menu is selected.
            foreach (MenuItem m in menuItems)                                                   // For each menu item in the list of menu items..
            {
                j = 0;
                if (m.subMenu == null)                                                          // .. If the menu item isn't a sub menu, it's all the same, foreach's don't work
                {

                    if (selectedItem == i)
                    {
                        // The selected item's shadow is halfway between ShadowColor and the
                        // current highlight, so it pulses with it.
                        spriteBatch.DrawString(font, m.Text, m.location + Shadow, Color.Lerp(ShadowColor, SelectedItemColor, 0.5f));         // Draw the Menu Item Shadow
                        spriteBatch.DrawString(font, m.Text, m.location, SelectedItemColor);           // Draw in highlight color
                    }
                    else
                    {
                        spriteBatch.DrawString(font, m.Text, m.location + Shadow, ShadowColor);         // Draw the Menu Item Shadow
                        spriteBatch.DrawString(font, m.Text, m.location, color);                    // Draw non highlight color
                    }
                }
                else if (m.subMenu.menuItems[j] == null)                                         // .. If the first entry in the subMenu is null, it's pointless to read the rest, they are too.
                {

                    if (selectedItem == i)
                    {
                        spriteBatch.DrawString(font, m.Text, m.location + Shadow, Color.Lerp(ShadowColor, SelectedItemColor, 0.5f));         // Draw the Menu Item Shadow
                        spriteBatch.DrawString(font, m.Text, m.location, SelectedItemColor);           // Draw in highlight color
                    }
                    else
                    {
                        spriteBatch.DrawString(font, m.Text, m.location + Shadow, ShadowColor);         // Draw the Menu Item Shadow
                        spriteBatch.DrawString(font, m.Text, m.location, color);                    // Draw non highlight color
                    }
                }
                else                                                                            // .. If this menu item is a sub menu..
                {
                    if (selectedItem == i)                                                          // .. If we're hovering over this menu..
                    {
                        foreach (MenuItem subItem in m.subMenu.menuItems)                               // .. For each sub menu item in the list of sub menu items..
                        {

                            if (subItem.Text != null)
                            {
                                if (m.subMenu.selectedItem == j)                                            // If we're hovering over the sub menu option..
                                {
                                    spriteBatch.DrawString(font, subItem.Text, subItem.location + Shadow, Color.Lerp(ShadowColor, SelectedItemColor, 0.5f));
                                    spriteBatch.DrawString(font, subItem.Text, subItem.location, SelectedItemColor);   // Draw in highlight color
                                }
                                else
                                {                                                                        // Else we're not hovering over the sub item..
                                    spriteBatch.DrawString(font, subItem.Text, subItem.location + Shadow, ShadowColor);
                                    spriteBatch.DrawString(font, subItem.Text, subItem.location, color);               // Draw non highlight color
                                }
                            }
                            j++;                                                                    // Iterate to Next item in list, this is just for counting purposes.
                        }
                    }
                    else
                    {
                        foreach (MenuItem subItem in m.subMenu.menuItems)
                        {
                            if (subItem.Text != null)
                            {
                                spriteBatch.DrawString(font, subItem.Text, subItem.location + Shadow, ShadowColor);                   // Draw Shadow First
                                spriteBatch.DrawString(font, subItem.Text, subItem.location, color);                // Draw non highlight color
                            }
                        }
                    }
                }

                i++;                                                                            // Iterate to Next item in list, this is just for counting purposes.
            }
        }
        #endregion
    }
}
