using UnityEngine;

public class GameOverScoreScript : MonoBehaviour {

  public TextMesh ScoreText;
  public TextMesh BestScore;

  // Use this for initialization
  void Start () {
  
  }
  
  // Update is called once per frame
  void Update () {
    // The controller is found by name every frame, so without an object named GameController this
    // line throws.
    ScoreText.text =  GameObject.Find("GameController").GetComponent<GameControllerScript>().Score.ToString();
    BestScore.text =  PlayerPrefs.GetFloat(Constants.BEST_SCORE).ToString();
  }
}
