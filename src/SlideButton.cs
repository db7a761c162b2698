/*
 * A menu entry that cycles through a list of options. Each option has a deselected image and a
 * selected image, all placed at the button's position, with an arrow image on either side.
 * NextOption and PreviousOption only move currentOption with wraparound, and the visible image
 * changes when Select or Deselect runs afterwards. Load must run before any positioning call
 * because the arrows are placed there, and at least one AddOption must come before
 * GetCurrentOption.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using System.Collections.Generic;


namespace Mower
{
    public class SlideButton
    {
        #region Private Members


        private string name;
        private Engine.Image leftArrow;
        private Engine.Image rightArrow;
        /// <summary>
        /// Offsets from the button position: the left arrow goes at (-50, 7) and the right arrow at
        /// (-50 + 180, 7) = (130, 7).
        /// </summary>
        private const int LEFT_ARROW_X_OFFSET = -50;
        private const int ARROW_DISTANCE = 180;
        private const int ARROWS_Y_OFFSET = 7;
        private const float ARROW_SCALE = 0.75f;
        private Vector2 position;
        private Vector2 normalPosition;
        private List<Engine.Image[]> optionsImages= new List<Engine.Image[]>(); // Deselected=0 then Selected=1 .
        private Engine.Image[] images = new Engine.Image[2]; // Deselected=0 then Selected=1 .
        private List<string> options = new List<string>();
        /// <summary>
        /// Starts at the second option, not at defaultOption; SetDefaultOption moves it to 0.
        /// </summary>
        private int currentOption=1;
        private int defaultOption = 0;
        private int index;


        #endregion


        #region Public Methods


        public SlideButton(int index_)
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
            // The arrows get their 0.75 scale here, the first time the button is positioned.
            Vector2 leftArrowPos = position + new Vector2(LEFT_ARROW_X_OFFSET, ARROWS_Y_OFFSET);
            Vector2 rightArrowPos = position + new Vector2(LEFT_ARROW_X_OFFSET + ARROW_DISTANCE, ARROWS_Y_OFFSET);
            leftArrow.Position(leftArrowPos);
            rightArrow.Position(rightArrowPos);
            leftArrow.SetScale(new Vector2(ARROW_SCALE));
            rightArrow.SetScale(new Vector2(ARROW_SCALE));

            // All option images share one spot, and visibility decides which one is seen.
            foreach (Engine.Image[] imageArray in optionsImages)
            {
                imageArray[0].Position(position);
                imageArray[1].Position(position);
            }

        }


        public Vector2 GetPosition()
        {
            return position;
        }


        public void Load(ContentManager content)
        {
            leftArrow = new Engine.Image(content, @"Menus\Slide Arrows\Left");
            rightArrow = new Engine.Image(content, @"Menus\Slide Arrows\Right");

            leftArrow.Hide();
            rightArrow.Hide();
        }


        /// <summary>
        /// Loads the option's pair from Menus\Buttons\asset, hidden, and appends it; the option's
        /// text is the asset name. An option added after positioning stays at its default position
        /// until Position or SetPositionToNormal runs again.
        /// </summary>
        public void AddOption(ContentManager content, string asset)
        {
            Engine.Image[] imageArray = new Engine.Image[2];
            imageArray[0] = new Engine.Image(content, @"Menus\Buttons\" + asset + @"\Deselected");
            imageArray[1] = new Engine.Image(content, @"Menus\Buttons\" + asset + @"\Selected");
            imageArray[0].Hide();
            imageArray[1].Hide();
            optionsImages.Add(imageArray);
            options.Add(asset);
        }


        public void Move(Vector2 amount)
        {
            Position(position + amount);
        }


        /// <summary>
        /// Shows both arrows and only the current option's selected image, and hides every other
        /// image.
        /// </summary>
        public void Select()
        {
            leftArrow.Show();
            rightArrow.Show();

            for (int i = 0; i < (optionsImages.Count ); i++)
            {
                if (i == currentOption)
                {
                    optionsImages[i][0].Hide();
                    optionsImages[i][1].Show();
                }
                else
                {
                    optionsImages[i][0].Hide();
                    optionsImages[i][1].Hide();
                }
            }
        }


        /// <summary>
        /// Hides the arrows and shows only the current option's deselected image.
        /// </summary>
        public void Deselect()
        {
            leftArrow.Hide();
            rightArrow.Hide();
            
            for (int i = 0; i < (optionsImages.Count); i++)
            {
                if (i == currentOption)
                {
                    optionsImages[i][0].Show();
                    optionsImages[i][1].Hide();
                }
                else
                {
                    optionsImages[i][0].Hide();
                    optionsImages[i][1].Hide();
                }
            }
        }


        public void Hide()
        {
            leftArrow.Hide();
            rightArrow.Hide();

            for (int i = 0; i < (optionsImages.Count); i++)
            {
                optionsImages[i][0].Hide();
                optionsImages[i][1].Hide();
            }
        }


        /// <summary>
        /// Wraps past the last option: with three options, 2 becomes 0.
        /// </summary>
        public void NextOption()
        {
            currentOption++;
            if (currentOption > options.Count - 1)
                currentOption = 0;
        }


        /// <summary>
        /// Wraps below zero to the last option: with three options, 0 becomes 2.
        /// </summary>
        public void PreviousOption()
        {
            currentOption--;
            if (currentOption < 0)
                currentOption = options.Count - 1;
        }


        public int GetIndex()
        {
            return index;
        }


        /// <summary>
        /// Returns the asset name that AddOption stored for the current option.
        /// </summary>
        public string GetCurrentOption()
        {
            return options[currentOption];
        }


        public void SetDefaultOption()
        {
            currentOption = defaultOption;
        }


        #endregion


    }
}
