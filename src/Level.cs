/*
 * Builds and runs the lawn. Load fetches assets, creates the sprite collections and mesh, then
 * SetGrass scatters grass and cats and clears grass around the corner props. Each frame, Update
 * removes grass inside the player's cut radius (and cats too, with the mower machine), recomputes
 * the percent cut and advances the clock. The clock, kill count and scores are static, so they are
 * shared by every Level, and StartTimer, PauseTimer and UnPauseTimer must bracket play to keep
 * startTime and offSetTime consistent.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Engine;



namespace Mower
{
    public class Level
    {
        /// <summary>
        /// Each cat run over costs this many points.
        /// </summary>
        public const int CAT_PENALTY_AMOUNT = 30;
        /// <summary>
        /// Survival round length in minutes, turned into a TimeSpan by SetTotalTime.
        /// </summary>
        public const float STARTING_SURVIVAL_TIME_LIMIT = 8;


        private Skybox skybox;
        private Texture2D catTexture;
        private Texture2D grassTexture;
        /// <summary>
        /// currentTime is what Update last computed, startTime is when play last started or
        /// resumed, offSetTime holds time carried over a pause, and totalTime is the survival round
        /// length.
        /// </summary>
        private static TimeSpan currentTime = new TimeSpan();
        private static TimeSpan startTime = new TimeSpan();
        private static TimeSpan totalTime = new TimeSpan();
        private static TimeSpan offSetTime = new TimeSpan();
        private static int percentGrassCut;
        /// <summary>
        /// Read only by SetTotalTime, so a change reaches the clock when SetTotalTime next runs.
        /// </summary>
        private static float numOfMinutesNextRound = STARTING_SURVIVAL_TIME_LIMIT;
        private static int numOfKilledCats = 0;
        private static int penaltyPoints = 0;
        private static int finalScore = 0;

        private Mesh Yard;
        private PointSpriteCollection CatCollection;
        private PointSpriteCollection OkGrassCollection;
        private PointSpriteCollection GoodGrassCollection;


        /// <summary>
        /// Blade count taken right after SetGrass and used as the base for the percent cut; it is a
        /// float, so the division in Update is not integer division.
        /// </summary>
        private float totalGrassCount;

        private static int previousScore;
        private static int currentScore;

        private static SoundEffect soundCatScream;


        #region Public Methods


        public Level()
        {
        }


        public void Load(GraphicsDeviceManager graphics, ContentManager content)
        {

            // Load all assets:
            skybox = content.Load<Skybox>(@"Skyboxes\Sky");
            catTexture = content.Load<Texture2D>(@"Textures\Cat 1");
            grassTexture = content.Load<Texture2D>(@"Textures\New Grass");


            // Create the Point Sprite collections:
            CatCollection = new PointSpriteCollection(graphics.GraphicsDevice, catTexture);
            CatCollection.SetVertexBufferQuality(VertexBufferQuality.Low); // This collection will not be updated too much at all so let's set it on low.
            OkGrassCollection = new PointSpriteCollection(graphics.GraphicsDevice, grassTexture);
            OkGrassCollection.SetVertexBufferQuality(VertexBufferQuality.Low);
            GoodGrassCollection = new PointSpriteCollection(graphics.GraphicsDevice, grassTexture);
            GoodGrassCollection.SetVertexBufferQuality(VertexBufferQuality.High); // This collection will be updated often so we need the vertexbuffer to be high.


            // Initialize the Mesh collection.
            Yard = new Mesh(content);
            Yard.LoadModel(content, @"Models\Lawn 3\Lawn");
            Yard.setScale(1, 1, 1);
            Yard.LoadCollisionModel(content, @"Models\Lawn 3\Collision\Lawn Collision", 2);


            // Load and sounds:
            soundCatScream = content.Load<SoundEffect>(@"Audio\Wavs\Cat\catscream"); 


            // Finally set the grass for the level:
            SetGrass();
        }


        /// <summary>
        /// Clears all three collections first, so calling it again lays out a fresh random lawn
        /// instead of adding to the old one.
        /// </summary>
        public void SetGrass()
        {

            // Clear Grass:
            OkGrassCollection.ClearAll();
            GoodGrassCollection.ClearAll();
            CatCollection.ClearAll();


            // Set OkGrass:
            PlantGrass(-36, -36, 36, 31, 7000);


            // Set Cat:
            SetCat(-30, -30, 30, 30, 5);


            // Kill grass where props are:
            KillGrass(-36, -36, 9, 3);
            // Each centre sits on a corner of the planting rectangle; the corner at (-36, -36)
            // gets radius 9 and the other three get radius 2.
            KillGrass(-36, 31, 2, 3);
            KillGrass(36, -36, 2, 3);
            KillGrass(36, 31, 2, 3);


            // Set the totalGrass count:
            totalGrassCount = OkGrassCollection.GetNumberOfPoints();
        }


        /// <summary>
        /// Random.Next excludes its upper bound and NextDouble adds a fraction below 1, so each
        /// coordinate lands in [min, max). For the SetGrass call, x is in [-36, 36) and z is in
        /// [-36, 31), the second range going to the Z axis at height 0.5.
        /// </summary>
        private void PlantGrass(int minX, int minY, int maxX, int maxY, int amount)
        {
            Random random = new Random();
            for (int i = 0; i < amount; i++)
            {
                OkGrassCollection.Add(new Vector3(random.Next(minX, maxX) + (float)random.NextDouble(), 0.5f, random.Next(minY, maxY) + (float)random.NextDouble()));
            }
        }


        /// <summary>
        /// The centre is at height 0 while the grass sits at 0.5, so the distance includes that
        /// gap. With radius 2, a blade is removed only within about 1.94 horizontally. Matches are
        /// removed after each scan, and the scan runs repeats times.
        /// </summary>
        private void KillGrass(float X, float Y, float Radius, int repeats)
        {
            List<PointSpriteVertex> pointsToBeRemoved = new List<PointSpriteVertex>();

            for (int j = 0; j < repeats; j++)
            {
                for (int i = 0; i < OkGrassCollection.GetNumberOfPoints(); i++)
                {
                    if (Vector3.Distance(new Vector3(X, 0, Y), OkGrassCollection.pointSprites[i].Position) < Radius)
                    {
                        pointsToBeRemoved.Add(OkGrassCollection.pointSprites[i]);
                    }
                }
                OkGrassCollection.Remove(pointsToBeRemoved);
                pointsToBeRemoved.Clear();
            }
        }


        /// <summary>
        /// Same placement as PlantGrass, so with (-30, -30, 30, 30) each cat lands in [-30, 30) on
        /// both axes.
        /// </summary>
        private void SetCat(int minX, int minY, int maxX, int maxY, int amount)
        {
            Random random = new Random();
            for (int i = 0; i < amount; i++)
            {
                CatCollection.Add(new Vector3(random.Next(minX, maxX) + (float)random.NextDouble(), 0.5f, random.Next(minY, maxY) + (float)random.NextDouble()));
            }
        }


        public void Update(GameTime gameTime, Player player)
        {
            CutGrass(player); // Cut grass while mower and this new grass pile thingy (Ok Grass Pile).
            // Truncated integer percent: with 6800 planted and 5100 left, (6800 - 5100) / 6800 *
            // 100 = 25.
            percentGrassCut = (int)(((totalGrassCount - OkGrassCollection.GetNumberOfPoints()) / totalGrassCount) * 100);
            UpdateTime(gameTime);
        }


        private void UpdateTime(GameTime gameTime)
        {
            // Normal and WeedEaterChallenge count up from startTime and add the paused-over time.
            // Survival counts down from totalTime, subtracting both the running time and that
            // carried time.
            if (Game1.GetGamePlayMode() == GamePlayMode.Normal)
                currentTime = gameTime.TotalRealTime - startTime + offSetTime;

            if (Game1.GetGamePlayMode() == GamePlayMode.Survival)
                currentTime = totalTime - (gameTime.TotalRealTime - startTime) - offSetTime;

            if (Game1.GetGamePlayMode() == GamePlayMode.WeedEaterChallenge)
                currentTime = gameTime.TotalRealTime - startTime + offSetTime;
        }


        /// <summary>
        /// Does nothing unless the mower is on. Grass goes with any machine, but cats go only with
        /// the Mower, and each cat hit raises the kill count and plays the scream at volume 0.7.
        /// Removal waits until each scan ends, because the loop indexes by position.
        /// </summary>
        private void CutGrass(Player player)
        {
            if (player.IsMoworOn() == true)
            {
                List<PointSpriteVertex> pointsToBeRemoved = new List<PointSpriteVertex>();
                Vector3 mowerPos = player.GetMowerPos();


                // Grass:
                for (int i = 0; i < OkGrassCollection.GetNumberOfPoints(); i++)
                {
                    if (Vector3.Distance(mowerPos, OkGrassCollection.pointSprites[i].Position) < player.GetCutRadius())
                    {
                        pointsToBeRemoved.Add(OkGrassCollection.pointSprites[i]);
                    }
                }
                OkGrassCollection.Remove(pointsToBeRemoved);
                // Emptied so the cat pass starts with its own list.
                pointsToBeRemoved.Clear();


                // Only get cats destroyed using the Mower machine:
                if (player.GetCurrentMachine() == Machines.Mower)
                {
                    // Cats:
                    for (int i = 0; i < CatCollection.GetNumberOfPoints(); i++)
                    {
                        if (Vector3.Distance(mowerPos, CatCollection.pointSprites[i].Position) < player.GetCutRadius())
                        {
                            pointsToBeRemoved.Add(CatCollection.pointSprites[i]);
                            numOfKilledCats++;
                            soundCatScream.Play(0.7f, 0.0f, 0.0f);
                        }
                    }
                    CatCollection.Remove(pointsToBeRemoved);
                }
            }
        }
        
        
        public static int GetCutGrassPercent()
        {
            return percentGrassCut;
        }


        /// <summary>
        /// Zeroes the offset, so a new round counts from this moment only.
        /// </summary>
        public static void StartTimer(GameTime gameTime)
        {
                startTime = gameTime.TotalRealTime;
                offSetTime = TimeSpan.Zero;
        }


        /// <summary>
        /// Saves the time already used. In Survival, with totalTime 8 min and currentTime 6 min,
        /// offSetTime becomes 2 min; one minute after resuming, the clock shows 8 - 1 - 2 = 5 min.
        /// </summary>
        public static void PauseTimer()
        {
            if (Game1.GetGamePlayMode() == GamePlayMode.Survival)
                offSetTime = totalTime - currentTime;
            else
                offSetTime = currentTime;
        }


        /// <summary>
        /// Only moves startTime; the offSetTime saved by PauseTimer carries the earlier time.
        /// </summary>
        public static void UnPauseTimer(GameTime gameTime)
        {
            startTime = gameTime.TotalRealTime;
        }


        public static void SetTotalTime()
        {
            totalTime = TimeSpan.FromMinutes(numOfMinutesNextRound);
        }


        /// <summary>
        /// Resets the minutes only; totalTime changes on the next SetTotalTime.
        /// </summary>
        public static void ResetTotalTime()
        {
            numOfMinutesNextRound = STARTING_SURVIVAL_TIME_LIMIT;
        }

        
        public static TimeSpan GetCurrentTime()
        {
            return currentTime;
        }


        public void Draw()
        {
        }


        public static void SetNextRoundMinutes(float amount)
        {
            numOfMinutesNextRound = amount;
        }


        public static float GetNextRoundMinutes()
        {
            return numOfMinutesNextRound;
        }


        public static int GetNumOfKilledCats()
        {
            return numOfKilledCats;
        }


        public static int GetPenaltyPoints()
        {
            return penaltyPoints;
        }


        public static int GetFinalScore()
        {
            return finalScore;
        }


        public static int GetPreviousScore()
        {
            return previousScore;
        }


        /// <summary>
        /// Adds the cat penalty to the elapsed seconds: 120 s with 3 cats gives a penalty of 90 and
        /// a score of 210.
        /// </summary>
        public static void CalculateFinalScore()
        {
            penaltyPoints = numOfKilledCats * CAT_PENALTY_AMOUNT;
            finalScore = (int)currentTime.TotalSeconds + penaltyPoints;
        }


        /// <summary>
        /// Subtracts the penalty from the seconds left, adds the result to the running total and
        /// keeps the old total in previousScore. The kill count is not reset here, so each round is
        /// charged only its own cats only if ResetKilledCats runs between rounds.
        /// </summary>
        public static void CalculateSurvivalFinalScore()
        {
            penaltyPoints = numOfKilledCats * CAT_PENALTY_AMOUNT;
            previousScore = finalScore;
            currentScore =(int)currentTime.TotalSeconds - penaltyPoints; 
            finalScore += currentScore;
        }


        public static void ResetFinalScore()
        {
            finalScore = 0;
        }


        public static void ResetKilledCats()
        {
            numOfKilledCats = 0;
        }


        public static int GetCurrentScore()
        {
            return currentScore;
        }


        #endregion


    }
}
