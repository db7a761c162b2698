/*
 * Holds the visual elements of one menu screen (a title image, push buttons, slide buttons that
 * cycle through text options, labels and text lines) and turns input aimed at them into navigation
 * and settings changes. Push buttons and slide buttons share one index space, taken from their
 * combined count when each is added, so a single "current button" number picks out either kind.
 * Labels added without a position take a layout row but no index. Each element keeps a normal
 * position. PrepareToSlide parks everything a screen width to the right, MoveAllButtons shifts it,
 * and CheckButtonsSlide or CheckButtonsFall report when an entry or exit movement has finished.
 * Click and SlideClick branch on this menu's Menus value and the chosen element's name, then call
 * MenuManager, Level, Player and Guide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Engine;

namespace Mower
{
    /// <summary>
    /// One instance per menu screen. Its behaviour comes from the Menus value set through
    /// SetMenuName, not from its own type.
    /// </summary>
    public class Menu
    {
        #region Fields

        /// <summary>
        /// Click, SlideClick and Draw compare this value against specific Menus members, so a menu
        /// with no matching branch shows its elements but ignores clicks.
        /// </summary>
        private Menus menuName;
        /// <summary>
        /// HideAll and PrepareToSlide dereference this without a null check, so SetTitle must run
        /// before either of them.
        /// </summary>
        private Image title;
        /// <summary>
        /// Each push button's index shares a numbering with the slide buttons below, and that index
        /// is what Click and UpdateCurrentButton match against.
        /// </summary>
        private List<MenuButton> buttons = new List<MenuButton>();
        private List<SlideButton> slideButtons = new List<SlideButton>();
        /// <summary>
        /// Labels have no index and can never be selected. They are only shown, hidden and moved
        /// with the rest.
        /// </summary>
        private List<Label> labels = new List<Label>();
        private List<MenuText> texts = new List<MenuText>();
        /// <summary>
        /// Only stored and returned here. Nothing in this class checks it against the number of
        /// buttons.
        /// </summary>
        private int defaultSelection = 0;
        /// <summary>
        /// Counts only labels placed by the automatic layout overload of AddLabel, so they push
        /// later automatic rows down. Labels given an explicit position are not counted.
        /// </summary>
        private int numOfLabels = 0;

        #endregion Fields

        #region Properties

        public void SetMenuName(Menus menuName_) { menuName = menuName_; }

        public Menus GetMenuName() { return menuName; }

        /// <summary>
        /// The asset is loaded from the Menus\Title folder. The title starts hidden and is shown by
        /// PrepareToSlide.
        /// </summary>
        public void SetTitle(ContentManager content, string asset,
            Vector2 position, bool centerhandle)
        {
            title = new Image(content, "Menus\\Title\\" + asset);
            title.Position(position);
            if (centerhandle)
                title.CenterHandle();
            title.Hide();
        }

        /// <summary>
        /// Puts the label in the next automatic row. The row number is buttons + slide buttons +
        /// auto-placed labels. For example, after two buttons and one earlier auto label the row is
        /// 3, so Y = TOP_EDGE_OF_BUTTONS + 3 * BUTTON_SPACING.
        /// </summary>
        public void AddLabel(ContentManager content, string asset)
        {
            Label label = new Label();
            label.Load(content, @"Menus\Labels\" + asset);
            label.Hide();

            label.SetNormalPosition(new Vector2(MenuManager.LEFT_EDGE_OF_BUTTONS,
                MenuManager.TOP_EDGE_OF_BUTTONS +
                ((buttons.Count + slideButtons.Count + numOfLabels) * MenuManager.BUTTON_SPACING)));

            labels.Add(label);
            // Incremented after the position is computed, so this label occupies the current row
            // and the next automatic element goes one row lower.
            numOfLabels++;
        }
        /// <summary>
        /// An explicitly placed label does not touch numOfLabels, so it does not shift the
        /// automatic layout of anything added after it.
        /// </summary>
        public void AddLabel(ContentManager content, string asset, Vector2 position)
        {
            Label label = new Label();
            label.Load(content, @"Menus\Labels\" + asset);
            label.SetNormalPosition(position);
            label.Hide();
            labels.Add(label);
        }
        /// <summary>
        /// Same as the explicit-position overload, with the option to centre the label's handle on
        /// its position.
        /// </summary>
        public void AddLabel(ContentManager content, string asset, Vector2 position,
            bool centerHandle)
        {
            Label label = new Label();
            label.Load(content, @"Menus\Labels\" + asset);
            label.SetNormalPosition(position);
            label.Hide();
            if (centerHandle)
                label.CenterHandle();
            labels.Add(label);
        }
        /// <summary>
        /// Adds a scale on top of the explicit position and optional centring.
        /// </summary>
        public void AddLabel(ContentManager content, string asset, Vector2 position,
            bool centerHandle, Vector2 scale)
        {
            Label label = new Label();
            label.Load(content, @"Menus\Labels\" + asset);
            label.SetNormalPosition(position);
            label.Hide();
            if (centerHandle)
                label.CenterHandle();
            label.SetScale(scale);
            labels.Add(label);
        }
        /// <summary>
        /// The index is the combined button and slide count before this button is added, so the
        /// first selectable element gets 0. The row also counts auto labels, so index and row can
        /// differ. A label followed by a button gives the button index 0 in row 1.
        /// </summary>
        public void AddButton(ContentManager content, string asset)
        {
            MenuButton button = new MenuButton(buttons.Count + slideButtons.Count);
            button.Load(content, asset);
            button.SetNormalPosition(new Vector2(MenuManager.LEFT_EDGE_OF_BUTTONS,
                MenuManager.TOP_EDGE_OF_BUTTONS +
                ((buttons.Count + slideButtons.Count + numOfLabels) * MenuManager.BUTTON_SPACING)));
            buttons.Add(button);
        }
        /// <summary>
        /// Placed at the given position, but it still takes the next shared index as AddButton
        /// does.
        /// </summary>
        public void AddButton(ContentManager content, string asset, Vector2 position)
        {
            MenuButton button = new MenuButton(buttons.Count + slideButtons.Count);
            button.Load(content, asset);
            button.SetNormalPosition(position);
            buttons.Add(button);
        }
        /// <summary>
        /// Removes only the first push button with a matching name. If nothing matches, the list is
        /// unchanged, but NormalizeButtons still runs.
        /// </summary>
        public void RemoveButton(string name)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].GetName() == name)
                {
                    buttons.Remove(buttons[i]);
                    // Stopping after one removal also keeps the loop from skipping the element
                    // that shifts into the removed slot.
                    break;
                }
            }
            NormalizeButtons();
        }
        /// <summary>
        /// Renumbers push buttons 0, 1, 2… and puts them in consecutive rows by their position in
        /// the buttons list alone. Slide buttons and auto labels are not counted in either the
        /// index or the row.
        /// </summary>
        public void NormalizeButtons()
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].SetNormalPosition(new Vector2(MenuManager.LEFT_EDGE_OF_BUTTONS,
                    MenuManager.TOP_EDGE_OF_BUTTONS + (i * MenuManager.BUTTON_SPACING)));
                buttons[i].SetIndex(i);
            }
        }
        /// <summary>
        /// The index is taken as in AddButton. Options are added in list order, and the name is
        /// what SlideClick compares against ("Inverted", "Vibration", "Menu Selecter").
        /// </summary>
        public void AddSlideButton(ContentManager content, string name, List<string> options)
        {
            SlideButton button = new SlideButton(buttons.Count + slideButtons.Count);
            button.Load(content);
            foreach (string option in options)
            {
                button.AddOption(content, option);
            }
            // Uses the same row formula as AddLabel and AddButton, so slide buttons interleave
            // with them in the order they were added.
            button.SetNormalPosition(new Vector2(MenuManager.LEFT_EDGE_OF_BUTTONS,
                MenuManager.TOP_EDGE_OF_BUTTONS +
                ((buttons.Count + slideButtons.Count + numOfLabels) * MenuManager.BUTTON_SPACING)));
            button.SetName(name);
            slideButtons.Add(button);
        }
        /// <summary>
        /// Explicit-position variant. It still consumes the next shared index.
        /// </summary>
        public void AddSlideButton(ContentManager content, string name, Vector2 position,
            List<string> options)
        {
            SlideButton button = new SlideButton(buttons.Count + slideButtons.Count);
            button.Load(content);
            foreach (string option in options)
            {
                button.AddOption(content, option);
            }
            button.SetNormalPosition(position);
            button.SetName(name);
            slideButtons.Add(button);
        }
        /// <summary>
        /// Texts are identified by name and have no selection index. This overload uses a scale of
        /// 1.0.
        /// </summary>
        public void AddText(string name, string message, Vector2 position)
        {
            MenuText text = new MenuText();
            text.SetName(name);
            text.SetText(message);
            text.SetNormalPosition(position);
            text.SetScale(1.0f);
            texts.Add(text);
        }
        /// <summary>
        /// Same as the overload above, but with a caller-chosen scale.
        /// </summary>
        public void AddText(string name, string message, Vector2 position, float scale)
        {
            MenuText text = new MenuText();
            text.SetName(name);
            text.SetText(message);
            text.SetNormalPosition(position);
            text.SetScale(scale);
            texts.Add(text);
        }
        /// <summary>
        /// Returns the live list rather than a copy, so changes made by the caller show up in Draw
        /// and in the movement methods.
        /// </summary>
        public List<MenuText> GetTexts()
        {
            return texts;
        }
        public void SetDefaultSelection(int selection)
        {
            defaultSelection = selection;
        }
        public int GetDefaultSelection()
        {
            return defaultSelection;
        }
        /// <summary>
        /// Snaps buttons, slide buttons and texts straight to their normal positions and shows the
        /// labels. It does not change button or text visibility and does not touch the title.
        /// </summary>
        public void SetMenuConfiguration()
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].SetPositionToNormal();
            }
            for (int i = 0; i < slideButtons.Count; i++)
            {
                slideButtons[i].SetPositionToNormal();
            }
            for (int i = 0; i < labels.Count; i++)
            {
                labels[i].Show();
            }
            for (int i = 0; i < texts.Count; i++)
            {
                texts[i].SetPositionToNormal();
            }
        }
        public MenuButton GetButton()
        {
            return null;
        }

        #endregion Properties

        #region Methods

        public void Load()
        {
        }

        /// <summary>
        /// Only the text lines are written here. On the three after-game high-score menus, while
        /// HighScoresManager reports a highlight, the text whose position in the texts list equals
        /// the highlight index is written with the highlight flag set.
        /// </summary>
        public void Draw()
        {
            if (HighScoresManager.IsHighLighted() && 
                (menuName == Menus.AfterGameNormalHighScores || 
                menuName == Menus.AfterGameSurvivalHighScores ||
                menuName == Menus.AfterGameWChallengeHighScores))
            {
                for (int i = 0; i < texts.Count; i++)
                {
                    // The comparison uses list position, so the highlight index refers to the
                    // order in which AddText was called for this menu.
                    if (i == HighScoresManager.GetHighLightIndex())
                        texts[i].Write(true);
                    else
                        texts[i].Write();
                }
            }
            else
            {
                for (int i = 0; i < texts.Count; i++)
                {
                    texts[i].Write();
                }
            }
        }

        /// <summary>
        /// Looks up the name of the push button whose index equals currentButton. If currentButton
        /// belongs to a slide button, the name stays empty and no branch below acts.
        /// </summary>
        public void Click(int currentButton, SoundEffect soundClick)
        {
            string name = "";
            foreach (MenuButton button in buttons)
            {
                // The loop does not break, so if two buttons share an index the later one's name
                // is used.
                if (button.GetIndex() == currentButton)
                    name = button.GetName();
            }
            // Start menu
            if (menuName == Menus.Start)
            {
                if (name == "Play")
                {
                    // The transition only happens when HighScoresManager.Initialize returns true.
                    // The click sound plays either way.
                    if (HighScoresManager.Initialize())
                    {
                        // In trial mode the trial main menu is used. Its Play leads to a game-type
                        // menu that offers only Normal.
                        if (Guide.IsTrialMode)
                            MenuManager.BeginTransitionFull(Menus.MainTrial);
                        else
                            MenuManager.BeginTransitionFull(Menus.Main);
                    }
                    soundClick.Play();
                }
            }
            // Main menu
            else if (menuName == Menus.Main)
            {
                if (name == "Play")
                {
                    MenuManager.BeginTransitionFull(Menus.GameType);
                    soundClick.Play();
                }
                else if (name == "Highscores")
                {
                    MenuManager.BeginTransitionFull(Menus.NormalHighScores);
                    soundClick.Play();
                }
                else if (name == "Options")
                {
                    MenuManager.BeginTransitionFull(Menus.Options);
                    soundClick.Play();
                }
                else if (name == "Credits")
                {
                    // Only a message is posted, and MenuManager handles it. This branch plays no
                    // click sound.
                    MenuManager.SetMessage("Play Credits");
                }
                else if (name == "Quit")
                {
                    MenuManager.SetMessage("Quit Game");
                    soundClick.Play();
                }
            }
            // Main Menu (trial)
            else if (menuName == Menus.MainTrial)
            {
                if (name == "Play")
                {
                    MenuManager.BeginTransitionFull(Menus.GameTypeTrial);
                    soundClick.Play();
                }
                else if (name == "Highscores")
                {
                    MenuManager.BeginTransitionFull(Menus.NormalHighScores);
                    soundClick.Play();
                }
                else if (name == "Options")
                {
                    MenuManager.BeginTransitionFull(Menus.Options);
                    soundClick.Play();
                }
                else if (name == "Buy")
                {
                    // A purchase needs the player at the clicking controller's index to be signed
                    // in. If that player lacks the AllowPurchaseContent privilege, nothing
                    // happens.
                    if (Players.GetPlayerFromIndex(MenuManager.playerIndexClickedButton).isSignedIn)
                    {
                        if (Players.GetPlayerFromIndex(MenuManager.playerIndexClickedButton).
                            loggedInGamer.Privileges.AllowPurchaseContent)
                            Guide.ShowMarketplace(MenuManager.playerIndexClickedButton);
                    }
                    else
                    {
                        // Opens the sign-in guide when the clicking player is not signed in.
                        Guide.ShowSignIn(4, false);
                    }
                }
                else if (name == "Credits")
                {
                    MenuManager.SetMessage("Play Credits");
                }
                else if (name == "Quit")
                {
                    MenuManager.SetMessage("Quit Game");
                    soundClick.Play();
                }
            }
            // Game type menu
            else if (menuName == Menus.GameType)
            {
                // Every game mode requires the clicking player to be signed in. Otherwise the
                // sign-in guide opens and no mode starts.
                if (Players.GetPlayerFromIndex(MenuManager.playerIndexClickedButton).isSignedIn)
                {
                    if (name == "Normal")
                    {
                        // Starting a mode clears the killed-cat count, begins the falling exit
                        // transition, posts the mode name as the message and empties the back
                        // history.
                        Level.ResetKilledCats();
                        MenuManager.BeginTransitionFall();
                        MenuManager.SetMessage("Normal");
                        MenuManager.previousMenus.Clear();
                        soundClick.Play();
                    }
                    else if (name == "Survival")
                    {
                        Level.ResetKilledCats();
                        // Only Survival also resets the final score and total time here. Other
                        // modes reset the killed-cat count only.
                        Level.ResetFinalScore();
                        Level.ResetTotalTime();
                        MenuManager.BeginTransitionFall();
                        MenuManager.SetMessage("Survival");
                        MenuManager.previousMenus.Clear();
                        soundClick.Play();
                    }
                    else if (name == "Weedeater Challenge")
                    {
                        Level.ResetKilledCats();
                        MenuManager.BeginTransitionFall();
                        MenuManager.SetMessage("Weedeater Challenge");
                        MenuManager.previousMenus.Clear();
                        soundClick.Play();
                    }
                }
                else
                {
                    Guide.ShowSignIn(4, false);
                }
            }
            // Game Type Menu (trial)
            else if (menuName == Menus.GameTypeTrial)
            {
                // The trial game-type menu starts only Normal, with the same sign-in requirement
                // and reset steps as the full version.
                if (Players.GetPlayerFromIndex(MenuManager.playerIndexClickedButton).isSignedIn)
                {
                    if (name == "Normal")
                    {
                        Level.ResetKilledCats();
                        MenuManager.BeginTransitionFall();
                        MenuManager.SetMessage("Normal");
                        MenuManager.previousMenus.Clear();
                        soundClick.Play();
                    }
                }
                else
                {
                    Guide.ShowSignIn(4, false);
                }
            }
            else if (menuName == Menus.Pause)
            {
                if (name == "Resume")
                {
                    // Only the player recorded as current may resume. A click from another
                    // controller index is ignored without a sound.
                    if (Player.GetCurrentPlayerIndex() == MenuManager.playerIndexClickedButton)
                    {
                        MenuManager.BeginTransitionFall();
                        MenuManager.SetMessage("Unpause");
                        MenuManager.previousMenus.Clear();
                        soundClick.Play();
                    }
                }
                else if (name == "Restart")
                {
                    // Restart has the same current-player check as Resume, then resets the
                    // killed-cat count before the fall transition.
                    if (Player.GetCurrentPlayerIndex() == MenuManager.playerIndexClickedButton)
                    {
                        Level.ResetKilledCats();
                        MenuManager.BeginTransitionFall();
                        MenuManager.SetMessage("Restart");
                        MenuManager.previousMenus.Clear();
                        soundClick.Play();
                    }
                }
                else if (name == "Options")
                {
                    // Any player can open Options from the pause menu.
                    MenuManager.BeginTransitionFull(Menus.Options);
                    soundClick.Play();
                }
                else if (name == "Quit")
                {
                    // Quit is open to any player. It returns to the trial or full main menu,
                    // reinitialises the 3D state, posts "Quit Level" and clears the back history.
                    if (Guide.IsTrialMode)
                        MenuManager.BeginTransitionFull(Menus.MainTrial);
                    else
                        MenuManager.BeginTransitionFull(Menus.Main);

                    MenuManager.Reinitialize3D();
                    MenuManager.SetMessage("Quit Level");
                    MenuManager.previousMenus.Clear();
                    soundClick.Play();
                }
            }
            else if (menuName == Menus.Tally)
            {
                if (name == "Continue")
                {
                    // Normal goes to the normal high-score screen and Weedeater Challenge goes to
                    // its own. In any other mode no transition starts, but the sound still plays.
                    if (Game1.GetGamePlayMode() == GamePlayMode.Normal)
                    {
                        MenuManager.BeginTransitionFull(Menus.AfterGameNormalHighScores);
                    }
                    else if (Game1.GetGamePlayMode() == GamePlayMode.WeedEaterChallenge)
                    {
                        MenuManager.BeginTransitionFull(Menus.AfterGameWChallengeHighScores);
                    }
                    soundClick.Play();
                }
            }
            else if (menuName == Menus.SurvivalTally)
            {
                if (name == "Continue")
                {
                    // A survival run still in progress returns to the after-game menu for the next
                    // round. A finished run goes to the survival high scores.
                    if (Player.GetSurvivalStatus() == SurvivalStatus.StillPlaying)
                        MenuManager.BeginTransitionFull(Menus.AfterGame);
                    else if (Player.GetSurvivalStatus() == SurvivalStatus.DonePlaying)
                        MenuManager.BeginTransitionFull(Menus.AfterGameSurvivalHighScores);
                    soundClick.Play();
                }
            }
            else if (menuName == Menus.AfterGame)
            {
                if (name == "Play")
                {
                    // Playing again requires the clicking player to be signed in. Otherwise the
                    // sign-in guide opens.
                    if (Players.GetPlayerFromIndex(MenuManager.playerIndexClickedButton).isSignedIn)
                    {
                        // In Survival only the current player may continue. In other modes any
                        // signed-in player may.
                        if (Player.GetCurrentPlayerIndex() ==
                                MenuManager.playerIndexClickedButton ||
                            Game1.GetGamePlayMode() != GamePlayMode.Survival)
                        {
                            // Final score and total time are reset only once survival is
                            // DonePlaying. While it is StillPlaying they carry into the next
                            // round.
                            if (Player.GetSurvivalStatus() ==
                                SurvivalStatus.DonePlaying)
                            {
                                Level.ResetFinalScore();
                                Level.ResetTotalTime();
                            }
                            Level.ResetKilledCats();
                            MenuManager.BeginTransitionFall();
                            MenuManager.SetMessage("Restart");
                            MenuManager.previousMenus.Clear();
                            soundClick.Play();
                        }
                    }
                    else
                    {
                        Guide.ShowSignIn(4, false);
                    }
                }
                else if (name == "Quit")
                {
                    if (Guide.IsTrialMode)
                        MenuManager.BeginTransitionFull(Menus.MainTrial);
                    else
                        MenuManager.BeginTransitionFull(Menus.Main);

                    MenuManager.Reinitialize3D();
                    MenuManager.SetMessage("Quit Level");
                    MenuManager.previousMenus.Clear();
                    soundClick.Play();
                }
            }
            else if (menuName == Menus.AfterGameNormalHighScores)
            {
                if (name == "Continue")
                {
                    // Reads the last entry of the back history, so previousMenus must not be empty
                    // here. If that entry is Main, BackMenu returns there; otherwise play goes on
                    // to the after-game menu.
                    if (MenuManager.previousMenus[MenuManager.previousMenus.Count - 1] ==
                        Menus.Main)
                    {
                        MenuManager.BackMenu();
                        soundClick.Play();
                    }
                    else
                    {
                        MenuManager.BeginTransitionFull(Menus.AfterGame);
                        soundClick.Play();
                    }
                }
            }
            else if (menuName == Menus.AfterGameSurvivalHighScores)
            {
                if (name == "Continue")
                {
                    // Same rule as the normal high-score Continue. It needs a non-empty back
                    // history.
                    if (MenuManager.previousMenus[MenuManager.previousMenus.Count - 1] ==
                        Menus.Main)
                    {
                        MenuManager.BackMenu();
                        soundClick.Play();
                    }
                    else
                    {
                        MenuManager.BeginTransitionFull(Menus.AfterGame);
                        soundClick.Play();
                    }
                }
            }
            else if (menuName == Menus.AfterGameWChallengeHighScores)
            {
                if (name == "Continue")
                {
                    // Same rule again for the Weedeater Challenge after-game scores.
                    if (MenuManager.previousMenus[MenuManager.previousMenus.Count - 1] ==
                        Menus.Main)
                    {
                        MenuManager.BackMenu();
                        soundClick.Play();
                    }
                    else
                    {
                        MenuManager.BeginTransitionFull(Menus.AfterGame);
                        soundClick.Play();
                    }
                }
            }
        }
        /// <summary>
        /// Applies the current option of the slide button with index currentButton. SelectNext and
        /// SelectPrevious call it after changing the option.
        /// </summary>
        public void SlideClick(int currentButton)
        {
            SlideButton button = null;
            foreach (SlideButton slide in slideButtons)
            {
                // There is no break, so the last slide button with a matching index wins. With no
                // match, button stays null and nothing happens.
                if (slide.GetIndex() == currentButton)
                {
                    button = slide;
                }
            }
            if (button != null)
            {
                // Options menu
                if (menuName == Menus.Options)
                {
                    // The option strings are compared exactly. Any option not listed leaves the
                    // setting unchanged.
                    if (button.GetName() == "Inverted")
                    {
                        if (button.GetCurrentOption() == "Inverted")
                            Player.SetInverted(true);
                        else if (button.GetCurrentOption() == "Not Inverted")
                            Player.SetInverted(false);
                    }
                    else if (button.GetName() == "Vibration")
                    {
                        // The "Low" option maps to VibrationAmount.Normal.
                        if (button.GetCurrentOption() == "None")
                            Player.SetVibrationAmount(VibrationAmount.None);
                        else if (button.GetCurrentOption() == "Low")
                            Player.SetVibrationAmount(VibrationAmount.Normal);
                        else if (button.GetCurrentOption() == "High")
                            Player.SetVibrationAmount(VibrationAmount.High);
                    }
                }
                // Normal high scores
                if (menuName == Menus.NormalHighScores)
                {
                    if (button.GetName() == "Menu Selecter")
                    {
                        if (button.GetCurrentOption() ==
                            "Weedeater Challenge")
                        {
                            // Switches to the chosen high-score menu, then sets that menu's slide
                            // buttons back to their default options.
                            MenuManager.BeginTransitionFull(Menus.WChallengeHighScores, false);
                            MenuManager.GetMenuFromName(Menus.WChallengeHighScores).SetSlidesToDefault();
                        }
                        else if (button.GetCurrentOption() ==
                            "Survival")
                        {
                            MenuManager.BeginTransitionFull(Menus.SurvivalHighScores, false);
                            MenuManager.GetMenuFromName(Menus.SurvivalHighScores).SetSlidesToDefault();
                        }
                    }
                }
                // Survival high scores
                if (menuName == Menus.SurvivalHighScores)
                {
                    // The survival high-score selector offers Normal and Weedeater Challenge, each
                    // handled the same way as in the normal high-score menu.
                    if (button.GetName() == "Menu Selecter")
                    {
                        if (button.GetCurrentOption() ==
                            "Normal")
                        {
                            MenuManager.BeginTransitionFull(Menus.NormalHighScores, false);
                            MenuManager.GetMenuFromName(Menus.NormalHighScores).SetSlidesToDefault();
                        }
                        else if (button.GetCurrentOption() ==
                            "Weedeater Challenge")
                        {
                            MenuManager.BeginTransitionFull(Menus.WChallengeHighScores, false);
                            MenuManager.GetMenuFromName(Menus.WChallengeHighScores).SetSlidesToDefault();
                        }
                    }
                }
                // Weed Eater Challenge high scores
                if (menuName == Menus.WChallengeHighScores)
                {
                    // The Weedeater Challenge high-score selector offers Normal and Survival.
                    if (button.GetName() == "Menu Selecter")
                    {
                        if (button.GetCurrentOption() ==
                            "Normal")
                        {
                            MenuManager.BeginTransitionFull(Menus.NormalHighScores, false);
                            MenuManager.GetMenuFromName(Menus.NormalHighScores).SetSlidesToDefault();
                        }
                        else if (button.GetCurrentOption() ==
                            "Survival")
                        {
                            MenuManager.BeginTransitionFull(Menus.SurvivalHighScores, false);
                            MenuManager.GetMenuFromName(Menus.SurvivalHighScores).SetSlidesToDefault();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hides every element including the title, so the title must already be set.
        /// </summary>
        public void HideAll()
        {
            foreach (Label label in labels)
                label.Hide();
            foreach (MenuButton button in buttons)
                button.Hide();
            foreach (SlideButton button in slideButtons)
                button.Hide();
            foreach (MenuText text in texts)
                text.Hide();
            title.Hide();
        }
        /// <summary>
        /// Selects push buttons only. Slide buttons are left as they are.
        /// </summary>
        public void SelectAll()
        {
            foreach (MenuButton button in buttons)
            {
                button.Select();
            }
        }
        /// <summary>
        /// Unlike SelectAll, this also deselects slide buttons.
        /// </summary>
        public void DeselectAll()
        {
            foreach (MenuButton button in buttons)
            {
                button.Deselect();
            }
            foreach (SlideButton button in slideButtons)
            {
                button.Deselect();
            }
        }
        public void ShowAllText()
        {
            foreach (MenuText text in texts)
            {
                text.Show();
            }
        }
        /// <summary>
        /// Selects exactly the element whose index matches and deselects the rest. For example,
        /// with two buttons (0, 1) and one slide (2), passing 2 deselects both buttons and selects
        /// the slide. An unused index deselects everything.
        /// </summary>
        public void UpdateCurrentButton(int currentButton)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].GetIndex() == currentButton)
                {
                    buttons[i].Select();
                }
                else
                {
                    buttons[i].Deselect();
                }
            }
            for (int i = 0; i < slideButtons.Count; i++)
            {
                if (slideButtons[i].GetIndex() == currentButton)
                {
                    slideButtons[i].Select();
                }
                else
                {
                    slideButtons[i].Deselect();
                }
            }
        }
        /// <summary>
        /// Labels and texts are excluded because they have no selection index.
        /// </summary>
        public int NumberOfButtons()
        {
            return buttons.Count + slideButtons.Count;
        }
        /// <summary>
        /// Shifts every element except the title by the same amount, which keeps the layout intact
        /// during a transition.
        /// </summary>
        public void MoveAllButtons(Vector2 amount)
        {
            foreach (MenuButton button in buttons)
            {
                button.Move(amount);
            }
            foreach (SlideButton button in slideButtons)
            {
                button.Move(amount);
            }
            MoveAllTexts(amount);
            MoveAllLabels(amount);
        }
        public void MoveAllTexts(Vector2 amount)
        {
            foreach (MenuText text in texts)
            {
                text.Move(amount);
            }
        }
        public void MoveAllLabels(Vector2 amount)
        {
            foreach (Label label in labels)
            {
                label.Move(amount);
            }
        }
        /// <summary>
        /// Reports whether a fall-out transition has finished. An element counts once its Y passes
        /// the screen height, or screen height minus 10 for slide buttons, and it is hidden as it
        /// does.
        /// </summary>
        public bool CheckButtonsFall()
        {
            int numberDone = 0;
            foreach (MenuButton button in buttons)
            {
                // The test is positional, so an element that has already fallen is counted again
                // on every call. The total can therefore reach the full count once everything is
                // below.
                if (button.GetPosition().Y > Image.DefaultScreenRes.Y)
                {
                    button.Hide();
                    numberDone++;
                }
            }
            foreach (SlideButton button in slideButtons)
            {
                if (button.GetPosition().Y > Image.DefaultScreenRes.Y - 10)
                {
                    button.Hide();
                    numberDone++;
                }
            }
            foreach (MenuText text in texts)
            {
                if (text.GetPosition().Y > Image.DefaultScreenRes.Y)
                {
                    text.Hide();
                    numberDone++;
                }
            }
            foreach (Label label in labels)
            {
                if (label.GetPosition().Y > Image.DefaultScreenRes.Y)
                {
                    label.Hide();
                    numberDone++;
                }
            }
            // True only when every element is counted. A menu with no elements returns true on the
            // first call.
            if (numberDone == buttons.Count + texts.Count + labels.Count + slideButtons.Count)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Reports whether a slide-in from the right has finished. An element counts once its X
        /// passes left of its normal X, and it is then snapped back to exactly normal.
        /// </summary>
        public bool CheckButtonsSlide()
        {
            int numberDone = 0;
            foreach (MenuButton button in buttons)
            {
                // The comparison is strict, so an element sitting exactly at its normal X does not
                // count. Every element starts at the same offset from PrepareToSlide and is moved
                // equally, so they cross on the same call.
                if (button.GetPosition().X < button.GetNormalPosition().X)
                {
                    button.SetPositionToNormal();
                    numberDone++;
                }
            }
            foreach (SlideButton button in slideButtons)
            {
                if (button.GetPosition().X < button.GetNormalPosition().X)
                {
                    button.SetPositionToNormal();
                    numberDone++;
                }
            }
            foreach (MenuText text in texts)
            {
                if (text.GetPosition().X < text.GetNormalPosition().X)
                {
                    text.SetPositionToNormal();
                    numberDone++;
                }
            }
            foreach (Label label in labels)
            {
                if (label.GetPosition().X < label.GetNormalPosition().X)
                {
                    label.SetPositionToNormal();
                    numberDone++;
                }
            }
            // For example, with normal X 100 and a screen width of 1280, an element starts at
            // 1380. On the call where it drops below 100, it snaps to 100 and the method can
            // return true. An empty menu returns true at once.
            if (numberDone == buttons.Count + slideButtons.Count + texts.Count + labels.Count)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Puts every element one screen width to the right of its normal position at the same Y,
        /// ready for CheckButtonsSlide.
        /// </summary>
        public void PrepareToSlide()
        {
            foreach (MenuButton button in buttons)
            {
                button.Position(new Vector2(Image.DefaultScreenRes.X + 
                    button.GetNormalPosition().X, button.GetNormalPosition().Y));
            }
            foreach (SlideButton button in slideButtons)
            {
                button.Position(new Vector2(Image.DefaultScreenRes.X + 
                    button.GetNormalPosition().X, button.GetNormalPosition().Y));
            }
            foreach (MenuText text in texts)
            {
                text.Position(new Vector2(Image.DefaultScreenRes.X +
                    text.GetNormalPosition().X, text.GetNormalPosition().Y));
            }
            foreach (Label label in labels)
            {
                label.Position(new Vector2(Image.DefaultScreenRes.X +
                    label.GetNormalPosition().X, label.GetNormalPosition().Y));
                // Only labels and the title are made visible here. Buttons, slide buttons and
                // texts keep whatever visibility they already had.
                label.Show();
            }
            title.Show();
        }

        // Code for slide buttons
        public void SelectNext(int currentButton, SoundEffect soundHover)
        {
            // Advances the option of the slide button with this index and then applies it through
            // SlideClick. Each matching slide is processed, which with unique indices is one.
            foreach (SlideButton button in slideButtons)
            {
                if (currentButton == button.GetIndex())
                {
                    button.NextOption();
                    SlideClick(currentButton);
                    soundHover.Play();
                }
            }
        }
        /// <summary>
        /// The reverse of SelectNext. It steps back one option, applies it and plays the hover
        /// sound.
        /// </summary>
        public void SelectPrevious(int currentButton, SoundEffect soundHover)
        {
            foreach (SlideButton button in slideButtons)
            {
                if (currentButton == button.GetIndex())
                {
                    button.PreviousOption();
                    SlideClick(currentButton);
                    soundHover.Play();
                }
            }
        }
        /// <summary>
        /// Resets every slide button to its default option. SlideClick uses this on the destination
        /// high-score menu so its selector starts from the default.
        /// </summary>
        public void SetSlidesToDefault()
        {
            foreach (SlideButton button in slideButtons)
            {
                button.SetDefaultOption();
            }
        }

        #endregion Methods
    }
}
