/*
 * Serializable record of high score and tutorial progress, stored as JSON.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData {

    public int highScore;
    public int tutNumNotDone;

}
