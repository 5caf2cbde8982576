/*
 * A ScriptableObject asset that groups the Settings blocks of the hero, ball, clock, match,
 * network, rounds, end game, backend, score, IASettings and matchmaking code. isOnline simply
 * reads GameNetworkSettings.onlineMode.
 */
using UnityEngine;

[System.Serializable]
public class GameSettings : ScriptableObject
{
  public const string gameSettingsFile = "GameSettings";
  
  public HeroCharacter.Settings HeroSettings;
  public BallController.Settings BallSettings;
  public SyncClock.Settings SyncClockSettings;
  public Match.Settings MatchSettings;
  public GameNetworkManager.Settings GameNetworkSettings;
  public RoundsManager.RoundsSettings RoundsSettings;
  public EndGameController.Settings EndGameSettings;
  public SaveDataServer.Settings BackendSettings;
  public ScoreManager.Settings ScoreSettings;
  public HeroCharacter.IASettings IASettings;
  public MatchmakingManager.Settings MatchmakingSettings;
  public bool isOnline {get{return GameNetworkSettings.onlineMode;}}
}
