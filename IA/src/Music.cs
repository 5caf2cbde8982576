/*
 * Starts the menu music on Start and plays a hero's start sentence at a position, allowing at most
 * one sentence per two-second window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour
{
  private bool isPlaying;

  // Use this for initialization
  void Start ( )
	{
    isPlaying = false;

    //Hardcoded, porque this es música de menu
    SoundManager.Instance.PlayMusic(SoundManager.SoundType.MusicMenu, transform.position, string.Empty);
  }

  public void SoundHero(HeroNames.Names name, Vector3 position)
  {
    // Calls made within two seconds of the last sentence are dropped, not queued, until
    // RestorePlaying clears the flag.
    if(isPlaying == false)
    {
      isPlaying = true;
      StartCoroutine(RestorePlaying());

      SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.StartSentence, position, name.ToString().Replace("û", "u"));
    }
  }
  private IEnumerator RestorePlaying()
  {
    yield return new WaitForSeconds(2);
    isPlaying = false;
  }

}
