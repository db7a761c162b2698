/*
 * A menu entry built from a deselected image and a selected image, both loaded from one asset
 * folder. Select, Deselect and Hide choose which image of the pair shows, and every position
 * change moves both so that they stay stacked. The index is only stored and returned, for the
 * caller to order buttons by.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;


namespace Mower
{
    public class MenuButton
    {
        #region Private Members


        private string name;
        private Vector2 position;
        private Vector2 normalPosition;
        private Engine.Image[] images = new Engine.Image[2];  // Deselected=0 then Selected=1 .
        private int index;


        #endregion


        #region Public Methods


        public MenuButton(int index_)
        {
            index = index_;
        }


        public void SetName(string name_)
        {
            name = name_;
        }


        public string GetName()
        {
            return name;
        }


        public void Position(Vector2 position_)
        {
            position = position_;
            UpdateImagePositions();
        }


        /// <summary>
        /// Home point only; the images stay put until SetPositionToNormal.
        /// </summary>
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
            images[0].Position(position);
            images[1].Position(position);
        }


        public Vector2 GetPosition()
        {
            return position;
        }


        /// <summary>
        /// Asset names a folder under Menus\Buttons holding the Deselected and Selected images.
        /// Both start hidden, and name is overwritten with asset, replacing any earlier SetName.
        /// This must run before any positioning call.
        /// </summary>
        public void Load(ContentManager content, string asset)
        {
            images[0] = new Engine.Image(content, @"Menus\Buttons\" + asset + @"\Deselected");
            images[1] = new Engine.Image(content, @"Menus\Buttons\" + asset + @"\Selected");

            images[1].Hide();
            images[0].Hide();

            name = asset;
        }


        public void Select()
        {
            images[0].Hide();
            images[1].Show();
        }


        public void Deselect()
        {
            images[0].Show();
            images[1].Hide();
        }


        public void Hide()
        {
            images[0].Hide();
            images[1].Hide();
        }


        public void Move(Vector2 amount)
        {
            Position(position + amount);
        }


        public int GetIndex()
        {
            return index;
        }


        public void SetIndex(int index_)
        {
            index = index_;
        }


        #endregion


    }
}
