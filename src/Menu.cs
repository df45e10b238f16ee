/*
 * A base menu state that lists buttons vertically, moves the selection with the D-pad and acts on
 * A or Y. It detects presses by edge from Statics.newState and Statics.oldState, which Game1
 * captures before and after each state machine update. Subclasses fill m_buttons before calling
 * OnEntry, which loads the background and computes the top of the layout from the button heights.
 * Updating needs at least one button. A button without a target opens the marketplace, after which
 * the menu is rebuilt through the overridable OnEntry.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;


namespace OhNoes
{
    class Menu : State
    {
        #region attributes
        protected Texture2D m_bg;
        protected String m_bgRef;
        protected List<MenuButton> m_buttons;
        private Vector2 m_position;
        private int m_yOffset; // for vertical layout
        protected int m_selection;
        protected GamePadState m_oldPadState, m_newPadState;
        #endregion

        #region ctors
        //new
        public Menu(StateMachine machine, String identifier, String background)
            : base(machine, identifier)
        {
            m_buttons = new List<MenuButton>();
            m_bgRef = background;
            m_position = new Vector2(0, 0);
            m_selection = 0;
        }
        #endregion

        #region methods
        private bool marketplaceshown=false;

        public override void OnEntry()
        {
            marketplaceshown = false;
            m_bg = Content.Load<Texture2D>(m_bgRef);

            //set some cuts ready for layout
            int height = (graphicsDevice.Viewport.Height / 2) +50;

            //set layout of menu buttons to be vertically centered
            m_yOffset = height;
            //locate the top-most button
            foreach (MenuButton btn in m_buttons)
            {
                // Each button lifts the top by half its height plus 10; for example, a 720-high
                // viewport starts at 410, and four 60 px buttons lift it by 40 each to 250.
                m_yOffset -= btn.Standard.Height / 2 + 10;
            }

            base.OnEntry();
        }

        protected override void Updating(GameTime gameTime)
        {
            
            // This runs once after the marketplace was opened. Clearing first stops the derived
            // OnEntry, which adds its buttons again, from duplicating them, and OnEntry resets the
            // flag.
            if (marketplaceshown == true)
            {
                //recreate menu state as signed in gamer may have changed (as quickly as it was needed to load)
                m_buttons.Clear();
                OnEntry();
            }
            
            //update the states
            m_newPadState = GamePad.GetState(PlayerIndex.One);
            //iterate through the menu options
            foreach (MenuButton btn in m_buttons)
            {
                btn.IsActive = false;
            }
            // m_selection must index an existing button; an empty list would throw here.
            m_buttons[m_selection].IsActive = true;

            // if down move forwards in list of options
            if (Statics.newState.IsButtonDown(Buttons.DPadDown) && Statics.oldState.IsButtonDown(Buttons.DPadDown) == false)
            {
                // Selection wraps: down on the last button selects the first, and up on the first
                // selects the last.
                if (m_selection < m_buttons.Count - 1)
                {
                    m_selection++;
                }
                else
                {
                    m_selection = 0;
                }
            }

            // if up move backwards in list of options
            if (Statics.newState.IsButtonDown(Buttons.DPadUp) && Statics.oldState.IsButtonDown(Buttons.DPadUp) == false)
            {
                if (m_selection > 0)
                {
                    m_selection--;
                }
                else
                {
                    m_selection = m_buttons.Count - 1;
                }
            }

            // if a is pressed, go to the option chosen (id already in buttons on click)
            if (Statics.newState.IsButtonDown(Buttons.A) && Statics.oldState.IsButtonDown(Buttons.A) == false)
            {
                // A null Target opens the marketplace instead of changing state. If that call
                // throws, Statics.cantbuy makes Game1 show its sign-in message box while in trial
                // mode.
                if (m_buttons[m_selection].Target != null)
                {
                    m_machine.ChangeState(m_buttons[m_selection].Target);
                }
                else
                {
                    try
                    {
                        Guide.ShowMarketplace(Statics.playerOne);
                        marketplaceshown = true;
                    }
                    catch
                    {
                        Statics.cantbuy=true;
                    }

                }
            }

            if (Statics.newState.IsButtonDown(Buttons.Y) && Statics.oldState.IsButtonDown(Buttons.Y) == false)
            {
                m_machine.ChangeState("OURGAMES");
            }


            m_oldPadState = GamePad.GetState(PlayerIndex.One);

            base.Updating(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            //iterate through the buttons and draw
            float selectedOption = m_yOffset;
            // Buttons are centred on a column 10 px left of screen centre; for example, a
            // 1280-wide viewport and a 200-wide active image put the left edge at 530.
            float xMax = graphicsDevice.Viewport.Width/2 - 10;
            spriteBatch.Begin();
            
            spriteBatch.Draw(m_bg, Vector2.Zero, Color.White);

            foreach (MenuButton item in m_buttons)
            {
                if (item.IsActive)
                {
                    spriteBatch.Draw(item.Active, new Vector2(xMax - item.Active.Width / 2, selectedOption + 50), Microsoft.Xna.Framework.Color.White);
                }
                else
                {
                    // The active image's width places the standard image too, so both images of a
                    // button share a left edge.
                    spriteBatch.Draw(item.Standard, new Vector2(xMax - item.Active.Width / 2, selectedOption + 50), Microsoft.Xna.Framework.Color.White);
                }
                //move down for the next option, item height plus padding
                selectedOption += item.Standard.Height + 20;
            }
            spriteBatch.End();
        }

        public override void OnExit()
        {
            // Emptied so that a subclass adding buttons in OnEntry starts from an empty list on
            // its next entry.
            m_buttons.Clear();
            base.OnExit();
        }
        #endregion
    }
}
