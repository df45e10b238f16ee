/*
 * Plays a sprite-sheet animation by stepping a frame index across columns and then rows, and
 * drawing the matching slice of one texture. Callers call Update then Draw each tick. Update
 * advances exactly one frame per call. Draw cuts the current frame through AnimRect and sends it
 * to the SpriteBatch given to the constructor, so it must run between that batch's Begin and End.
 * A non-looping animation raises Finished when it wraps past its last row, and owners can poll
 * that to discard it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace OhNoes
{
    class Animation
    {
        private Texture2D _anim;
        private Point _frameSize;
        private Point _currentFrame;
        /// <summary>
        /// Frames per row in X and number of rows in Y; a Y of 0 acts like 1, because the row index
        /// wraps back to 0 on its first overflow.
        /// </summary>
        private Point _sheetSize;
        private Vector2 _position;
        private bool _loopAnim;
        private bool _canDelete;
        private Rectangle _animRect;
        /// <summary>
        /// Kept from the constructor; every Draw goes through this batch rather than one supplied
        /// at draw time.
        /// </summary>
        private SpriteBatch _spriteBatch;
        private Color _color;

        // ctor
        public Animation(String txName, Point frameSize, Point currentFrame, Point sheetSize, Vector2 position, bool loop, ContentManager manager, ref SpriteBatch S)
        {
            _anim = manager.Load<Texture2D>(txName);
            _frameSize = frameSize;
            _currentFrame = currentFrame;
            _sheetSize = sheetSize;
            _position = position;
            _loopAnim = loop;
            _canDelete = false;
            _spriteBatch = S;
            _color = Color.White;
        }

        // update animation frame
        public void Update()
        {
            // check sprite sheet for next frame 
            this._currentFrame.X++;
            if (this._currentFrame.X >= this._sheetSize.X)
            {
                // set to first column of new row
                this._currentFrame.X = 0;
                this._currentFrame.Y++;
                // Example with a 10x0 sheet: X runs 0 to 9, and at 10 it resets to 0 and Y steps
                // to 1. That is already >= 0, so Y returns to 0 and the animation cycles through
                // the top row only.
                if (this._currentFrame.Y >= this._sheetSize.Y)
                {
                    // end of anim, reset anim frame to top row 
                    this._currentFrame.Y = 0;
                    // Only a non-looping animation is flagged here; a looping one never sets
                    // Finished by itself, though the public setter can.
                    if (!_loopAnim)
                    {
                        // anim not looping so check if it is at the end
                        this._canDelete = true;
                    }
                }
            }
        }

        // draw animation at its present frame
        public void Draw()
        {
           _spriteBatch.Draw(_anim, _position, AnimRect(), _color);
        }

        // texture property
        public Texture2D texture
        {
            get
            {
                return _anim;
            }
            set
            {
                _anim = value;
            }
        }

        // anim rectangle property
        public Rectangle AnimRect()
        {

            // The source rectangle is the frame index scaled by the frame size; for example, frame
            // (3, 0) with 250x350 frames gives X 750, Y 0, 250 wide and 350 high.
            this._animRect.X = this._currentFrame.X * this._frameSize.X;
            this._animRect.Y = this._currentFrame.Y * this._frameSize.Y;
            this._animRect.Width = this._frameSize.X;
            this._animRect.Height = this._frameSize.Y;
            return _animRect;
        }

        // get and set animation position
        public Vector2 Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
            }
        }

        // get frame size
        public Point FrameSize
        {
            get
            {
                return _frameSize;
            }
        }

        // delete status
        public bool Finished
        {
            get
            {
                return _canDelete;
            }
            set
            {
                _canDelete = value;
            }
        }

        public Color RenderColour
        {
            set
            {
                _color = value;
            }
            get
            {
                return _color;
            }
        }
    }
}
