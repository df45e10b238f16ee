/*
 * Menu button built from two texture asset names, with no behaviour of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OhNoes
{
    class BuyButton : MenuButton
    {
        /// <summary>
        /// Passes null as the base's third argument.
        /// </summary>
        public BuyButton(string texA, string texB, ContentManager content)
            : base(texA, texB, null, content)
        {
        }
    }
}
