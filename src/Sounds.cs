/*
 * Keeps a static table of sound effects keyed by short names and plays them at three-quarter
 * volume. Initialize must run once before any Play call, loading every asset through the content
 * manager. PlayRandomScream and PlayRandomExplosion pick a key with the caller's Random and route
 * it through Play.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OhNoes
{
    public static class Sound
    {
        #region Attributes

        /// <summary>
        /// Null until Initialize runs; calling Initialize again replaces it with a freshly loaded
        /// table.
        /// </summary>
        private static Dictionary<string, SoundEffect> SoundsDictionary;

        #endregion
        #region Methods

        /// <summary>
        /// Keys must be unique, since Dictionary.Add throws on a repeated name; a missing asset
        /// makes content.Load throw, leaving the table partly filled.
        /// </summary>
        public static void Initialize(ContentManager content)
        {
            SoundsDictionary = new Dictionary<string, SoundEffect>();

            SoundsDictionary.Add("FScream1", content.Load<SoundEffect>("Sounds/FScream1"));
            SoundsDictionary.Add("FScream2", content.Load<SoundEffect>("Sounds/FScream2"));
            SoundsDictionary.Add("FScream3", content.Load<SoundEffect>("Sounds/FScream3"));
            SoundsDictionary.Add("FScream4", content.Load<SoundEffect>("Sounds/FScream4"));
            SoundsDictionary.Add("FScream5", content.Load<SoundEffect>("Sounds/FScream5"));

            SoundsDictionary.Add("MScream1", content.Load<SoundEffect>("Sounds/MScream1"));
            SoundsDictionary.Add("MScream2", content.Load<SoundEffect>("Sounds/MScream2"));
            SoundsDictionary.Add("MScream3", content.Load<SoundEffect>("Sounds/MScream3"));
            SoundsDictionary.Add("MScream4", content.Load<SoundEffect>("Sounds/MScream4"));
            SoundsDictionary.Add("MScream5", content.Load<SoundEffect>("Sounds/MScream5"));

            SoundsDictionary.Add("Explosion1", content.Load<SoundEffect>("Sounds/Explosion1"));
            SoundsDictionary.Add("Explosion2", content.Load<SoundEffect>("Sounds/Explosion2"));
            SoundsDictionary.Add("Explosion3", content.Load<SoundEffect>("Sounds/Explosion3"));
            SoundsDictionary.Add("Explosion4", content.Load<SoundEffect>("Sounds/Explosion4"));
            SoundsDictionary.Add("Explosion5", content.Load<SoundEffect>("Sounds/Explosion5"));

            SoundsDictionary.Add("Cat", content.Load<SoundEffect>("Sounds/Cat"));
            SoundsDictionary.Add("Duck", content.Load<SoundEffect>("Sounds/Duck"));
            SoundsDictionary.Add("Rabbit", content.Load<SoundEffect>("Sounds/Rabbit"));

            SoundsDictionary.Add("Raid", content.Load<SoundEffect>("Sounds/Raid"));
            SoundsDictionary.Add("Nuke", content.Load<SoundEffect>("Sounds/Nuke"));
            // The key Laser maps to the asset named Laser1, so callers must use Laser.
            SoundsDictionary.Add("Laser", content.Load<SoundEffect>("Sounds/Laser1"));

            SoundsDictionary.Add("Click", content.Load<SoundEffect>("Sounds/Click"));
        }

        public static void Play(string name)
        {
            SoundEffect sound;
            // An unregistered name leaves sound null, so the following Play call throws a
            // NullReferenceException.
            SoundsDictionary.TryGetValue(name, out sound);
            // The arguments are volume 0.75, pitch 0 for no shift, and pan 0 for centred.
            sound.Play(.75f, 0, 0);
        }

        
        public static void PlayRandomScream(System.Random rnd)
        {
            string chosen;
            // Next has an exclusive upper bound, so it yields 0 to 9, one value per case, and the
            // default branch is never taken; male and female screams each get a 50% chance.
            int which = rnd.Next(0, 10);
           switch (which)
           {
               case 0: chosen = "MScream1";
                   break;
               case 1: chosen = "MScream2";
                   break;
               case 2: chosen = "MScream3";
                   break;
               case 3: chosen = "MScream4";
                   break;
               case 4: chosen = "MScream5";
                   break;
               case 5: chosen = "FScream1";
                   break;
               case 6: chosen = "FScream2";
                   break;
               case 7: chosen = "FScream3";
                   break;
               case 8: chosen = "FScream4";
                   break;
               case 9: chosen = "FScream5";
                   break;
               default: chosen = "MScream1";
                   break;
           }
           // Play always receives one of the ten scream keys registered in Initialize.
           Play(chosen);
        }
        public static void PlayRandomExplosion(System.Random rnd)
        {
            string chosen;
            // Yields 0 to 4, so each explosion has a one-in-five chance and the default branch is
            // never reached.
            int which = rnd.Next(0, 5);
            switch(which)
            {
                case 0:
                    chosen = "Explosion1";
                    break;
                case 1:
                    chosen = "Explosion2";
                    break;
                case 2:
                    chosen = "Explosion3";
                    break;
                case 3:
                    chosen = "Explosion4";
                    break;
                case 4:
                    chosen = "Explosion5";
                    break;
                default:
                    chosen = "Explosion1";
                    break;
            }
            Play(chosen);
        }

        #endregion
    }
}
