using UnityEngine;
using UnityEngine.UI;

public class StartScreenUI : MonoBehaviour
{
    public GameObject score_High;
    public GameObject data_Storage;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Expects a Text component on the first child of score_High.
    /// </summary>
    public void UpdateScore()
    {
        int temp_Score = data_Storage.GetComponent<PlayerDataStorage>().getHighScore();
        score_High.transform.GetChild(0).GetComponent<Text>().text = temp_Score.ToString();
    }
}
