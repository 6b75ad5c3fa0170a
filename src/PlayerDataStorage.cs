/*
 * Keeps one instance alive across scene loads and stores the high score and tutorial number as
 * JSON under the persistent data path. The getters reload the file before returning, and the
 * setters write both fields back at once, so values come from disk rather than memory alone.
 */
using System.IO;
using UnityEngine;

public class PlayerDataStorage : MonoBehaviour {

    public static PlayerDataStorage player_Storage;
    public int current_Highscore;
    public int tut_Num_Not_Done;

	// Use this for initialization
	void Awake () {
		// The first instance registers itself, and any later copy destroys its own GameObject.
		if(player_Storage == null) {
            DontDestroyOnLoad(gameObject);
            player_Storage = this;
        } else if(player_Storage != this) {
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Save() {
        PlayerData data = new PlayerData();
        data.highScore = current_Highscore;
        data.tutNumNotDone = tut_Num_Not_Done;

        File.WriteAllText(Application.persistentDataPath + "/PlayerData.dat", JsonUtility.ToJson(data));

    }

    public void Load() {
        if(File.Exists(Application.persistentDataPath + "/PlayerData.dat")) {
            PlayerData data = null;
            try {
                data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/PlayerData.dat"));
            } catch (System.Exception) {
                data = null;
            }
            // A missing, unreadable or unparsable file falls back to score 0 and tutorial -1.
            if (data == null) {
                current_Highscore = 0;
                tut_Num_Not_Done = -1;
                return;
            }

            current_Highscore = data.highScore;
            tut_Num_Not_Done = data.tutNumNotDone;
        } else {
            current_Highscore = 0;
            tut_Num_Not_Done = -1;
        }


    }

    public int getHighScore() {
        Load();
        return current_Highscore;
    }

    public int getTutNotDone() {
        Load();
        return tut_Num_Not_Done;
    }

    /// <summary>
    /// Overwrites the stored score without comparing it to the old one.
    /// </summary>
    public void setHighScore(int newScore) {
        current_Highscore = newScore;
        Save();
    }

    public void setTutNotDone(int tutNum) {
        tut_Num_Not_Done = tutNum;
        Save();
    }

}
