/*
 * Stores a high-score table of parallel name, score and level arrays as XML in the application's
 * isolated storage, and slots the current game's score into it. SaveHighScore loads the table,
 * finds where GameManager.Score belongs, shifts lower entries down, writes the new entry and saves
 * the whole table back.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;

using Microsoft.Xna.Framework;

namespace Digger
{
    public class HighScore
    {

        /// <summary>
        /// Entry i of each array describes the same place; the constructor sizes all three to
        /// count.
        /// </summary>
        public struct HighScoreData
        {
            public string[] PlayerName;
            public int[] Score;
            public int[] Level;
            public int Count;

            public HighScoreData(int count)
            {
                this.PlayerName = new string[count];
                this.Score = new int[count];
                this.Level = new int[count];
                this.Count = count;
            }
        }

        public static void SaveHighScores(HighScoreData hData, string fileName)
        {
            using (IsolatedStorageFile iStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // FileMode.Create replaces any existing file, so each save writes the full table.
                using (var raw = iStorage.OpenFile(fileName, FileMode.Create))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                    serializer.Serialize(raw, hData);
                }
            }
        }

        public static HighScoreData LoadHighScores(string fileName)
        {
            // When the file is absent this default is returned, with null arrays and Count zero.
            HighScoreData hData = new HighScoreData();

            using (IsolatedStorageFile iStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (iStorage.FileExists(fileName))
                {
                    using (var raw = iStorage.OpenFile(fileName, FileMode.Open))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                        hData = (HighScoreData)serializer.Deserialize(raw);
                    }
                }
            }
            return hData;
        }
        /// <summary>
        /// Expects the stored table to hold at least five entries; only the first five places are
        /// compared and shifted.
        /// </summary>
        public static void SaveHighScore()
        {
            HighScore.HighScoreData hData = HighScore.LoadHighScores(Game1.HighScoresFilename);

            int place = -1;
            // Strict comparison picks the first score the player beats: with 900, 700, 500, 300,
            // 100 and a game score of 600, place is 2; a score equal to 500 gives place 3.
            for (int i = 0; i < 5; i++)
                if (GameManager.Score > hData.Score[i])
                {
                    place = i;
                    break;
                }


            if (place > -1)
            {
                Game1.newHighScore = place;
                // Walking up from the bottom copies entry 3 to 4, then 2 to 3 in that example,
                // dropping the old last score; copying top down would overwrite entries before
                // they moved.
                for (int i =  4; i > place; i--)
                {
                    
                        hData.PlayerName[i] = hData.PlayerName[i - 1];
                        hData.Score[i] = hData.Score[i - 1];
                        hData.Level[i] = hData.Level[i - 1];  
                }
                        hData.PlayerName[place] = Game1.playerName;
                        hData.Score[place] = GameManager.Score;
                        hData.Level[place] = GameManager.level;

                HighScore.SaveHighScores(hData, Game1.HighScoresFilename); 
            }
        }
    }
}
