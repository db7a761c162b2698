/*
 * Wraps one engine image as a movable label. Load creates the image hidden, and every position
 * change goes through Position so that the image follows the stored point. A separate normal
 * position is kept as a home point, which SetPositionToNormal returns to. Load has to run before
 * any call that touches the image.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;


namespace Mower
{
    public class Label
    {
        #region Private Members


        private Engine.Image image;
        private Vector2 position;
        /// <summary>
        /// Home point only; setting it does not move the image until SetPositionToNormal is called.
        /// </summary>
        private Vector2 normalPosition;


        #endregion


        #region Public Methods


        public void Position(Vector2 position_)
        {
            position = position_;
            UpdateImagePositions();
        }


        public void SetNormalPosition(Vector2 position)
        {
            normalPosition = position;
        }


        public Vector2 GetNormalPosition()
        {
            return normalPosition;
        }


        public void SetPositionToNormal()
        {
            position = normalPosition;
            UpdateImagePositions();
        }


        private void UpdateImagePositions()
        {
            image.Position(position);
        }


        public Vector2 GetPosition()
        {
            return position;
        }


        public void Load(ContentManager content, string asset)
        {
            image = new Engine.Image(content, asset);
            image.Hide();
        }


        public void Hide()
        {
            image.Hide();
        }


        public void Show()
        {
            image.Show();
        }


        public void SetScale(Vector2 scale)
        {
            image.SetScale(scale);
        }


        public void Move(Vector2 amount)
        {
            // Goes through Position so the image moves along with the stored point.
            Position(position + amount);
        }


        public void CenterHandle()
        {
            image.CenterHandle();
        }


        #endregion


    }

}
