/*
 * Scrolls a side-on city backdrop in three building layers plus a tiled road and sky, each at its
 * own speed, for a parallax effect. The caller is expected to call Update once per frame,
 * AddBuilding whenever a new set of buildings should enter, and DrawSky, DrawBuildings and
 * DrawRoad inside an open SpriteBatch. Building textures and positions sit in parallel lists per
 * layer, so one index refers to the same building in both. The road and sky each use two copies of
 * one texture that leapfrog each other to form an endless strip.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace OhNoes
{
    class BackGroundScroller
    {
        /// <summary>
        /// Kept in step with m_ForegroundPositions: every Add and RemoveAt touches both lists at
        /// the same index, and any change must keep that pairing.
        /// </summary>
        List<Texture2D> m_ForegroundBuildings;
        List<SpecialV2> m_ForegroundPositions;
        //----------------------
        List<Texture2D> m_BackgroundBuildings;
        List<SpecialV2> m_BackgroundPositions;
        //----------------------
        List<Texture2D> m_FargroundBuildings;
        List<SpecialV2> m_FargroundPositions;
        //----------------------

        private Color m_FarColor;
        private Color m_backColor;

        private System.Random m_rnd;

        Texture2D[] m_buildings;
        Texture2D m_road;
        Vector2 m_roadPosA;
        Vector2 m_roadPosB;

        Texture2D m_sky;
        Vector2 m_skyPosA;
        Vector2 m_skyPosB;

        /// <summary>
        /// A reference wrapper around a Vector2, because List&lt;Vector2&gt; returns copies and
        /// `list[i].X -= 8` would not change the stored value; with a class the element is edited
        /// in place.
        /// </summary>
        private class SpecialV2
        {
            public Vector2 V2;
        }

        public BackGroundScroller(ContentManager content)
        {
            m_ForegroundBuildings = new List<Texture2D>();
            m_ForegroundPositions = new List<SpecialV2>();

            m_BackgroundBuildings = new List<Texture2D>();
            m_BackgroundPositions = new List<SpecialV2>();

            m_FargroundBuildings = new List<Texture2D>();
            m_FargroundPositions = new List<SpecialV2>();

            // Pool of ten building sprites that AddBuilding picks from at random for every layer.
            m_buildings = new Texture2D[10];
            m_rnd = new Random();

            m_buildings[0] = content.Load<Texture2D>("Buildings/Tower1");
            m_buildings[1] = content.Load<Texture2D>("Buildings/Tower2");
            m_buildings[2] = content.Load<Texture2D>("Buildings/Tower3");
            m_buildings[3] = content.Load<Texture2D>("Buildings/Tower4");
            m_buildings[4] = content.Load<Texture2D>("Buildings/Tower5");
            m_buildings[5] = content.Load<Texture2D>("Buildings/Tower6");
            m_buildings[6] = content.Load<Texture2D>("Buildings/Tower7");
            m_buildings[7] = content.Load<Texture2D>("Buildings/Tower8");
            m_buildings[8] = content.Load<Texture2D>("Buildings/Tower9");
            m_buildings[9] = content.Load<Texture2D>("Buildings/Tower10");

            m_road = content.Load<Texture2D>("Buildings/road_print");
            // Two road tiles 1280 apart at the same height, so one covers the screen while the
            // other follows on its right.
            m_roadPosA = new Vector2(0, 480);
            m_roadPosB = new Vector2(1280, 480);

            m_sky = content.Load<Texture2D>("Buildings/sky");
            m_skyPosA = new Vector2(0, 0);
            m_skyPosB = new Vector2(1280, 0);
            // Tints that darken the farther layers: far is drawn at half brightness, back slightly
            // brighter, foreground untinted.
            m_FarColor = new Color(128, 128, 128);
            m_backColor = new Color(200, 200, 200);
        }

        public void Update()
        {
            //foreground--------------------------------------
            for (int i = 0; i < m_ForegroundPositions.Count; i++) //removes building when off screen
            {
                // -200 is the cut-off past the left edge where a building is treated as gone.
                if (m_ForegroundPositions[i].V2.X < -200)
                {
                    m_ForegroundPositions.RemoveAt(i);
                    m_ForegroundBuildings.RemoveAt(i);
                }
            }
            for (int i = 0; i < m_ForegroundPositions.Count; i++) //updates position
            {
                // The foreground moves 8 per frame, the same as the road, so nearby buildings keep
                // pace with the ground while the back (4.5) and far (3) layers lag behind for
                // depth.
                m_ForegroundPositions[i].V2.X -= 8;
            }
            //background--------------------------------------
            for (int i = 0; i < m_BackgroundPositions.Count; i++) //removes building when off screen
            {
                if (m_BackgroundPositions[i].V2.X < -200)
                {
                    m_BackgroundPositions.RemoveAt(i);
                    m_BackgroundBuildings.RemoveAt(i);
                }
            }
            for (int i = 0; i < m_BackgroundPositions.Count; i++) //updates position
            {
                m_BackgroundPositions[i].V2.X -= 4.5f;
            }
            //farground--------------------------------------
            for (int i = 0; i < m_FargroundPositions.Count; i++) //removes building when off screen
            {
                if (m_FargroundPositions[i].V2.X < -200)
                {
                    m_FargroundPositions.RemoveAt(i);
                    m_FargroundBuildings.RemoveAt(i);
                }
            }
            for (int i = 0; i < m_FargroundPositions.Count; i++) //updates position
            {
                m_FargroundPositions[i].V2.X -= 3;
            }
            //road--------------------------------------
            m_roadPosA.X -= 8;
            m_roadPosB.X -= 8;

            // Example: A starts at 0 and B at 1280; after 160 frames A reaches -1280 and B reaches
            // 0, so A jumps to 1280 and sits right behind B again, and the two tiles never leave a
            // gap.
            if(m_roadPosA.X <= -1280)
            {
                m_roadPosA.X = 1280;
            }
            if (m_roadPosB.X <= -1280)
            {
                m_roadPosB.X = 1280;
            }
            //sky---------------------------------------
            m_skyPosA.X -= 1;
            m_skyPosB.X -= 1;

            // The sky wraps the same way as the road but moves only 1 per frame, so a full cycle
            // takes 1280 frames.
            if (m_skyPosA.X <= -1280)
            {
                m_skyPosA.X = 1280;
            }
            if (m_skyPosB.X <= -1280)
            {
                m_skyPosB.X = 1280;
            }
        }

        public void AddBuilding()
        {
            SpecialV2 temp = new SpecialV2();
            // Each call adds one building to each of the three layers, all starting at X 1300,
            // just right of the 1280 offset used for the second road and sky tile. The differing Y
            // values set each layer's baseline.
            temp.V2.X = 1300;
            temp.V2.Y = 50;

            // Next(0, 10) returns 0 to 9 and so always gives a valid index into m_buildings; each
            // layer draws its own independent pick.
            int randomSpriteNum = m_rnd.Next(0, 10);
            m_ForegroundBuildings.Add(m_buildings[randomSpriteNum]);
            m_ForegroundPositions.Add(temp);

            temp = new SpecialV2();
            temp.V2.X = 1300;
            temp.V2.Y = 00;

            randomSpriteNum = m_rnd.Next(0, 10);
            m_BackgroundBuildings.Add(m_buildings[randomSpriteNum]);
            m_BackgroundPositions.Add(temp);

            temp = new SpecialV2();
            temp.V2.X = 1300;
            temp.V2.Y = -40;

            randomSpriteNum = m_rnd.Next(0, 10);
            m_FargroundBuildings.Add(m_buildings[randomSpriteNum]);
            m_FargroundPositions.Add(temp);
        }

        public void DrawBuildings(SpriteBatch spritebatch)
        {
            // Drawing runs from far to back to foreground, so nearer layers paint over farther
            // ones.
            for (int i = 0; i < m_FargroundPositions.Count; i++)
            {
                spritebatch.Draw(m_FargroundBuildings[i], m_FargroundPositions[i].V2, m_FarColor);
            }
            for (int i = 0; i < m_BackgroundPositions.Count; i++)
            {
                spritebatch.Draw(m_BackgroundBuildings[i], m_BackgroundPositions[i].V2, m_backColor);
            }
            for (int i = 0; i < m_ForegroundPositions.Count; i++)
            {
                spritebatch.Draw(m_ForegroundBuildings[i], m_ForegroundPositions[i].V2, Color.White);
            }
        }

        public void DrawRoad(SpriteBatch spritebatch)
        {
            spritebatch.Draw(m_road, m_roadPosA, Color.White);
            spritebatch.Draw(m_road, m_roadPosB, Color.White);
        }

        public void DrawSky(SpriteBatch spritebatch)
        {
            spritebatch.Draw(m_sky, m_skyPosA, Color.White);
            spritebatch.Draw(m_sky, m_skyPosB, Color.White);
        }

    }
}
