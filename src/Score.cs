/*
 * Keeps a kill count that enemies raise through Kill, and writes it to the UI text every frame as,
 * for example, Score:3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public int score ;
    public Text scoreDisplay;
    public void Update()
    {
        scoreDisplay.text = "Score:" + score.ToString();
    }
    public void Kill()
    {
        score ++;
    }
}
