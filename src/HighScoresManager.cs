/*
 * Keeps three ten-entry high score tables, one for each GamePlayMode, as parallel name and score
 * arrays, and loads and saves them as XML files in a storage container. A storage device is chosen
 * through the Guide's asynchronous selector: Initialize starts it, and Update polls CheckResult
 * until it completes before handling queued reload and save requests. A save request reloads the
 * tables from disk, puts the current final score into the matching table, re-sorts that table and
 * writes all three files back. A storage or file failure drops the device, asks for a new one and
 * falls back to the default tables, and a failed write queues the save again.
 * MenuManager.PopulateHighScores is called after each reload and after each insertion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;

namespace Mower
{
    //Struct holding normal save data
    [Serializable]
    public struct NormalSaveGameData
    {
        /// <summary>
        /// Parallel to score: gamerTag[i] is the name shown with score[i], stored in the table's
        /// sorted order.
        /// </summary>
        public string[] gamerTag;
        public int[] score;
    }

    //Struct holding survival save data
    public struct SurvivalSaveGameData
    {
        /// <summary>
        /// Same layout as NormalSaveGameData; XmlSerializer writes the public arrays whether or not
        /// the Serializable attribute is present.
        /// </summary>
        public string[] gamerTag;
        public int[] score;
    }

    //Struct holding weedeater challenge savedata
    public struct WChallengeSaveGameData
    {
        public string[] gamerTag;
        public int[] score;
    }

    public static class HighScoresManager
    {
        /// <summary>
        /// The normal and weedeater challenge tables are kept ascending, so index 0 holds the
        /// lowest and best score and index 9 holds the entry a new result must beat; each Values
        /// array pairs index by index with its Names array.
        /// </summary>
        static int[] normalHighScoresValues = new int[10];
        /// <summary>
        /// The survival table is kept descending: index 0 holds the highest score and index 9 the
        /// lowest.
        /// </summary>
        static int[] survivalHighScoresValues = new int[10];
        static int[] weedeaterChallengeHighScoresValues = new int[10];
        /// <summary>
        /// A load replaces these arrays outright with the deserialized ones, so after a load their
        /// length is whatever the file held.
        /// </summary>
        static string[] normalHighScoresNames = new string[10];
        static string[] survivalHighScoresNames = new string[10];
        static string[] weedeaterChallengeHighScoresNames = new string[10];

        static List<int> personalHighScoresValues = new List<int>();

        /// <summary>
        /// Handle of the pending storage device selector; CheckResult finishes it once IsCompleted
        /// turns true.
        /// </summary>
        static IAsyncResult result;
        /// <summary>
        /// While this is set, Update calls CheckResult each time it runs.
        /// </summary>
        static bool checkResult = false;

        static bool requestingSave = false;
        /// <summary>
        /// Set when opening or writing the container fails, so that Update runs the whole reload,
        /// insert and save sequence again once a device is chosen.
        /// </summary>
        static bool requestSave = false;

        /// <summary>
        /// Set by RequestReload; it stays set until a device exists and Update has run the reload.
        /// </summary>
        static bool requestReload = false;

        static bool requestedLoad = false;

        /// <summary>
        /// Null until the selector returns a device, and set back to null by any failed open, read
        /// or write so that Initialize prompts again.
        /// </summary>
        static private StorageDevice storageDevice;

        /// <summary>
        /// Position, after the most recent sort, of the entry that began in slot 9; each sort
        /// restarts it at 9.
        /// </summary>
        static int indexToHighLight = 9;
        /// <summary>
        /// True only after CheckHighScore has placed the current final score into a table.
        /// </summary>
        static bool highLightText = false;

        //asks for a storage device if we don't have one yet
        public static bool Initialize()
        {
            // If a device has already been chosen, this returns true at once; otherwise the
            // selector is opened and false tells the caller that storage is not ready yet.
            if (storageDevice == null)
            {
                // While the Guide is on screen no selector is started and checkResult is left as
                // it was, so a later call has to try again.
                if (!Guide.IsVisible)
                {
                    result = Guide.BeginShowStorageDeviceSelector(null, null);
                    checkResult = true;
                }

                return false;
            }

            return true;
        }

        //Check if we have a result from asking for a storage device
        public static void CheckResult()
        {
            // Before Initialize has started a selector, result is null and this does nothing.
            if (result != null)
            {
                if (result.IsCompleted)
                {
                    checkResult = false;

                    // EndShowStorageDeviceSelector pairs with the completed
                    // BeginShowStorageDeviceSelector and returns the chosen device.
                    storageDevice = Guide.EndShowStorageDeviceSelector(result);

                    // Only on the start menu does choosing a device queue a reload and move on, to
                    // the trial main menu in trial mode and to the full main menu otherwise; on
                    // any other menu the device is just kept.
                    if (MenuManager.GetCurrentMenuName() == Menus.Start)
                    {
                        RequestReload();

                        if (Guide.IsTrialMode)
                        {
                            MenuManager.BeginTransitionFull(Menus.MainTrial);
                        }
                        else
                        {
                            MenuManager.BeginTransitionFull(Menus.Main);
                        }
                    }
                }
            }
        }

        //Check for load and save requests
        public static void Update()
        {
            // A finished device selection is picked up first, so the reload and save below can run
            // in the same call.
            if (checkResult)
            {
                CheckResult();
            }

            if (requestReload)
            {
                // Without a device the request stays set and is retried on a later call.
                if (storageDevice != null)
                {
                    ReloadHighScores();

                    MenuManager.PopulateHighScores();

                    requestReload = false;
                }
            }

            if (requestSave)
            {
                if (storageDevice != null)
                {
                    // Cleared first, so a failed save below can set it again for a retry.
                    requestSave = false;

                    // The tables are reloaded from disk before the insertion, so the saved files
                    // hold the stored scores plus the new one rather than whatever was in memory.
                    ReloadHighScores();

                    // The menu is refreshed once with the loaded tables and again after
                    // CheckHighScore has inserted and saved.
                    MenuManager.PopulateHighScores();
                    
                    CheckHighScore();

                    MenuManager.PopulateHighScores();
                }
            }
        }

        //Do all the work to reload highscores when it is requested to
        public static void ReloadHighScores()
        {
            StorageContainer container;

            try
            {
                container = storageDevice.OpenContainer("Mower");       
            }
            catch
            {
                // Dropping the device makes Initialize show the selector again; meanwhile the
                // tables hold the sorted defaults.
                storageDevice = null;
                Initialize();

                PopulateLists();
                SortNormalHighScores();
                SortSurvivalHighScores();
                SortWChallengeHighScores();

                return;
            }
            string filename = Path.Combine(container.Path, "NormalHighScores.dbs");

                // The normal file decides whether anything is loaded: without it all three tables
                // go back to the defaults, even if the other two files exist.
                if (!File.Exists(filename))
                {
                    container.Dispose();

                    PopulateLists();

                    SortNormalHighScores();
                    SortSurvivalHighScores();
                    SortWChallengeHighScores();
                }
                else
                {
                Stream stream = null;
                try
                {
                //load normal highscores
                    stream = File.Open(filename, FileMode.Open, FileAccess.Read);
                    XmlSerializer serializer = new XmlSerializer(typeof(NormalSaveGameData));
                    NormalSaveGameData normalData = (NormalSaveGameData)serializer.Deserialize(stream);
                    stream.Close();

                    filename = Path.Combine(container.Path, "SurvivalHighScores.dbs");

                    // If a later file is missing, its table keeps the defaults.
                    PopulateLists();
                    // Because PopulateLists has just run, survivalData and wChallengeData start as
                    // references to the freshly reset default arrays and are replaced only when
                    // their file exists.
                    SurvivalSaveGameData survivalData = ConvertSurvivalListToData();
                    if (File.Exists(filename))
                    {
                        //load survival highscores
                        stream = File.Open(filename, FileMode.Open, FileAccess.Read);
                        serializer = new XmlSerializer(typeof(SurvivalSaveGameData));
                        survivalData = (SurvivalSaveGameData)serializer.Deserialize(stream);
                        stream.Close();
                    }

                    filename = Path.Combine(container.Path, "WChallengeHighScores.dbs");

                    WChallengeSaveGameData wChallengeData = ConvertWChallengeListToData();
                    if (File.Exists(filename))
                    {
                        //load weedeater challenge highscores
                        stream = File.Open(filename, FileMode.Open, FileAccess.Read);
                        serializer = new XmlSerializer(typeof(WChallengeSaveGameData));
                        wChallengeData = (WChallengeSaveGameData)serializer.Deserialize(stream);
                        stream.Close();
                    }

                    // The container is closed before the loaded arrays become the live tables.
                    container.Dispose();

                    // The loaded arrays become the table arrays by reference; later sorts and
                    // insertions change them in place.
                    ConvertDataToNormalList(normalData);
                    ConvertDataToSurvivalList(survivalData);
                    ConvertDataToWChallengeList(wChallengeData);

                    // Reads indexes 0 to 9 of every loaded array, so it relies on each array
                    // holding at least ten entries.
                    CheckForCorruption();

                    // Sorting all three tables leaves indexToHighLight as the weedeater challenge
                    // sort set it, because that sort runs last.
                    SortNormalHighScores();
                    SortSurvivalHighScores();
                    SortWChallengeHighScores();
                }
                catch
                {
                    // A failure while reading or parsing a file closes what is open, drops the
                    // device so that a new one is chosen, and falls back to the sorted defaults.
                    if (stream != null) stream.Close();
                    container.Dispose();

                    storageDevice = null;
                    Initialize();

                    PopulateLists();
                    SortNormalHighScores();
                    SortSurvivalHighScores();
                    SortWChallengeHighScores();
                }
            }
        }

        //Request that we reload from memory
        public static void RequestReload()
        {
            // This only queues the reload; Update performs it once a storage device is available.
            requestReload = true;
        }

        //Is our highscore in the top 10
        public static void CheckHighScore()
        {
            // Cleared first, so the highlight shows only when this call inserts a score.
            highLightText = false;

            if (Game1.GetGamePlayMode() == GamePlayMode.Normal)
            {
                // Lower is better here: the final score replaces slot 9 only if it is strictly
                // below it, so a tie with the worst entry is not added. For example, with the
                // defaults sorted as 430, 453, 477, 521, 587, 614, 680, 698, 762, 803, a final
                // score of 500 replaces 803 and the sort below moves it to index 3.
                if (normalHighScoresValues[9] > Level.GetFinalScore())
                {
                    normalHighScoresValues[9] = Level.GetFinalScore();
                    // The name is the gamertag of the gamer signed in at the current player's
                    // index.
                    normalHighScoresNames[9] = Engine.Players.GetPlayerFromIndex(Player.GetCurrentPlayerIndex()).loggedInGamer.Gamertag;
                    highLightText = true;
                }

                // When nothing was inserted, the table that was just reloaded is already in order,
                // so indexToHighLight ends at 9.
                SortNormalHighScores();
            }
            else if (Game1.GetGamePlayMode() == GamePlayMode.Survival)
            {
                // Higher is better in survival, so only a strictly greater score replaces slot 9.
                // For example, in the defaults sorted as 125, 117, 103, 97, 88, 62, 59, 38, -13,
                // -131, a final score of 90 replaces -131 and ends at index 4.
                if (survivalHighScoresValues[9] < Level.GetFinalScore())
                {
                    survivalHighScoresValues[9] = Level.GetFinalScore();
                    survivalHighScoresNames[9] = Engine.Players.GetPlayerFromIndex(Player.GetCurrentPlayerIndex()).loggedInGamer.Gamertag;
                    highLightText = true;
                }

                SortSurvivalHighScores();
            }
            else if (Game1.GetGamePlayMode() == GamePlayMode.WeedEaterChallenge)
            {
                // Same lower-is-better rule and tie handling as the normal table.
                if (weedeaterChallengeHighScoresValues[9] > Level.GetFinalScore())
                {
                    weedeaterChallengeHighScoresValues[9] = Level.GetFinalScore();
                    weedeaterChallengeHighScoresNames[9] = Engine.Players.GetPlayerFromIndex(Player.GetCurrentPlayerIndex()).loggedInGamer.Gamertag;
                    highLightText = true;
                }

                SortWChallengeHighScores();
            }

            // All three tables are written on each call, whether or not a score was inserted.
            SaveHighScore();
        }

        //Sort the normal highscores
        static void SortNormalHighScores()
        {
            // Each sort follows the entry that began in slot 9: whenever a swap moves it from j +
            // 1 down to j, the index drops by one.
            indexToHighLight = 9;

            //use bubble sort, not efficient for large lists(>1000) but fast for small lists
            int score;
            string name;
            // The loop repeats until a full pass swaps nothing.
            bool sorted = false;

            do
            {
                sorted = true;

                for (int j = 0; j < 9; ++j)
                {

                    // The strict comparison swaps only pairs that are out of order, so equal
                    // scores keep their order and a table that is already sorted needs a single
                    // pass. In the normal example, 500 in slot 9 takes six swaps to reach index 3,
                    // and indexToHighLight goes 9, 8, 7, 6, 5, 4, 3.
                    if (normalHighScoresValues[j] > normalHighScoresValues[j + 1])
                    {
                        score = normalHighScoresValues[j + 1];
                        name = normalHighScoresNames[j + 1];

                        normalHighScoresValues[j + 1] = normalHighScoresValues[j];
                        normalHighScoresNames[j + 1] = normalHighScoresNames[j];

                        normalHighScoresValues[j] = score;
                        normalHighScoresNames[j] = name;

                        if (j + 1 == indexToHighLight)
                            indexToHighLight--;

                        sorted = false;
                    }
                }
            }
            while (!sorted);
        }

        //Sort the survival highscores
        static void SortSurvivalHighScores()
        {
            // Same highlight tracking as the normal sort, but this table is ordered highest first.
            indexToHighLight = 9;

            //use bubble sort, not efficient for large lists(>1000) but fast for small lists
            int score;
            string name;
            bool sorted = false;

            do
            {
                sorted = true;

                for (int j = 0; j < 9; ++j)
                {

                    // The less-than test moves larger scores toward index 0.
                    if (survivalHighScoresValues[j] < survivalHighScoresValues[j + 1])
                    {
                        score = survivalHighScoresValues[j + 1];
                        name = survivalHighScoresNames[j + 1];

                        survivalHighScoresValues[j + 1] = survivalHighScoresValues[j];
                        survivalHighScoresNames[j + 1] = survivalHighScoresNames[j];

                        survivalHighScoresValues[j] = score;
                        survivalHighScoresNames[j] = name;

                        if (j + 1 == indexToHighLight)
                            indexToHighLight--;

                        sorted = false;
                    }
                }
            }
            while (!sorted);
        }

        //Sort the weedeater challenge highscores
        static void SortWChallengeHighScores()
        {
            indexToHighLight = 9;

            //use bubble sort, not efficient for large lists(>1000) but fast for small lists
            int score;
            string name;
            bool sorted = false;

            do
            {
                sorted = true;

                for (int j = 0; j < 9; ++j)
                {

                    // Ascending, like the normal table.
                    if (weedeaterChallengeHighScoresValues[j] > weedeaterChallengeHighScoresValues[j + 1])
                    {
                        score = weedeaterChallengeHighScoresValues[j + 1];
                        name = weedeaterChallengeHighScoresNames[j + 1];

                        weedeaterChallengeHighScoresValues[j + 1] = weedeaterChallengeHighScoresValues[j];
                        weedeaterChallengeHighScoresNames[j + 1] = weedeaterChallengeHighScoresNames[j];

                        weedeaterChallengeHighScoresValues[j] = score;
                        weedeaterChallengeHighScoresNames[j] = name;

                        if (j + 1 == indexToHighLight)
                            indexToHighLight--;

                        sorted = false;
                    }
                }
            }
            while (!sorted);
        }

        //Save the highscores
        public static void SaveHighScore()
        {
            SaveLocalHighScores();

            SavePersonalHighScore();
        }

        //Set the initial highscores lists
        static void PopulateLists()
        {
            // Writes the defaults into the current arrays in place rather than creating new ones,
            // so anything holding these arrays sees the reset. The values are not in table order,
            // so each caller in this class sorts afterwards.
            normalHighScoresNames[0] = "Tessa";
            normalHighScoresNames[1] = "Bram";
            normalHighScoresNames[2] = "Olin";
            normalHighScoresNames[3] = "Mira";
            normalHighScoresNames[4] = "Gus";
            normalHighScoresNames[5] = "Pavel";
            normalHighScoresNames[6] = "Ned";
            normalHighScoresNames[7] = "Rufus";
            normalHighScoresNames[8] = "Lena";
            normalHighScoresNames[9] = "Otto";

            normalHighScoresValues[0] = 430;
            normalHighScoresValues[1] = 477;
            normalHighScoresValues[2] = 614;
            normalHighScoresValues[3] = 587;
            normalHighScoresValues[4] = 453;
            normalHighScoresValues[5] = 521;
            normalHighScoresValues[6] = 680;
            normalHighScoresValues[7] = 698;
            normalHighScoresValues[8] = 762;
            normalHighScoresValues[9] = 803;

            survivalHighScoresNames[0] = "Otto";
            survivalHighScoresNames[1] = "Bram";
            survivalHighScoresNames[2] = "Olin";
            survivalHighScoresNames[3] = "Mira";
            survivalHighScoresNames[4] = "Gus";
            survivalHighScoresNames[5] = "Pavel";
            survivalHighScoresNames[6] = "Ned";
            survivalHighScoresNames[7] = "Rufus";
            survivalHighScoresNames[8] = "Lena";
            survivalHighScoresNames[9] = "Tessa";

            // Negative and zero survival scores are allowed.
            survivalHighScoresValues[0] = -131;
            survivalHighScoresValues[1] = -13;
            survivalHighScoresValues[2] = 38;
            survivalHighScoresValues[3] = 62;
            survivalHighScoresValues[4] = 88;
            survivalHighScoresValues[5] = 59;
            survivalHighScoresValues[6] = 103;
            survivalHighScoresValues[7] = 117;
            survivalHighScoresValues[8] = 97;
            survivalHighScoresValues[9] = 125;

            weedeaterChallengeHighScoresNames[0] = "Tessa";
            weedeaterChallengeHighScoresNames[1] = "Rufus";
            weedeaterChallengeHighScoresNames[2] = "Pavel";
            weedeaterChallengeHighScoresNames[3] = "Mira";
            weedeaterChallengeHighScoresNames[4] = "Ned";
            weedeaterChallengeHighScoresNames[5] = "Olin";
            weedeaterChallengeHighScoresNames[6] = "Lena";
            weedeaterChallengeHighScoresNames[7] = "Gus";
            weedeaterChallengeHighScoresNames[8] = "Bram";
            weedeaterChallengeHighScoresNames[9] = "Otto";

            weedeaterChallengeHighScoresValues[0] = 575;
            weedeaterChallengeHighScoresValues[1] = 596;
            weedeaterChallengeHighScoresValues[2] = 612;
            weedeaterChallengeHighScoresValues[3] = 633;
            weedeaterChallengeHighScoresValues[4] = 649;
            weedeaterChallengeHighScoresValues[5] = 682;
            weedeaterChallengeHighScoresValues[6] = 711;
            weedeaterChallengeHighScoresValues[7] = 735;
            weedeaterChallengeHighScoresValues[8] = 777;
            weedeaterChallengeHighScoresValues[9] = 899;
        }

        //Save the local highscores
        static void SaveLocalHighScores()
        {
            // These structs hold references to the live arrays, not copies, so the files get the
            // tables as they are at the moment of serialization.
            NormalSaveGameData normalData = ConvertNormalListToData();
            SurvivalSaveGameData survivalData = ConvertSurvivalListToData();
            WChallengeSaveGameData wChallengeData = ConvertWChallengeListToData();

            StorageContainer container;
           
                try
                {        
                    container = storageDevice.OpenContainer("Mower");
                }
                catch
                {
                    // Once a new device is chosen, the queued request makes Update reload,
                    // re-insert the current final score and save again.
                    storageDevice = null;
                    Initialize();

                    requestSave = true;
                    return;
                }
                string filename = Path.Combine(container.Path, "NormalHighScores.dbs");

                try
                {

                    // FileMode.Create replaces any existing file, so each save rewrites all three
                    // tables in full.
                    using (Stream stream = File.Open(filename, FileMode.Create))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(NormalSaveGameData));
                        serializer.Serialize(stream, normalData);
                    }

                    filename = Path.Combine(container.Path, "SurvivalHighScores.dbs");

                    using (Stream stream = File.Open(filename, FileMode.Create))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(SurvivalSaveGameData));
                        serializer.Serialize(stream, survivalData);
                    }

                    filename = Path.Combine(container.Path, "WChallengeHighScores.dbs");

                    using (Stream stream = File.Open(filename, FileMode.Create))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(WChallengeSaveGameData));
                        serializer.Serialize(stream, wChallengeData);
                    }

                    container.Dispose();
                }
                catch
                {
                    // Files written before the failure keep their new contents; the retry queued
                    // here writes all three again.
                    container.Dispose();

                    storageDevice = null;
                    Initialize();

                    requestSave = true;
                }
        }

        //In case the highscores get wiped out
        static void CheckForCorruption()
        {
            // Runs before sorting, so it checks the entries in the order they were stored. After
            // one reset the remaining checks pass, because the defaults contain no null names and
            // no zero normal or challenge scores.
            for (int i = 0; i < 10; ++i)
            {
                // Any null name, or a zero score in the normal or weedeater challenge table, resets
                // all three tables to the defaults. Zero is a real survival score.
                if (normalHighScoresNames[i] == null || survivalHighScoresNames[i] == null || weedeaterChallengeHighScoresNames[i] == null ||
                    normalHighScoresValues[i] == 0 || weedeaterChallengeHighScoresValues[i] == 0)
                {
                    PopulateLists();
                }
            }
        }

        static void SavePersonalHighScore()
        {

        }

        //Gets the personal highscores list
        public static List<int> PersonalHighScores()
        {
            // Returns the stored list itself, so changes made by the caller change this class's
            // list.
            return personalHighScoresValues;
        }

        //COnverts a list into data that can be saved
        static NormalSaveGameData ConvertNormalListToData()
        {
            return new NormalSaveGameData
            {
                gamerTag = normalHighScoresNames,
                score = normalHighScoresValues
            };
        }

        //Converts loaded data into lists
        static void ConvertDataToNormalList(NormalSaveGameData data)
        {
            // The loaded arrays become the normal table directly, with no copy or length check.
            normalHighScoresNames = data.gamerTag;
            normalHighScoresValues = data.score;
        }

        //Converts a survival list into data that can be saved
        static SurvivalSaveGameData ConvertSurvivalListToData()
        {
            return new SurvivalSaveGameData
            {
                gamerTag = survivalHighScoresNames,
                score = survivalHighScoresValues
            };
        }

        //Converts loaded survival data into lists
        static void ConvertDataToSurvivalList(SurvivalSaveGameData data)
        {
            survivalHighScoresNames = data.gamerTag;
            survivalHighScoresValues = data.score;
        }

        //Converts weedeater challenge list into data that can be saved
        static WChallengeSaveGameData  ConvertWChallengeListToData()
        {
            return new WChallengeSaveGameData
            {
                gamerTag = weedeaterChallengeHighScoresNames,
                score = weedeaterChallengeHighScoresValues
            };
        }

        //Converts loaded weedeater challenge data into lists
        static void ConvertDataToWChallengeList(WChallengeSaveGameData data)
        {
            weedeaterChallengeHighScoresNames = data.gamerTag;
            weedeaterChallengeHighScoresValues = data.score;
        }

        //get list
        public static int[] GetNormalHighScoreValues()
        {
            // These getters return the live arrays. A reference taken before a reload may keep
            // pointing at the old array after ConvertDataTo swaps in a new one.
            return normalHighScoresValues;
        }

        //get list
        public static string[] GetNormalHighScoresNames()
        {
            return normalHighScoresNames;
        }

        //getlist
        public static int[] GetSurvivalHighScoreValues()
        {
            return survivalHighScoresValues;
        }

        //get list
        public static string[] GetSurvivalHighScoresNames()
        {
            return survivalHighScoresNames;
        }

        //get list
        public static int[] GetWChallengeHighScoreValues()
        {
            return weedeaterChallengeHighScoresValues;
        }

        //get list
        public static string[] GetWChallengeHighScoresNames()
        {
            return weedeaterChallengeHighScoresNames;
        }

        //set bool
        public static void SetIsHighLighted(bool highLight)
        {
            // Lets callers clear the highlight; CheckHighScore sets it again only when it inserts
            // a score.
            highLightText = highLight;
        }

        //get bool
        public static bool IsHighLighted()
        {
            return highLightText;
        }

        //get index
        public static int GetHighLightIndex()
        {
            // Refers to the table sorted last: ReloadHighScores ends with the weedeater challenge
            // sort, and CheckHighScore sorts only the current mode's table.
            return indexToHighLight;
        }
    }
}
