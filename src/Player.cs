/*
 * Drives one gamepad-controlled character that carries a mower, a weedeater or nothing. The
 * constructor builds an entity tree under Main (the hinge holding the camera, both machine meshes
 * and two cutter markers) and registers the machine sounds. Spawn places the character and gives
 * it collision, and Update then runs each frame. Update reads the gamepad once, keeps the carried
 * machine's mesh, animation and looping sounds in step with MowerOn, applies movement, turning,
 * camera pitch, gravity, button presses and the jump rise, and refreshes the HUD. Inversion,
 * vibration level, survival status and the player index are static, so every Player shares them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Collision;
using Engine;
using Microsoft.Xna.Framework.Audio;
using Engine.SkinnedAnimation;
using Engine.Primitives3D;
using static Engine.Players;

namespace Mower
{
    /// <summary>
    /// Machines.None means no machine is carried; MowerOn means the carried machine of either kind
    /// is running.
    /// </summary>
    public class Player
    {
        //Visuals
        public Entity Main;
        public Camera cam;
        /// <summary>
        /// Camera pivot: the hinge is a child of Main and the camera a child of the hinge, so
        /// pitching the hinge tilts the view while Main's yaw turns everything.
        /// </summary>
        private Entity hinge;

        /// <summary>
        /// Scale right-stick X into the per-frame yaw passed to Main.Turn; a full stick turns 1.2
        /// with the mower and 3.0 otherwise.
        /// </summary>
        private const float MAX_MOWER_TURN_SPEED = 1.2f;
        private const float MAX_WEEDEATER_TURN_SPEED = 3.0f;

        /// <summary>
        /// Per-frame distances for full left-stick deflection; backward is slower than forward, and
        /// only the weedeater (or no machine) moves sideways.
        /// </summary>
        private const float MOWER_WALK_FORWARD_SPEED = 0.195f;
        private const float MOWER_WALK_BACKWARD_SPEED = 0.12f;
        private const float WEEDEATER_WALK_FORWARD_SPEED = 0.195f;
        private const float WEEDEATER_WALK_BACKWARD_SPEED = 0.135f;
        private const float WEEDEATER_WALK_SIDEWAYS_SPEED = 0.15f;

        /// <summary>
        /// Frames a jump rises; at 0.1 per frame a full jump lifts Main by 3 units.
        /// </summary>
        private const int MAXJUMP = 30;
        /// <summary>
        /// Half-extent of the collision box built in Spawn; X and Z are widened by 1.2, giving a
        /// box 4.8 wide, 4 tall and 4.8 deep.
        /// </summary>
        private const float COLLISIONBOXSIZE = 2;
        /// <summary>
        /// Cut radii returned by GetCutRadius; anything other than the mower, None included, gets
        /// the weedeater radius.
        /// </summary>
        private const float WEEDEATER_RADIUS = 1;
        private const float MOWER_RADIUS = 1.5f;
        private const float GRAB_MACHINE_DISTANCE = 5f;

        /// <summary>
        /// Factor on right-stick Y for camera pitch: 1 normally, -1 after SetInverted(true).
        /// </summary>
        private static int invertation = 1;
        private static bool inverted = false;

        /// <summary>
        /// Clamp range for the hinge pitch after every turn; Spawn's starting pitch of -35 lies
        /// inside it.
        /// </summary>
        private const float LOWER_VIEW_ANGLE = -50;
        private const float UPPER_VIEW_ANGLE = -5;

        private const float MAIN_Z_OFFSET = 1f;

        private Collision.CollisionBox box;
        private bool jumping;
        private int jumpingTimer;
        /// <summary>
        /// True while the carried machine runs, for the weedeater as well as the mower; cleared by
        /// Spawn and by every machine switch.
        /// </summary>
        private bool MowerOn = false;
        private bool active = false; //Player active or not

        private PlayingMode playingMode;

        /// <summary>
        /// Gamepad read and vibrated by Update; being static, it holds the index from the latest
        /// Spawn of any Player.
        /// </summary>
        private static PlayerIndex currentPlayerIndex;
        /// <summary>
        /// Previous frame's state, compared with the current one so that A and Y act only on the
        /// frame they go down.
        /// </summary>
        private GamePadState lastController; //for A button only
        private HUD hud;

        private static VibrationAmount vibrationAmount = VibrationAmount.Normal;

        //machines
        private AnimMesh Mower;
        private AnimMesh Weedeater;
        /// <summary>
        /// Invisible markers at each machine's cutting point; as children of Main they follow its
        /// position and turn, which GetMowerPos relies on.
        /// </summary>
        private Entity weedeaterCutter;
        private Entity mowerCutter;
        private Machines CurrentMachine;

        private bool mowerAvailable;
        private bool weedeaterAvailable;

        private static SurvivalStatus survivalStatus;
        public static int survivalModeScore = 0;

        /// <summary>
        /// Loads both machine models hidden, parents every visual to Main and registers eight
        /// sounds under the names the rest of the class looks up; camera and HUD start hidden until
        /// Spawn and Update show them.
        /// </summary>
        public Player(GraphicsDeviceManager deviceManager, ContentManager content, PlayingMode playingMode_)
        {
            hinge = new Entity();
            Main = new Entity();
            // The sphere is attached to Main but hidden, so it moves with the player without being
            // seen.
            SpherePrimitive sphere = new SpherePrimitive(deviceManager.GraphicsDevice);
            sphere.setParent(Main);
            sphere.Hide();

            /* Mower Machine */
            Mower = new AnimMesh();
            Mower.LoadModel(content, @"Models\Mower 8\Mowerani");
            Mower.Hide();
            /* END - Mower Machine */

            /* Weedeater Machine */
            Weedeater = new AnimMesh();
            Weedeater.LoadModel(content, @"Models\Weedeater 7\Weedeater7");
            Weedeater.Hide();
            /* END - Weedeater Machine */


            playingMode = playingMode_;

            hud = new HUD(content);
            hud.Hide();

            // Offsets are relative to Main, so each machine keeps its place in front of the player
            // as Main moves and turns.
            Mower.setParent(Main);
            Mower.Position(-2, -2, -1.5f);

            weedeaterCutter = new Entity();
            weedeaterCutter.setParent(Main);
            weedeaterCutter.Position(0.4f, -2, -2.1f);

            mowerCutter = new Entity();
            mowerCutter.setParent(Main);
            mowerCutter.Position(0, -2, -0.8f);

            Weedeater.setParent(Main);
            Weedeater.Position(0, 2.5f, -2);

            //Load Camera
            cam = new Camera(deviceManager);
            cam.Hide();
            // First person leaves the camera at the hinge origin and lifts the hinge to (0,2,1);
            // third person sets the camera 3 up and 10 back from a hinge at Main's origin, so
            // pitching swings it around the player.
            if (playingMode == PlayingMode.firstPerson)
            {
                cam.setParent(hinge);
                hinge.Position(0, 2, 1);
            }
            else
            {
                cam.Position(0, 3, 10);
                cam.setParent(hinge);
            }

            // Near and far clip planes; geometry closer than 0.5 or farther than 2000 is not
            // drawn.
            cam.setClipRange(0.5f, 2000);

            hinge.setParent(Main);


            // Weedeater sounds:
            string path = "Audio\\Wavs\\Weedeater\\";
            // The second argument is the key every later AudioEngine call uses; the last argument
            // is false for the one-shot start and stop sounds and true for the idle, engine and
            // cutting loops.
            AudioEngine.CreateNewSuperSound(content, path + "Weedeater Start", "Weedeater Start",
                false);
            AudioEngine.SetSoundVolume("Weedeater Start", 0.5f);

            AudioEngine.CreateNewSuperSound(content, path + "Weedeater Stop", "Weedeater Stop",
                false);
            AudioEngine.SetSoundVolume("Weedeater Stop", 0.5f);

            AudioEngine.CreateNewSuperSound(content, path + "Weedeater Idle", "Weedeater Idle",
                true);
            AudioEngine.SetSoundVolume("Weedeater Idle", 0.5f);

            AudioEngine.CreateNewSuperSound(content, path + "Weedeater Cutting", "Weedeater Cutting",
                true);
            AudioEngine.SetSoundVolume("Weedeater Cutting", 0.5f);

            // Mower sounds:
            path = "Audio\\Wavs\\Mower\\";
            AudioEngine.CreateNewSuperSound(content, path + "Mower Start", "Mower Start",
                false);
            AudioEngine.SetSoundVolume("Mower Start", 0.5f);

            AudioEngine.CreateNewSuperSound(content, path + "Mower Stop", "Mower Stop",
                false);
            AudioEngine.SetSoundVolume("Mower Stop", 0.5f);

            AudioEngine.CreateNewSuperSound(content, path + "Mower Engine", "Mower Engine",
                true);
            AudioEngine.SetSoundVolume("Mower Engine", 0.5f);

            AudioEngine.CreateNewSuperSound(content, path + "Mower Cutting", "Mower Cutting",
                true);
            AudioEngine.SetSoundVolume("Mower Cutting", 0.5f);
        }

        /// <summary>
        /// Earlier collision is removed before HasCollision adds a new box, then yaw and camera
        /// pitch reset and the player is marked active, which also unhides the camera.
        /// </summary>
        public void Spawn(Vector3 position, Machines startingMachine, bool mowerAvailable_, bool weedeaterAvailable_, PlayerIndex playerIndex)
        {
            Main.RemoveCollision();
            Main.Position(position);
            Main.Rotate(0, 0, 0);

            // Starts the view pitched to -35, inside the clamp range of -50 to -5 applied in
            // UpdateControlls.
            hinge.Rotate(-35, 0, 0);

            // The box spans (-2.4,-2,-2.4) to (2.4,2,2.4) around Main.
            Main.HasCollision(1,
                new Vector3(-COLLISIONBOXSIZE * 1.2f, -COLLISIONBOXSIZE, -COLLISIONBOXSIZE * 1.2f),
                new Vector3(COLLISIONBOXSIZE * 1.2f, COLLISIONBOXSIZE, COLLISIONBOXSIZE * 1.2f)
                , 1, 0);

            CurrentMachine = startingMachine;

            // Static, so this overwrites the index for all Player instances.
            currentPlayerIndex = playerIndex;
            
            //Unhiding camera
            cam.Unhide();

            //Sets the player to be used and calculated
            SetActive(true);

            mowerAvailable = mowerAvailable_;
            weedeaterAvailable = weedeaterAvailable_;
            MowerOn = false;
        }


        /// <summary>
        /// UpdateMachines runs before UpdateControlls, so sounds and animation follow last frame's
        /// MowerOn and an A press takes effect on them a frame later; lastController is saved last
        /// so every press check this frame compares with the previous frame.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            //we need to show the hud at this point because it can be hidden if paused and went back
            ShowHud();

            //Get the currentController
            GamePadState controller = GamePad.GetState(currentPlayerIndex);

            UpdateMachines(controller, gameTime);

            UpdateControlls(controller, gameTime);
            UpdateJumping();

            hud.Update(CurrentMachine);

            lastController = controller;
        }

        /// <summary>
        /// Shows only the carried machine and matches its animation and loops to MowerOn. "Moving"
        /// means |stick X| + |stick Y| above 0.25: for example (0.2, 0.1) sums to 0.3 and counts.
        /// When MowerOn is false the sounds are left as they are, since ToggleMachineOn handles
        /// stopping.
        /// </summary>
        private void UpdateMachines(GamePadState controller, GameTime gameTime)
        {
            if (CurrentMachine == Machines.Mower)
            {
                Weedeater.Hide();
                Mower.Unhide();

                if (MowerOn)
                {
                    // The loop starts only when nothing is animating, so it is not restarted each
                    // frame.
                    if (!Mower.IsAnimating())
                        Mower.PlayAnimClip("Action", AnimMode.PLAY_LOOP, 5);
                }
                else
                {
                    Mower.StopClip();
                }
                if (MowerOn)
                {
                    // (if mower engine is stopped) play mower engine:
                    if (AudioEngine.GetSoundStatus("Mower Engine") == SoundState.Stopped)
                        AudioEngine.SoundFadeIn("Mower Engine", gameTime.TotalRealTime,
                            TimeSpan.FromSeconds(0.5));

                    // (if the player is moving) play cutting:
                    if (Math.Abs(controller.ThumbSticks.Left.Y) + Math.Abs(controller.ThumbSticks.Left.X) > 0.25f)
                    {
                        // if cutting is stopped: play mower cutting
                        if (AudioEngine.GetSoundStatus("Mower Cutting") == SoundState.Stopped)
                        {
                            // Started only from Stopped, so holding the stick does not restart the
                            // 0.5 s fade-in every frame.
                            AudioEngine.SoundFadeIn("Mower Cutting", gameTime.TotalRealTime,
                            TimeSpan.FromSeconds(0.5));
                        }
                    }
                    else
                    {
                        // if cutting was currently going on: fade cutting out
                        if (AudioEngine.GetSoundStatus("Mower Cutting") == SoundState.Playing)
                            if (!AudioEngine.IsSoundFadingOut("Mower Cutting"))
                            {
                                // The fading-out check keeps a new fade from starting on every
                                // frame the 0.5 s fade is still running.
                                AudioEngine.SoundFadeOut("Mower Cutting", gameTime.TotalRealTime,
                                    TimeSpan.FromSeconds(0.5));
                            }
                    }
                }
            }
            else
                if (CurrentMachine == Machines.Weedeater)
                {
                    Mower.Hide();
                    Weedeater.Unhide();
                    // Also stops any mower clip, such as the one the A press plays whichever
                    // machine is carried.
                    Mower.StopClip();

                    if (MowerOn)
                    {
                        if (!Weedeater.IsAnimating())
                            Weedeater.PlayAnimClip("Action", AnimMode.PLAY_LOOP, 20);
                    }
                    else
                        Weedeater.StopClip();

                    if (MowerOn)
                    {
                        // if currently moving: fade idle-sound to cutting-sound
                        if (Math.Abs(controller.ThumbSticks.Left.Y) + Math.Abs(controller.ThumbSticks.Left.X) > 0.25f)
                        {
                            // Idle hands over to cutting only while cutting is stopped; standing
                            // still hands back unless cutting is already fading out, so neither
                            // transition restarts every frame.
                            if (AudioEngine.GetSoundStatus("Weedeater Cutting") == SoundState.Stopped)
                                AudioEngine.SoundFadeTransition("Weedeater Idle", "Weedeater Cutting",
                                    gameTime.TotalRealTime, TimeSpan.FromSeconds(0.5));

                        }
                        else // if currently standing still: fade cutting-sound back to idle-sound
                            if (AudioEngine.GetSoundStatus("Weedeater Cutting") == SoundState.Playing)
                                if (!AudioEngine.IsSoundFadingOut("Weedeater Cutting"))
                                {
                                    AudioEngine.SoundFadeTransition("Weedeater Cutting", "Weedeater Idle",
                                        gameTime.TotalRealTime, TimeSpan.FromSeconds(0.5));

                                }
                    }
                }
                else
                {
                    // With no machine, both meshes stay hidden and the mower clip is stopped.
                    Mower.Hide();
                    Weedeater.Hide();
                    Mower.StopClip();
                }
        }

        public void StopAllSounds()
        {
            AudioEngine.StopAllSounds();
        }

        /// <summary>
        /// One frame of input: vibration, A to start or stop the machine, left-stick movement,
        /// right-stick yaw and pitch, gravity, Y to switch machine and Start on any of four
        /// controllers to pause.
        /// </summary>
        private void UpdateControlls(GamePadState controller, GameTime gameTime)
        {
            // While the machine is off, every frame zeroes vibration on all four pads, not only
            // this player's.
            if (MowerOn)
                UpdateVibrations(controller);
            else
                for (PlayerIndex i = 0; i <= PlayerIndex.Four; i++)
                    GamePad.SetVibration(i, 0, 0);//All the playerIndexs

            // A does nothing with no machine; with one, it acts only on the press frame. The mower
            // clip plays once on every press whatever is carried, and UpdateMachines hides or
            // stops it.
            if (CurrentMachine != Machines.None)
                if (controller.Buttons.A == ButtonState.Pressed && controller.Buttons.A != lastController.Buttons.A)
                {
                    ToggleMachineOn(gameTime);
                    Mower.PlayAnimClip("Action", AnimMode.PLAY_ONCE, 7);
                }
            Vector3 move = Vector3.Zero;
            if (CurrentMachine == Machines.Mower)
            {
                // Stick Y is negated into Z: full forward (Y=1) gives Z=-0.195 and full back
                // (Y=-1) gives Z=+0.12.
                if (controller.ThumbSticks.Left.Y < 0)
                    move.Z = -controller.ThumbSticks.Left.Y * MOWER_WALK_BACKWARD_SPEED;
                else
                    move.Z = -controller.ThumbSticks.Left.Y * MOWER_WALK_FORWARD_SPEED;

            }
            else
            {
                // Also covers no machine: full forward gives Z=-0.195, full back +0.135, and stick
                // X gives X up to 0.15.
                if (controller.ThumbSticks.Left.Y < 0)//if backwards
                    move.Z = -controller.ThumbSticks.Left.Y * WEEDEATER_WALK_BACKWARD_SPEED;
                else//forwards
                    move.Z = -controller.ThumbSticks.Left.Y * WEEDEATER_WALK_FORWARD_SPEED;

                //sideways
                move.X = controller.ThumbSticks.Left.X * WEEDEATER_WALK_SIDEWAYS_SPEED;
            }
            Main.Move(move);
            //Up / Down
            //Rotate
            if (CurrentMachine == Machines.Mower)
            {
                // Stick X is negated, so full right with the mower turns -1.2 per frame.
                Main.Turn(0f, -controller.ThumbSticks.Right.X * MAX_MOWER_TURN_SPEED, 0f);
            }
            else
                Main.Turn(0f, -controller.ThumbSticks.Right.X * MAX_WEEDEATER_TURN_SPEED, 0f);


            // Pitch moves by stick Y times 2 times invertation, then is clamped back into [-50,
            // -5]: at -49 with Y=-1 it would reach -51 and is reset to -50.
            hinge.Turn(controller.ThumbSticks.Right.Y * 2f * invertation, 0f, 0f);
            if (hinge.getPitch() < LOWER_VIEW_ANGLE)
                hinge.Rotate(LOWER_VIEW_ANGLE, 0f, 0f);
            if (hinge.getPitch() > UPPER_VIEW_ANGLE)
                hinge.Rotate(UPPER_VIEW_ANGLE, 0f, 0f);

            // Falls 0.3 per frame unless EntitiesCollided(2) reports contact or a jump is rising.
            if (!Main.EntitiesCollided(2))
                if (!jumping)
                    Main.Translate(0f, -0.3f, 0f); //Gravity

            //Toggles the machines
            if (controller.Buttons.Y == ButtonState.Pressed && controller.Buttons.Y != lastController.Buttons.Y)
            {
                // ToggleMachine clears MowerOn and all sounds stop, so no engine loop carries over
                // to the next machine.
                ToggleMachine();
                StopAllSounds();
            }

            //Pauses the game
            if(Player1.controller.Buttons.Start == ButtonState.Pressed && Player1.controller.Buttons.Start != Player1.lastController.Buttons.Start ||
                Player2.controller.Buttons.Start == ButtonState.Pressed && Player2.controller.Buttons.Start != Player2.lastController.Buttons.Start ||
                Player3.controller.Buttons.Start == ButtonState.Pressed && Player3.controller.Buttons.Start != Player3.lastController.Buttons.Start ||
                Player4.controller.Buttons.Start == ButtonState.Pressed && Player4.controller.Buttons.Start != Player4.lastController.Buttons.Start)
            {
                // Sends the pause message, silences sound and hides this HUD; the next Update
                // shows the HUD again.
                Game1.SetMessage("Pause");
                StopAllSounds();
                HideHud();
            }

        }

        /// <summary>
        /// Cycles among available machines. With both: Mower to Weedeater to None to Mower. Without
        /// the weedeater, Mower and None swap and a current Weedeater stays. With only the
        /// weedeater, None goes to Weedeater and anything else to None.
        /// </summary>
        private void ToggleMachine() {
            if (!weedeaterAvailable)
            {
                if (CurrentMachine == Machines.Mower)
                    CurrentMachine = Machines.None;
                else if (CurrentMachine == Machines.None)
                    CurrentMachine = Machines.Mower;
            }
            else
            {
                if (mowerAvailable)
                {
                    if (CurrentMachine == Machines.Mower)
                        CurrentMachine = Machines.Weedeater;
                    else
                        if (CurrentMachine == Machines.Weedeater)
                            CurrentMachine = Machines.None;
                        else
                            if (CurrentMachine == Machines.None)
                                CurrentMachine = Machines.Mower;
                }
                else
                {
                    if (CurrentMachine == Machines.None)
                        CurrentMachine = Machines.Weedeater;
                    else
                        CurrentMachine = Machines.None;
                }
            }

            // Any switch leaves the new machine off.
            MowerOn = false;
        }

        /// <summary>
        /// Clears MowerOn whenever the right trigger is at or below 0.8.
        /// </summary>
        private void UpdateMower(GamePadState controller) {

            if (!(controller.Triggers.Right > 0.8f))
            {
                MowerOn = false; //Player toggles off/on mower by pushing down the right trigger
            }
        }

        /// <summary>
        /// Zeroes every pad, then sets MowerOn only if a machine is carried, the right trigger is
        /// past 0.8 and B is held in the same frame.
        /// </summary>
        private void UpdateTurnMowerOn(GamePadState controller)
        {
            //Shut off vibrations always in turn mower on
            for (PlayerIndex i = 0; i <= PlayerIndex.Four; i++)
                GamePad.SetVibration(i, 0, 0);//All the playerIndexs

            if (CurrentMachine != Machines.None)
                if (controller.Triggers.Right > 0.8f)
                    if (controller.Buttons.B == ButtonState.Pressed) MowerOn = true;
        }

        /// <summary>
        /// A request is ignored while the opposite one-shot still plays: turning off waits for
        /// Start to finish and turning on waits for Stop, so a press during either does nothing.
        /// Any machine other than Mower takes the weedeater path.
        /// </summary>
        private void ToggleMachineOn(GameTime gameTime)
        {
            if (CurrentMachine == Machines.Mower)
            {
                if (MowerOn)
                {
                    if (AudioEngine.GetSoundStatus("Mower Start") == SoundState.Stopped)
                    {
                        // Turning off zeroes vibration on all four pads.
                        for (PlayerIndex i = 0; i <= PlayerIndex.Four; i++)
                            GamePad.SetVibration(i, 0, 0);//All the playerIndexs
                        //mower is currently on: need to turn it off:
                        MowerOn = false;

                        // if mower is currently cutting, fade out:
                        if (AudioEngine.GetSoundStatus("Mower Cutting") == SoundState.Playing)
                        {
                            // Cutting fades out on its own because the engine-to-stop transition
                            // below covers only the engine loop.
                            AudioEngine.SoundFadeOut("Mower Cutting", gameTime.TotalRealTime,
                                TimeSpan.FromSeconds(0.5));
                        }
                        // fade mower engine to mower stop:
                        AudioEngine.SoundFadeTransition("Mower Engine", "Mower Stop",
                            gameTime.TotalRealTime,
                            TimeSpan.FromSeconds(0.25));
                    }
                }
                else
                {
                    // mower is currently off: need to turn it on:
                    if (AudioEngine.GetSoundStatus("Mower Stop") == SoundState.Stopped)
                    {
                        // Start plays once and hands over to the looping Engine sound over its
                        // last 0.5 s.
                        MowerOn = true;

                        // play mower start and then fade to mower engine:
                        AudioEngine.PlaySuperSound("Mower Start", gameTime);
                        // Start plays once, then hands over to the looping Engine sound over its
                        // last 0.5 s.
                        AudioEngine.SetToTransitionTo("Mower Start", "Mower Engine",
                            TimeSpan.FromSeconds(0.5));
                    }

                }
            }
            else
            {
                if (MowerOn)
                {
                    // weedeater is currently on: turn it off:
                    if (AudioEngine.GetSoundStatus("Weedeater Start") == SoundState.Stopped)
                    {
                        for (PlayerIndex i = 0; i <= PlayerIndex.Four; i++)
                            GamePad.SetVibration(i, 0, 0);//All the playerIndexs

                        MowerOn = false;

                        // if weedeater is currently cutting and idling, fade out:
                        if (AudioEngine.GetSoundStatus("Weedeater Cutting") == SoundState.Playing
                            && AudioEngine.GetSoundStatus("Weedeater Idle") == SoundState.Playing)
                        {
                            // When both loops play, idle hands over to Stop and cutting fades
                            // separately; otherwise whichever loop is playing hands over to Stop.
                            AudioEngine.SoundFadeTransition("Weedeater Idle", "Weedeater Stop",
                                gameTime.TotalRealTime, TimeSpan.FromSeconds(0.5));

                            AudioEngine.SoundFadeOut("Weedeater Cutting", gameTime.TotalRealTime,
                                TimeSpan.FromSeconds(0.5));
                        }
                        else // if weedeater wasn't cutting, just idling: fade out idle and fadein weedeater stop
                            if (AudioEngine.GetSoundStatus("Weedeater Idle") == SoundState.Playing)
                            {
                                AudioEngine.SoundFadeTransition("Weedeater Idle", "Weedeater Stop",
                                    gameTime.TotalRealTime, TimeSpan.FromSeconds(0.5));
                            }
                            else if (AudioEngine.GetSoundStatus("Weedeater Cutting") == SoundState.Playing)
                            {
                                AudioEngine.SoundFadeTransition("Weedeater Cutting", "Weedeater Stop",
                                    gameTime.TotalRealTime, TimeSpan.FromSeconds(0.5));
                            }

                        // no matter what: fade in weedeater stop:
                        AudioEngine.SoundFadeTransition("Weedeater Idle", "Weedeater Stop",
                            gameTime.TotalRealTime, TimeSpan.FromSeconds(0.5));
                    }
                }
                else
                {
                    // weedeater is currently off: need to turn it on:
                    if (AudioEngine.GetSoundStatus("Weedeater Stop") == SoundState.Stopped)
                    {
                        // Start plays once and hands over to Idle over its last 1 s.
                        MowerOn = true;

                        // play weedeater start and then fade to idle:
                        AudioEngine.PlaySuperSound("Weedeater Start", gameTime);
                        // The weedeater's start sound hands over to Idle over its last 1 s, not
                        // 0.5 s.
                        AudioEngine.SetToTransitionTo("Weedeater Start", "Weedeater Idle",
                            TimeSpan.FromSeconds(1));
                    }
                }
            }
        }
        /// <summary>
        /// Sets this player's rumble from left-stick Y and the shared level. Above 0.6 rumbles
        /// hardest, below -0.6 least and anything between in the middle: Normal gives 0.2, 0.09 and
        /// 0.1, High gives 1, 0.3 and 0.4.
        /// </summary>
        private void UpdateVibrations(GamePadState controller) {
            if (vibrationAmount == VibrationAmount.None)
                GamePad.SetVibration(currentPlayerIndex, 0, 0);//Vibrations OFF
            else
            {
                if (vibrationAmount == VibrationAmount.Normal)
                {
                    if (controller.ThumbSticks.Left.Y > 0.6f)
                        GamePad.SetVibration(currentPlayerIndex, 0.2f, 0.2f);
                    else
                        if (controller.ThumbSticks.Left.Y < -0.6f)
                            GamePad.SetVibration(currentPlayerIndex, 0.09f, 0.09f);
                        else
                            GamePad.SetVibration(currentPlayerIndex, 0.1f, 0.1f);

                }
                else
                    if (vibrationAmount == VibrationAmount.High)
                    {
                        if (controller.ThumbSticks.Left.Y > 0.6f)
                            GamePad.SetVibration(currentPlayerIndex, 1f, 1f);
                        else
                            if (controller.ThumbSticks.Left.Y < -0.6f)
                                GamePad.SetVibration(currentPlayerIndex, 0.3f, 0.3f);
                            else
                                GamePad.SetVibration(currentPlayerIndex, 0.4f, 0.4f);
                    }
            }
        }

        /// <summary>
        /// While jumping, raises Main 0.1 per frame and counts frames; at MAXJUMP (30) it resets,
        /// ending a 3-unit rise, after which gravity pulls down 0.3 per frame.
        /// </summary>
        private void UpdateJumping() {
            if (jumping)
            {
                Main.Translate(0f, 0.1f, 0f);
                jumpingTimer++;
                if (jumpingTimer >= MAXJUMP)
                {
                    jumpingTimer = 0;
                    jumping = false;
                }
            }
        }

        /// <summary>
        /// Swaps camera layout: third person puts the camera 3 up and 10 back from a hinge at
        /// Main's origin; first person puts the camera at a hinge raised 2.
        /// </summary>
        private void ChangePlayingMode()
        {
            if (playingMode == PlayingMode.firstPerson)
            {
                playingMode = PlayingMode.thirdPerson;
                cam.Position(0, 3, 10);
                hinge.Position(0, 0, 0);
            }
            else
            {
                playingMode = PlayingMode.firstPerson;
                cam.Position(0, 0, 0);
                hinge.Position(0, 2, 0);
            }
        }
        /// <summary>
        /// Returns the weedeater marker unless the mower is carried, which matches the choice
        /// GetCutRadius makes.
        /// </summary>
        public Vector3 GetMowerPos()
        {
            if (CurrentMachine == Machines.Mower)
                return mowerCutter.getPosition(true);
            else
                return weedeaterCutter.getPosition(true);
        }

        //Returns the players hinge
        public Entity GetHinge()
        {
            return hinge;
        }

        //Function returns if the mower is on or not
        public bool IsMoworOn() {
            return MowerOn;
        }

        //Returns the Radius relative to a specific machine
        public float GetCutRadius()
        {
            if (CurrentMachine == Machines.Mower)
                return MOWER_RADIUS;
            else
                return WEEDEATER_RADIUS;
        }

        public bool IsActive()
        {
            return active;
        }

        /// <summary>
        /// The camera is shown or hidden together with the active flag.
        /// </summary>
        public void SetActive(bool active_)
        {
	        active = active_;
	        if(active)
		        cam.Unhide();
	        else
                cam.Hide();
        }

        /// <summary>
        /// The HUD is told whether the machine is running.
        /// </summary>
        public void Draw()
        {
            hud.Draw(MowerOn);
        }

        public void HideHud()
        {
            hud.Hide();
        }
        /// <summary>
        /// Called at the start of every Update, which undoes HideHud from a pause.
        /// </summary>
        public void ShowHud()
        {
            hud.Show(mowerAvailable, weedeaterAvailable);
        }

        public Machines GetCurrentMachine()
        {
            return CurrentMachine;
        }
        #region get/set

        /// <summary>
        /// Static, so inversion applies to every player's camera pitch.
        /// </summary>
        public static void SetInverted(bool inverted_)
        {
            inverted = inverted_;
            if (inverted)
                invertation = -1;
            else
                invertation = 1;
        }

        public static void SetVibrationAmount(VibrationAmount amount)
        {
            vibrationAmount = amount;
        }

        /// <summary>
        /// Static and shared by all players; this class only stores and returns it.
        /// </summary>
        public static void SetSurvivalStatus(SurvivalStatus status)
        {
            survivalStatus = status;
        }

        public static SurvivalStatus GetSurvivalStatus()
        {
            return survivalStatus;
        }

        /// <summary>
        /// Index from the most recent Spawn of any Player.
        /// </summary>
        public static PlayerIndex GetCurrentPlayerIndex()
        {
            return currentPlayerIndex;
        }
        #endregion
    }
}
