/*
 * Holds one line of menu text with its position, scale, colour and hidden flag, and draws it only
 * when Write is called, through Engine.Text.Write. Positioning calls just update fields; nothing
 * is drawn until the next Write.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;


namespace Mower
{
    public class MenuText
    {
        #region Private Members


        private string name;
        private string text;
        private Vector2 position;
        private Vector2 normalPosition;
        /// <summary>
        /// False by default, so the text draws until Hide is called.
        /// </summary>
        private bool hidden;
        private float scale = 1.0f;
        /// <summary>
        /// Nothing in this class changes the colour after this, so it stays white.
        /// </summary>
        private Color color = Color.White;

        #endregion


        #region Public Methods


        public void SetName(string name_)
        {
            name = name_;
        }


        public string GetName()
        {
            return name;
        }


        public void SetText(string message)
        {
            text = message;
        }


        public string GetText()
        {
            return text;
        }


        public void SetScale(float scale_)
        {
            scale = scale_;
        }


        public void Position(Vector2 position_)
        {
            position = position_;
        }


        public Vector2 GetPosition()
        {
            return position;
        }


        public void SetNormalPosition(Vector2 position_)
        {
            normalPosition = position_;
        }


        public Vector2 GetNormalPosition()
        {
            return normalPosition;
        }


        public void SetPositionToNormal()
        {
            position = normalPosition;
        }


        public void Move(Vector2 amount)
        {
            Position(GetPosition() + amount);
        }


        public void Show()
        {
            hidden = false;
        }


        public void Hide()
        {
            hidden = true;
        }


        /// <summary>
        /// Passes an extra true argument to Engine.Text.Write, which the highlight overload leaves
        /// out.
        /// </summary>
        public void Write()
        {
            if (hidden == false)
                Engine.Text.Write(position.X, position.Y, text, color, scale, true);
        }


        /// <summary>
        /// Highlight draws in yellow for this call only; the stored colour is unchanged.
        /// </summary>
        public void Write(bool highlight)
        {
            if (hidden == false)
            {
                if (highlight == true)
                    Engine.Text.Write(position.X, position.Y, text, Color.Yellow, scale);
                else
                    Engine.Text.Write(position.X, position.Y, text, color, scale);
            }
        }


        #endregion


    }
}
