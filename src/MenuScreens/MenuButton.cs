/*
 * Holds one menu entry: the normal and selected textures loaded through the ContentManager and the
 * name of the state it leads to. IsActive is a plain flag that menu code sets and reads; this
 * class never changes it on its own.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace OhNoes
{
    class MenuButton
    {
        /// <summary>
        /// Variables
        /// </summary>
        bool m_isActive;
        string m_targetState;
        Texture2D m_Normal;
        Texture2D m_Selected;

        /// <summary>
        /// Accessors
        /// </summary>
        public bool IsActive { get { return m_isActive; } set { m_isActive = value; } }
        public string Target { get { return m_targetState; } }
        public Texture2D Standard { get { return m_Normal; } set { m_Normal = value; } }
        public Texture2D Active { get { return m_Selected; } set { m_Selected = value; } }

        /// <summary>
        /// Both textures are loaded at once from the given asset names, and the target state name
        /// is stored as given.
        /// </summary>
        public MenuButton(string normal, string selected, string target, ContentManager content)
        {
            m_Normal = content.Load<Texture2D>(normal);
            m_Selected = content.Load<Texture2D>(selected);
            m_targetState = target;
        }
    }
}
