using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System;

/// <summary>
/// Needed for binary serialization; renaming fields breaks loading existing saves.
/// </summary>
[System.Serializable]
class PlayerData {
	public int highScore;
	public int tutNumNotDone;
}
