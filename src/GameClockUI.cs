/*
 * Fills a timer image each frame with the level's elapsed-time fraction, from 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameClockUI : MonoBehaviour
{
  [SerializeField] 
  private Image timerImage;
  
  void Update()
  {
    timerImage.fillAmount = Level.Instance.GetGamePlayingTimeNormalized();
  }
}
