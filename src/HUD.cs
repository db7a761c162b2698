/*
 * Draws the in-game heads-up display: a row of three machine icons, a start prompt for the current
 * machine, a Y button image, the cut-grass percentage and the round timer. The constructor loads
 * every image hidden. Show reveals the icon row, and Update stores the current machine and
 * enlarges its icon. Draw writes the text and chooses the start prompt from the machine Update
 * last stored, so Update should run before Draw each frame. Hide hides every image again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Engine;
using Image = Engine.Image;

namespace Mower
{
    public class HUD 
    {
        #region Global variables
        const float DEFAULT_IMAGE_SCALE = 0.35f;
        const float SELECTED_IMAGE_SCALE = 0.55f;
        const float START_MACHINE_SCALE = 1.0f;
        const float PRESS_Y_SCALE = 0.55f;

        Image noMachine;
        Image mower;
        Image weedEater;
        Image mowerNotAvailable;
        Image weedEaterNotAvailable;
        Image startMower;
        Image startWeedeater;
        Image pressY;
        /// <summary>
        /// Set only by Update; Draw reads it to choose the start prompt, so it keeps its old value
        /// until Update is called again.
        /// </summary>
        Machines currentMachine;
        #endregion

        /// <summary>
        /// Initialize the HUD members initially.
        /// </summary>
        /// <param name="content">Content manager</param>
        public HUD( ContentManager content )
        {
            // Icons sit in one row 100 pixels apart, all at y 150: the no-machine icon at x 725,
            // the mower slot at 825 and the weedeater slot at 925.
            const int X_SPACING = 100;
            const int Y_POSITION = 150;
            const int X_POSITION = 725;

            noMachine = new Image( content, @"HUD\No Machine" );
            noMachine.CenterHandle();
            noMachine.Position( new Vector2( X_POSITION, Y_POSITION ) );
            noMachine.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
            noMachine.Hide();
            
            mower = new Image( content, @"HUD\Mower" );
            mower.CenterHandle();
            mower.Position( new Vector2( X_POSITION + X_SPACING, Y_POSITION ) );
            mower.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
            mower.Hide();

            // The unavailable mower image shares the mower slot, so Show reveals only one image of
            // the pair.
            mowerNotAvailable = new Image( content, @"HUD\No Mower" );
            mowerNotAvailable.CenterHandle();
            mowerNotAvailable.Position( new Vector2( X_POSITION + X_SPACING, Y_POSITION ) );
            mowerNotAvailable.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
            mowerNotAvailable.Hide();
            
            weedEater = new Image( content, @"HUD\Weedeater" );
            weedEater.CenterHandle();
            weedEater.Position( new Vector2( X_POSITION + 2 * X_SPACING, Y_POSITION ) );
            weedEater.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
            weedEater.Hide();

            weedEaterNotAvailable = new Image( content, @"HUD\No Weedeater" );
            weedEaterNotAvailable.CenterHandle();
            weedEaterNotAvailable.Position( new Vector2( X_POSITION + 2 * X_SPACING, Y_POSITION ) );
            weedEaterNotAvailable.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
            weedEaterNotAvailable.Hide();

            // Both start prompts share one position and are not given CenterHandle; Draw shows at
            // most one of them.
            Vector2 startMachinePosition = new Vector2( 100.0f, 630.0f );
            startMower = new Image( content, @"HUD\Start lawnmower" );
            startMower.Position( startMachinePosition );
            startMower.SetScale( new Vector2( START_MACHINE_SCALE ) );
            startMower.Hide();

            startWeedeater = new Image( content, @"HUD\Start weedeater" );
            startWeedeater.Position( startMachinePosition );
            startWeedeater.SetScale( new Vector2( START_MACHINE_SCALE ) );
            startWeedeater.Hide();

            pressY = new Image( content, @"HUD\Y" );
            pressY.Position( new Vector2( 700.0f, 50.0f ) );
            pressY.SetScale( new Vector2( PRESS_Y_SCALE ) );
            pressY.Hide();
        }

        /// <summary>
        /// Hides all the huds.
        /// </summary>
        public void Hide()
        {
            // Hides all eight images, including the start prompts and the Y image that only Draw
            // shows.
            noMachine.Hide();
            mower.Hide();
            mowerNotAvailable.Hide();
            weedEaterNotAvailable.Hide();
            weedEater.Hide();
            startWeedeater.Hide();
            startMower.Hide();
            pressY.Hide();
        }

        /// <summary>
        /// Always shows the no-machine icon. Each machine slot gets its normal or its unavailable
        /// image depending on its flag. Images shown by an earlier call stay visible until Hide.
        /// </summary>
        public void Show(bool isMowerAvailable, bool isWeedeaterAvailable)
        {
            noMachine.Show();
            if (isMowerAvailable)
                mower.Show();
            else
                mowerNotAvailable.Show();
            if (isWeedeaterAvailable)
                weedEater.Show();
            else
                weedEaterNotAvailable.Show();
         }

        public void Update( Machines currentMachine_ )
        {
            currentMachine = currentMachine_;

            // The current machine's icon is drawn at scale 0.55 and the others at 0.35. Only the
            // three normal icons are rescaled. Any other Machines value leaves every scale as it
            // was.
            if( currentMachine == Machines.None )
            {
                noMachine.SetScale( new Vector2( SELECTED_IMAGE_SCALE ) );
                mower.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
                weedEater.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
            }
            else if( currentMachine == Machines.Mower )
            {
                noMachine.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
                mower.SetScale( new Vector2( SELECTED_IMAGE_SCALE ) );
                weedEater.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
            }
            else if( currentMachine == Machines.Weedeater )
            {
                noMachine.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
                mower.SetScale( new Vector2( DEFAULT_IMAGE_SCALE ) );
                weedEater.SetScale( new Vector2( SELECTED_IMAGE_SCALE ) );
            }
        }

        public void Draw( bool machineIsOn )
        {
            int cutGrassPercent = Level.GetCutGrassPercent();
            // Values below 10 get two leading spaces so a single digit lines up with two-digit
            // values, e.g. 5 becomes "  5%".
            if (cutGrassPercent < 10)
                Text.Write(725, 575, "  " + cutGrassPercent.ToString() + "%", Color.White, 1.5f, true);
            else
                Text.Write(725, 575, cutGrassPercent.ToString() + "%", Color.White, 1.5f, true);

			// Minutes are the truncated total and seconds are the remainder within the minute, so
			// 125.7 seconds gives 2 and 5.
			int minutes = (int)Level.GetCurrentTime().TotalMinutes;
			int seconds = (int)(Level.GetCurrentTime().TotalSeconds % 60);

			// Seconds under 10 are zero-padded, so that case prints "2:05".
			if (seconds < 10)
                Text.Write(70, 70, minutes.ToString() + ":0" + seconds.ToString(), Color.White, 0.725f, true);
			else
                Text.Write(70, 70, minutes.ToString() + ":" + seconds.ToString(), Color.White, 0.725f, true);
            pressY.Show();
            // Both prompts are hidden first each frame, so a prompt left over from an earlier
            // machine, or shown while the machine runs, does not stay on screen.
            startMower.Hide();
            startWeedeater.Hide();

            // With the machine off, the prompt matching currentMachine appears; with Machines.None
            // neither prompt does.
            if( !machineIsOn )
            {
                
                if( currentMachine == Machines.Mower )
                {
                    startMower.Show();
                }
                else if( currentMachine == Machines.Weedeater )
                {
                    startWeedeater.Show();
                }
            }
        }
    }
}
