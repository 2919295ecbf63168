/*
 * Stores integers in plain text files under Application.persistentDataPath, one "key value" pair
 * per line. savefile.txt holds general values and achievementProgress.txt holds achievement
 * progress. A setter copies the live file line by line into a temp file, replacing or appending
 * the key, then deletes the original and moves the temp file into its place. A getter returns the
 * first matching line's value, or 0 when no line matches. Achievement_CheckUnlock reads progress
 * keys and, when every required key is nonzero, sets the Steam achievement and stores stats.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;

public static class SaveGame
{
    static Dictionary<string, int> prefsPair;
    
    // INTS

    public static void CreateFile()
    {
        // Every setter and getter calls this first, so on a fresh install a read finds an empty
        // file and returns 0 instead of failing on a missing file.
        string path = Application.persistentDataPath;
        if (!File.Exists(path + "/savefile.txt"))
        {
            // Dispose closes the stream that File.Create leaves open; without it the later reader,
            // delete or move could fail on the open handle.
            File.Create(path + "/savefile.txt").Dispose();
        }

        if (!File.Exists(path + "/temp.txt"))
        {
            File.Create(path + "/temp.txt").Dispose();
        }

        if (!File.Exists(path + "/achievementProgress.txt"))
        {
            File.Create(path + "/achievementProgress.txt").Dispose();
        }

        if (!File.Exists(path + "/achTemp.txt"))
        {
            File.Create(path + "/achTemp.txt").Dispose();
        }

    }

    /// <summary>
    /// Example: if the file holds "a 1" and "b 2", SetInt("b", 5) writes "a 1" and "b 5" to
    /// temp.txt, while SetInt("c", 3) copies both lines and appends "c 3". Keys must not contain
    /// spaces, because only the text before the first space is compared.
    /// </summary>
    public static void SetInt(string key, int value)
    {
        string path = Application.persistentDataPath;
        CreateFile();
        StreamReader st = new StreamReader(path + "/savefile.txt");
        string line;
        bool alreadyExist = false;

        while ((line = st.ReadLine()) != null)
        {
            string[] keyData = new string[2];
            keyData = line.Split(' ');
            // Every line with this key is rewritten, so duplicate lines all take the new value;
            // alreadyExist only stops another line from being appended.
            if (keyData[0] == key) // if the key exist
            {
                File.AppendAllText(path + "/temp.txt", key + ' ' + value + System.Environment.NewLine, Encoding.UTF8);
                alreadyExist = true;
            }
            else
            {
                File.AppendAllText(path + "/temp.txt", line + System.Environment.NewLine, Encoding.UTF8);
            }
        }

        if (!alreadyExist)
        {
            File.AppendAllText(path + "/temp.txt", key + ' ' + value + System.Environment.NewLine, Encoding.UTF8);
        }

        // The reader has to be closed before the delete below, because its open handle can block
        // removing savefile.txt.
        st.Close();

        File.Delete(path + "/savefile.txt");
        // temp.txt must be empty when a setter starts, or its old lines would end up in the save.
        // The move leaves no temp.txt behind, and the next CreateFile recreates it empty.
        File.Move(path + "/temp.txt", path + "/savefile.txt");
        File.Delete(path + "/temp.txt");
    }

    /// <summary>
    /// Returns the value on the first matching line. A matching line with no space has no
    /// keyData[1] and throws IndexOutOfRangeException, and a value that is not an integer makes
    /// Convert.ToInt32 throw FormatException.
    /// </summary>
    public static int GetInt(string key)
    {
        string path = Application.persistentDataPath;
        CreateFile();
        StreamReader st = new StreamReader(path + "/savefile.txt");
        string line;

        while ((line = st.ReadLine()) != null)
        {
            string[] keyData = new string[2];
            keyData = line.Split(' ');
            if (keyData[0] == key) // if the key exist
            {
                // Closed here because the return leaves the loop before the close after it.
                st.Close();
                return System.Convert.ToInt32(keyData[1]);
            }
        }

        st.Close();
        return 0;
    }

    //Achievement Progress

    public static void Achievement_SetProgress(string key, int value)
    {
        // The same replace-or-append rewrite as SetInt, but using achievementProgress.txt with
        // achTemp.txt as the temp file.
        string path = Application.persistentDataPath;
        CreateFile();
        StreamReader st = new StreamReader(path + "/achievementProgress.txt");
        string line;
        bool alreadyExist = false;

        while ((line = st.ReadLine()) != null)
        {
            string[] keyData = new string[2];
            keyData = line.Split(' ');
            if (keyData[0] == key) // if the key exist
            {
                File.AppendAllText(path + "/achTemp.txt", key + ' ' + value + System.Environment.NewLine, Encoding.UTF8);
                alreadyExist = true;
            }
            else
            {
                File.AppendAllText(path + "/achTemp.txt", line + System.Environment.NewLine, Encoding.UTF8);
            }
        }

        if (!alreadyExist)
        {
            File.AppendAllText(path + "/achTemp.txt", key + ' ' + value + System.Environment.NewLine, Encoding.UTF8);
        }

        st.Close();

        File.Delete(path + "/achievementProgress.txt");
        File.Move(path + "/achTemp.txt", path + "/achievementProgress.txt");
        File.Delete(path + "/achTemp.txt");
    }

    /// <summary>
    /// The same scan as GetInt over achievementProgress.txt. An unseen key reads as 0, which
    /// Achievement_CheckUnlock treats as not collected.
    /// </summary>
    public static int Achievement_GetProgress(string key)
    {
        string path = Application.persistentDataPath;
        CreateFile();
        StreamReader st = new StreamReader(path + "/achievementProgress.txt");
        string line;

        while ((line = st.ReadLine()) != null)
        {
            string[] keyData = new string[2];
            keyData = line.Split(' ');
            if (keyData[0] == key) // if the key exist
            {
                st.Close();
                return System.Convert.ToInt32(keyData[1]);
            }
        }

        st.Close();
        return 0;
    }

    public static void Achievement_CheckUnlock(string achievementName)
    {
        // A name that matches no case does nothing. Each progress read reopens and scans the file,
        // and the || chain stops at the first zero.
        switch (achievementName)
        {
            case "A_LIFE_STORY":
                bool paperMissing = false;
                // Paper1 through Paper5 must all be nonzero; for example, Paper3 at 0 sets
                // paperMissing and leaves the achievement locked.
                if (SaveGame.Achievement_GetProgress("Paper1") == 0 || SaveGame.Achievement_GetProgress("Paper2") == 0 || SaveGame.Achievement_GetProgress("Paper3") == 0 || SaveGame.Achievement_GetProgress("Paper4") == 0 || SaveGame.Achievement_GetProgress("Paper5") == 0)
                {
                    paperMissing = true;
                }

                if (!paperMissing)
                {
                    Steamworks.SteamUserStats.SetAchievement("A_LIFE_STORY");
                    // SetAchievement changes only the local state; StoreStats sends it to Steam.
                    Steamworks.SteamUserStats.StoreStats();
                }
                break;
            case "NO_ELIN_SHERLOCK":
                bool secretMissing = false;
                // Secret1 through Secret4 must all be nonzero for the achievement to be set.
                if (SaveGame.Achievement_GetProgress("Secret1") == 0 || SaveGame.Achievement_GetProgress("Secret2") == 0 || SaveGame.Achievement_GetProgress("Secret3") == 0 || SaveGame.Achievement_GetProgress("Secret4") == 0)
                {
                    secretMissing = true;
                }

                if (!secretMissing)
                {
                    Steamworks.SteamUserStats.SetAchievement("NO_ELIN_SHERLOCK");
                    Steamworks.SteamUserStats.StoreStats();
                }
                break;
        }
    }
}
