/*
 * Keeps per-player match scores and mirrors them into a scoreboard of text rows. Initialize must
 * run first: it sizes the score data for two or four players, picks which panels and arena
 * objective cells are shown, caches the wall positions and fills the name, avatar, frame, platform
 * and experience slots. Each scoring method (goal, assist, ball stop, combo, arena objective) adds
 * to one player's ScorePlayer entry, addressed by a 1-based player number. Most of them then call
 * ShowScore, which writes that player's row, rebuilds the team summary rows and colours the best
 * value in each column. DetermineMVP and the getters read the results afterwards.
 */
using System;
using static Match.Settings;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// ShowScore() and HideScore() switch this canvas as a whole; the score texts below are written
    /// whether or not it is active.
    /// </summary>
    public GameObject scoreCanvas;
    /// <summary>
    /// Initialize disables each of these icons when the match is not in online mode.
    /// </summary>
    public Image[] tabSummaryIcons;

    /// <summary>
    /// Label strings put in front of the point values when each scoring method builds the text it
    /// passes to ShowScore.
    /// </summary>
    [Space(10)] // PUNTUACION
    public string daño;
    public string asistencia;
    public string parada;
    public string paradaEpica;
    public string combo;
    
    [SerializeField]
    private ProfileInfoScriptable _profileInfoContainer;
    
    [SerializeField]
    private PlatformInfoScriptable platformInfo;
    
    /// <summary>
    /// In single mode Initialize hides entries 1 and 3, so the array needs at least four entries.
    /// </summary>
    [SerializeField] private GameObject[] playerPanels;

    [Space(10)][SerializeField] // PANELES DE PUNTUACION
    private float timeShowingPoints;
    /// <summary>
    /// ShowScore resets every column that has a non-zero value to normalScoreColor, then paints the
    /// top value in bestScoreColor.
    /// </summary>
    [Space(10)][SerializeField]
    private Color normalScoreColor;
    [SerializeField]
    private Color bestScoreColor;

    #region Scores

    /// <summary>
    /// Each player row is a set of columns indexed by damageNum through objetiveArenaNum plus
    /// totalScoreNum. All four rows and both summary arrays must be at least as long as
    /// player1Score, because ShowScore walks them with one shared index.
    /// </summary>
    [Space(10)][SerializeField][Header("Team1")] // TEAM 1
    private TextMeshProUGUI[] player1Score;
    [SerializeField]
    private TextMeshProUGUI[] player2Score;

    /// <summary>
    /// In single mode the second player's values go into player3Score, and player2Score is not
    /// written.
    /// </summary>
    [SerializeField][Header("Team2")] // TEAM 2
    private TextMeshProUGUI[] player3Score;
    [SerializeField]
    private TextMeshProUGUI[] player4Score;
    
    /// <summary>
    /// ShowScore rebuilds these from the player rows: a copy of one row in single mode, or the
    /// column sums of two rows otherwise. ResetScore empties them.
    /// </summary>
    [SerializeField][Header("Summary Team 1")]
    private TextMeshProUGUI[] team1SummaryScore;
    [SerializeField]
    [Header("Summary Team 2")]
    private TextMeshProUGUI[] team2SummaryScore;
    #endregion
    
    /// <summary>
    /// Player info slots are indexed as playerNumber - 1 plus an offset of 2, or 0 in a
    /// one-versus-one selection, so a four-player match fills slots 2 to 5.
    /// </summary>
    [SerializeField][Header("--> Player Info")]
    private TextMeshProUGUI[] _playerUserName;
    [SerializeField]
    private Image [] _playerAvatars;
    [SerializeField]
    private Image[] _playerFrames;
    [SerializeField]
    private Image[] playerPlatforms;
    [SerializeField]
    private TextMeshProUGUI[] _playerExp;
    [SerializeField]
    private GameObject[] _levelPanels;
    
    /// <summary>
    /// One entry per player at index player number - 1. Initialize creates it with 2 or 4 entries,
    /// so any scoring call made before Initialize fails on a null array.
    /// </summary>
    private ScorePlayer[] playersData; // DATOS DE PUNTUACION
    bool singleMode;
    private int[] alreadyShowingPoints; // CONTROLA SI SE ESTA MOSTRANDO LOS PUNTOS DE UN TYPO (DAÑO, ASISTENCIA, PARADA) PARA QUE NO SOBREPOSE

    private Vector3 wallLeftPosition;
    private Vector3 wallRightPosition;
    /// <summary>
    /// SetBallParam stores these and StopBall reads them to grade a stop; they keep the last values
    /// passed in.
    /// </summary>
    private float ballSpeedValue;
    private float ballDamageValue;

    /// <summary>
    /// Set when an epic stop is scored and cleared again at the end of every StopBall call.
    /// </summary>
    private bool wasEpicStop;
    
    /// <summary>
    /// Column indexes into each player's TextMeshProUGUI row; these values must match the order of
    /// the text objects assigned in the inspector.
    /// </summary>
    private int damageNum = 1;         // VALOR PARA SABER EL INDEX DEL ARRAY
    private int passNum = 2;           // VALOR PARA SABER EL INDEX DEL ARRAY
    private int stopBallNum = 3;       // VALOR PARA SABER EL INDEX DEL ARRAY
    private int epicStopBallNum = 4;   // VALOR PARA SABER EL INDEX DEL ARRAY
    private int comboNum = 5;          // VALOR PARA SABER EL INDEX DEL ARRAY
    private int objetiveArenaNum = 6;  // VALOR PARA SABER EL INDEX DEL ARRAY
    /// <summary>
    /// Never assigned, so it keeps its default of 0 and the total occupies column 0 of every row,
    /// which ShowScore also sums and highlights like the other columns.
    /// </summary>
    private int totalScoreNum;         // VALOR PARA SABER EL INDEX DEL ARRAY

    /// <summary>
    /// Kept across DetermineMVP calls; ResetScore does not clear it.
    /// </summary>
    private int playerMVP;
    private float playerMVPScore;

    private GameNetworkManager gameNetworkManager;


    /// <summary>
    /// A value type: reading an element of playersData yields a copy, so changes have to go through
    /// the array element or be written back, as ResetScore does.
    /// </summary>
    public struct ScorePlayer
    {
        /// <summary>
        /// Raised or lowered by every scoring method, and FixNegativeScore can later raise it.
        /// </summary>
        public int totalScore;
        
        /// <summary>
        /// damage counts goal points before the first- and last-goal bonuses, while damageScore
        /// includes them.
        /// </summary>
        public int damage;
        public int damageScore;

        public int assist;
        public int assistScore;

        public int stopBall;
        public int stopBallScore;

        public int epicStopBall;
        public int epicStopBallScore;

        public int combo;
        public int comboScore;
        
        public int objetivoArena;
    }

    /// <summary>
    /// Inspector-serialized point values and stop thresholds; the scoring methods read fields of
    /// the same names through gameNetworkManager.GameSettings.ScoreSettings.
    /// </summary>
    [System.Serializable]
    public class Settings
    {
        [Header("POINTS")]
        [Header("--> Goal")]
        public float pointsPerDamage; // PUNTUACION POR DAÑO
        public float pointsForFirstGoal; // PUNTOS POR HACER EL PRIMER GOL
        public float pointsForLastGoal; // PUNTOS POR HACER EL ULTIMO GOL

        [Header("--> Assist")]
        public float pointsForAssist; // PUNTUACION POR ASISTENCIA

        [Header("--> StopBall")]
        public float pointsForStopBall; // PUNTUACION POR PARADA
        /// <summary>
        /// StopBall compares this with the distance along x between the player and the wall on that
        /// player's own side.
        /// </summary>
        [Tooltip("Si distancia entre player y su respectiva pared es menor a este valor")]
        public float distanceToWallStopBall;  // SI DISTANCIA ENTRE PLAYER Y SU RESPECTIVA PARED ES MENOR A ESTE VALOR
        [Tooltip("Si la velocidad en m/s de la pelota es mayor a este valor")]
        public float ballSpeedStopBall;  // SI LA VELOCIDAD DE LA PELOTA EN m/s ES MAYOR A ESTE VALOR 
        [Tooltip("Si el daño de la pelota es mayor a este valor")]
        public float ballDamageStopBall;  // SI EL DAÑO ACUMULADO DE LA PELOTA ES MAYOR A ESTE VALOR 
        
        [Header("--> EpicStopBall")]
        public float pointsForEpicStopBall; // PUNTUACION POR PARADA EPICA
        [Tooltip("Si distancia entre player y su respectiva pared es menor a este valor")]
        public float distanceToWallEpicStopBall;  // SI DISTANCIA ENTRE PLAYER Y SU RESPECTIVA PARED ES MENOR A ESTE VALOR
        [Tooltip("Si la velocidad en m/s de la pelota es mayor a este valor")]
        public float ballSpeedEpicStopBall;  // SI LA VELOCIDAD DE LA PELOTA EN m/s ES MAYOR A ESTE VALOR 
        [Tooltip("Si el daño de la pelota es mayor a este valor")]
        public float ballDamageEpicStopBall;  // SI EL DAÑO ACUMULADO DE LA PELOTA ES MAYOR A ESTE VALOR 
        
        /// <summary>
        /// Combo picks one of these three values by bonusType 1, 2 or 3.
        /// </summary>
        [Header("--> Combo")]
        public float pointsForCombo1; // PUNTUACION POR COMBO
        public float pointsForCombo2; // PUNTUACION POR COMBO
        public float pointsForCombo3; // PUNTUACION POR COMBO
        
        [Header("--> Objetivo Arena")]
        [Header("--> Arena 2")]
        [Tooltip("Cuantos puntos hace falta capturar para sumar en puntuación")]
        public float pointsToScore; // CUANTOS PUNTOS CADA X TIEMPO NECESITA PARA SUMAR
        /// <summary>
        /// objectiveArena adds this value, truncated to int, to both the objective and the total
        /// score on every call.
        /// </summary>
        [Tooltip("Cuantos puntos suman al marcador")]
        public float addPointsToScore; // CUANTOS PUNTOS SUMAN AL MARCADOR
    }

    #region Singleton

    protected static ScoreManager instance;
    /// <summary>
    /// Looks the instance up in the scene on first access if nothing has registered yet; Awake
    /// otherwise sets it.
    /// </summary>
    public static ScoreManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ScoreManager>();
            }

            return instance;
        }
    }

    #endregion

    protected void Awake()
    {
        // A second ScoreManager destroys its own GameObject, so the one registered first stays as
        // Instance.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
    }

    /// <summary>
    /// Must be called before any scoring, reset or MVP method, since it creates playersData and
    /// caches the wall positions.
    /// </summary>
    public void Initialize(GameNetworkManager gameNetworkManager)
    {
        this.gameNetworkManager = gameNetworkManager;
        
        // Single mode has two score slots; panels 1 and 3 are hidden.
        if (gameNetworkManager.GameSettings.GameNetworkSettings.singleMode)
        {
            playersData = new ScorePlayer[2];
            alreadyShowingPoints = new int[2]; // CONTROLA SI SE ESTA MOSTRANDO LOS PUNTOS DE UN TYPO (DAÑO, ASISTENCIA, PARADA) PARA QUE NO SOBREPOSE
            singleMode = true;
            playerPanels[1].SetActive(false);
            playerPanels[3].SetActive(false);
        }
        else
        {
            playersData = new ScorePlayer[4];
            alreadyShowingPoints = new int[4]; // CONTROLA SI SE ESTA MOSTRANDO LOS PUNTOS DE UN TYPO (DAÑO, ASISTENCIA, PARADA) PARA QUE NO SOBREPOSE
            singleMode = false;
        }

        // In the Divine arena the objective cell is disabled in all four rows, single mode
        // included; any other arena turns it on. The hidden cells are still written and parsed by
        // ShowScore.
        if (gameNetworkManager.GameSettings.MatchSettings.CurrentArena == ArenaType.Divine)
        {
            player1Score[objetiveArenaNum].enabled = false;
            player2Score[objetiveArenaNum].enabled = false;
            player3Score[objetiveArenaNum].enabled = false;
            player4Score[objetiveArenaNum].enabled = false;
        }
        else
        {
            player1Score[objetiveArenaNum].enabled = true;
            player2Score[objetiveArenaNum].enabled = true;
            player3Score[objetiveArenaNum].enabled = true;
            player4Score[objetiveArenaNum].enabled = true;
        }

        // StopBall measures distances from these cached positions, so Match.Instance must exist
        // when Initialize runs.
        wallLeftPosition = Match.Instance.WallLeft;
        wallRightPosition = Match.Instance.WallRight;

        // Example: in a four-player selection player 3 has k = 2 and fills slot 4, while in
        // one-versus-one player 2 has k = 1 and fills slot 1.
        int i = 2; // INDICE PARA ACCEDER AL PANEL DE PUNTUACION DE PLAYER 1
        if(gameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne) // OBTENER EL NUMERO DE JUGADORES ACTIVOS
            i = 0; // INDICE PARA ACCEDER AL PANEL DE PUNTUACION DE PLAYER 1 EN PARTIDA 1 VS 1
                //aqui es donde sale el nombre en el panel de puntuacion a la derecha
        if(gameNetworkManager.CurrentHeroSelections != null)
        {
            // Recorreremos todos los jugadores
            for(int j = 0; j < gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; j++)
            {
                // SI EL NOMBRE FUERA MUY LARGO LO CORTAMOS
                var username = SaveData.GetCleanUserName(gameNetworkManager.CurrentHeroSelections[j].playerName);
                
                int k = gameNetworkManager.CurrentHeroSelections[j].playerNumber - 1;
                
                _playerUserName[k + i].text = username;         // Asignamos el nombre en el panel de puntuacion
                _playerExp[k + i].text      = gameNetworkManager.CurrentHeroSelections[j].playerExp;            // Asignamos el exp en el panel de puntuacion                
                // The sprites are picked by indexes stored in each selection's profile data and
                // platform, so those indexes must lie within the container arrays.
                _playerAvatars[k + i].sprite = _profileInfoContainer.AvatarSprites[gameNetworkManager.CurrentHeroSelections[j].profileData.AvatarSelected];
                _playerFrames[k + i].sprite = _profileInfoContainer.FrameSprites[gameNetworkManager.CurrentHeroSelections[j].profileData.FrameSelected];               // Asignamos el marco de perfil en el panel de puntuacion                
                playerPlatforms[k + i].sprite = platformInfo.platformSprites[gameNetworkManager.CurrentHeroSelections[j].platform]; //Asignamos la plataforma del jugador
            }
        }
        // Outside online mode the summary icons and level panels are hidden.
        if(!gameNetworkManager.GameSettings.GameNetworkSettings.onlineMode)
        {
            for(int l = 0; l < tabSummaryIcons.Length; l++)
            {
                tabSummaryIcons[l].enabled = false;
            }

            for (int j = 0; j < _levelPanels.Length; j++)
            {
                _levelPanels[j].SetActive(false);
            }
        }
    }

    public void ShowScore() // MOSTRAR PUNTUACION DE PARTIDA
    {
        scoreCanvas.SetActive(true);
    }

    public void HideScore() // ESCONDER PUNTUACION DE PARTIDA
    {
        scoreCanvas.SetActive(false);
    }
    
    /// <summary>
    /// Takes negative damage scoring back out of the total. A damageScore of zero or below is
    /// subtracted from totalScore and then set to 0. Example: damageScore -40 and totalScore 60
    /// give totalScore 100 and damageScore 0. The text rows are not refreshed here.
    /// </summary>
    public void FixNegativeScore()
    {
        for (int i = 0; i < playersData.Length; i++)
        {
            if (playersData[i].damageScore <= 0)
            {
                playersData[i].totalScore -= playersData[i].damageScore;
                playersData[i].damageScore = 0;
            }
                
            // The damage counter is clamped to 0 on its own, independently of damageScore.
            if (playersData[i].damage <= 0)
                playersData[i].damage = 0;
        }
    }

    /// <summary>
    /// Only the score data and texts are cleared; playerMVP, playerMVPScore and wasEpicStop keep
    /// their values.
    /// </summary>
    public void ResetScore() // RESETEO DE PUNTUACIONES
    {
        for (int p = 0; p < playersData.Length; p++)
        {
            // ScorePlayer is a struct, so the copy is edited and then written back; without the
            // final assignment the reset would be lost.
            var player = playersData[p];

            player.totalScore = 0;

            player.damage = 0;
            player.damageScore = 0;

            player.assist = 0;
            player.assistScore = 0;

            player.stopBall = 0;
            player.stopBallScore = 0;

            player.epicStopBall = 0;
            player.epicStopBallScore = 0;

            player.combo = 0;
            player.comboScore = 0;
            
            player.objetivoArena = 0;

            playersData[p] = player;
        }
        
        // Rows get "0" so that ShowScore's float.Parse calls and its != "0" tests work. The
        // summaries become empty until ShowScore refills them.
        for (int i = 0; i < player1Score.Length; i++) // LIMPIAR TEXTO PUNTUACION TEAM 1 (Jugador 1)
        {
            player1Score[i].text = "0";
        }
        for (int i = 0; i < player2Score.Length; i++) // LIMPIAR TEXTO PUNTUACION TEAM 2 (Jugador 1)
        {
            player2Score[i].text = "0";
        }
        for (int i = 0; i < player3Score.Length; i++) // LIMPIAR TEXTO PUNTUACION TEAM 1 (Jugador 2)
        {
            player3Score[i].text = "0";
        }
        for (int i = 0; i < player4Score.Length; i++) // LIMPIAR TEXTO PUNTUACION TEAM 2 (Jugador 2)
        {
            player4Score[i].text = "0";
        }
        for (int i = 0; i < team1SummaryScore.Length; i++) // LIMPIAR TEXTO PUNTUACION TEAM 1
        {
            team1SummaryScore[i].text = string.Empty;
        }
        for (int i = 0; i < team2SummaryScore.Length; i++) // LIMPIAR TEXTO PUNTUACION TEAM 2
        {
            team2SummaryScore[i].text = string.Empty;
        }
    }

    /// <summary>
    /// newPoints is scaled by pointsPerDamage times 10. First- and last-goal bonuses are then added
    /// to the score but not to the damage counter. Example: newPoints 3 and pointsPerDamage 2 give
    /// 60; with firstGoal and a 50-point bonus, damage rises by 60 while damageScore and totalScore
    /// rise by 110.
    /// </summary>
    public void GoalScore(int playerWhoScored, float newPoints, bool ownGoal, bool firstGoal = false, bool lastGoal = false)
    {
        if (playerWhoScored <= 0) // SI NO FUE NINGUN JUGADOR DIRECTO RETURN
            return;
        
        // Kept as a float until applied; each (int) cast truncates toward zero.
        float points = newPoints * gameNetworkManager.GameSettings.ScoreSettings.pointsPerDamage * 10;
        string pointsInScreen = string.Empty;

        if (!ownGoal) // SI ES GOL NORMAL, NO AUTOGOL
        {
            playersData[playerWhoScored - 1].damage += (int)points; // SUMA PUNTOS DE DAÑO POR GOL

            if (!firstGoal && !lastGoal) // SI NO ES EL PRIMER Y ULTIMO GOL
                pointsInScreen = daño + "  " + points;
            
            // If firstGoal and lastGoal are both set, both bonuses are added and the last-goal
            // text replaces the first.
            if (firstGoal) // SI ES EL PRIMER GOL
            {
                pointsInScreen = daño + "  " + points + " + " + gameNetworkManager.GameSettings.ScoreSettings.pointsForFirstGoal;
                points += gameNetworkManager.GameSettings.ScoreSettings.pointsForFirstGoal;
            }
            if (lastGoal) // SI ES EL ULTIMO GOL
            {
                pointsInScreen = daño + "  " + points + " + " + gameNetworkManager.GameSettings.ScoreSettings.pointsForLastGoal;
                points += gameNetworkManager.GameSettings.ScoreSettings.pointsForLastGoal;
            }
            
            playersData[playerWhoScored - 1].damageScore += (int)points;
            playersData[playerWhoScored - 1].totalScore += (int)points;
        }
        else // SI ES AUTOGOL
        {
            // An own goal subtracts the same amounts, bonuses included, from damageScore and
            // totalScore, so the scores can go negative until FixNegativeScore runs.
            playersData[playerWhoScored - 1].damage -= (int)points; // RESTA PUNTOS DE DAÑO POR AUTOGOL

            if (!firstGoal && !lastGoal) // SI NO ES EL PRIMER Y ULTIMO GOL
                pointsInScreen = daño + " - " + points;
            
            if (firstGoal) // SI ES EL PRIMER GOL
            {
                pointsInScreen = daño + "  - " + points + " - " + gameNetworkManager.GameSettings.ScoreSettings.pointsForFirstGoal;
                points += gameNetworkManager.GameSettings.ScoreSettings.pointsForFirstGoal;
            }
            if (lastGoal)
            {
                pointsInScreen = daño + "  - " + points + " - " + gameNetworkManager.GameSettings.ScoreSettings.pointsForLastGoal;
                points += gameNetworkManager.GameSettings.ScoreSettings.pointsForLastGoal;
            }
            
            playersData[playerWhoScored - 1].damageScore -= (int)points;
            playersData[playerWhoScored - 1].totalScore -= (int)points;
        }

        // The damage column shows damageScore, not the raw damage counter.
        ShowScore(playerWhoScored, damageNum, pointsInScreen, playersData[playerWhoScored - 1].damageScore.ToString());
    }

    public void PassScore(int playerWhoScored)
    {
        if (playerWhoScored <= 0) // SI NO FUE NINGUN JUGADOR DIRECTO RETURN
            return;
        
        // Each assist counts once and adds pointsForAssist, truncated to int, to both assistScore
        // and totalScore.
        playersData[playerWhoScored - 1].assist += 1;
        playersData[playerWhoScored - 1].assistScore += (int)gameNetworkManager.GameSettings.ScoreSettings.pointsForAssist;
        playersData[playerWhoScored - 1].totalScore += (int)gameNetworkManager.GameSettings.ScoreSettings.pointsForAssist;

        var pointsInScreen = asistencia + "  " + gameNetworkManager.GameSettings.ScoreSettings.pointsForAssist;
        ShowScore(playerWhoScored, passNum, pointsInScreen, playersData[playerWhoScored - 1].assistScore.ToString());
    }

    /// <summary>
    /// Should be called with the current ball values before StopBall, which otherwise grades the
    /// stop using the last values stored.
    /// </summary>
    public void SetBallParam(float speed, float damage)
    {
        ballSpeedValue = speed;
        ballDamageValue = damage;
    }

    public float GetBallSpeed()
    {
        return ballSpeedValue;
    }

    public float GetBallDamage()
    {
        return ballDamageValue;
    }

    /// <summary>
    /// The team argument is overwritten from the player number. In single mode player 1 is team 1
    /// and player 2 is team 2; otherwise players 1-2 are team 1 and players 3-4 are team 2. Team 1
    /// measures from the left wall and any other team from the right wall.
    /// </summary>
    public void StopBall(int playerWhoScored, int team, float posX)
    {
        if (playerWhoScored <= 0) // SI NO FUE NINGUN JUGADOR DIRECTO RETURN
            return;
        
        float distance = 0;

        if (singleMode)
        {
            if (playerWhoScored == 1)
            {
                team = 1;
            }
                
            if (playerWhoScored == 2)
            {
                team = 2;
            }
        }
        else if (!singleMode)
        {
            if (playerWhoScored <= 2)
            {
                team = 1;
            }
            else if (playerWhoScored > 2)
            {
                team = 2;
            }
        }
        if (team == 1)
        {
            distance = Mathf.Abs(posX - wallLeftPosition.x);
        }
        else
        {
            distance = Mathf.Abs(posX - wallRightPosition.x);
        }

        // An epic stop needs all three conditions: speed and damage above the epic thresholds and
        // distance below the epic limit. Example: speed 30, damage 40 and distance 2 against
        // thresholds 25, 35 and 3 qualify.
        if (ballSpeedValue > gameNetworkManager.GameSettings.ScoreSettings.ballSpeedEpicStopBall && ballDamageValue > gameNetworkManager.GameSettings.ScoreSettings.ballDamageEpicStopBall && distance < gameNetworkManager.GameSettings.ScoreSettings.distanceToWallEpicStopBall)
        {
            playersData[playerWhoScored - 1].epicStopBall += 1;
            playersData[playerWhoScored - 1].epicStopBallScore += (int)gameNetworkManager.GameSettings.ScoreSettings.pointsForEpicStopBall;
            playersData[playerWhoScored - 1].totalScore += (int)gameNetworkManager.GameSettings.ScoreSettings.pointsForEpicStopBall;

            var pointsInScreen = paradaEpica + "  " + gameNetworkManager.GameSettings.ScoreSettings.pointsForEpicStopBall;
            wasEpicStop = true;
            ShowScore(playerWhoScored, epicStopBallNum, pointsInScreen, playersData[playerWhoScored - 1].epicStopBallScore.ToString());
        }
        else if(ballSpeedValue > gameNetworkManager.GameSettings.ScoreSettings.ballSpeedStopBall || ballDamageValue > gameNetworkManager.GameSettings.ScoreSettings.ballDamageStopBall)
        {
            // Reached when either speed or damage beats its normal threshold, and the distance
            // must also be under distanceToWallStopBall. A single call scores at most one kind of
            // stop.
            if (distance < gameNetworkManager.GameSettings.ScoreSettings.distanceToWallStopBall && !wasEpicStop)
            {
                playersData[playerWhoScored - 1].stopBall += 1;
                playersData[playerWhoScored - 1].stopBallScore += (int)gameNetworkManager.GameSettings.ScoreSettings.pointsForStopBall;
                playersData[playerWhoScored - 1].totalScore += (int)gameNetworkManager.GameSettings.ScoreSettings.pointsForStopBall;

                var pointsInScreen = parada + "  " + gameNetworkManager.GameSettings.ScoreSettings.pointsForStopBall;
                ShowScore(playerWhoScored, stopBallNum, pointsInScreen, playersData[playerWhoScored - 1].stopBallScore.ToString());
            }
        }

        wasEpicStop = false;
    }

    public void Combo(int playerWhoScored, int bonusType)
    {
        if (playerWhoScored <= 0) // SI NO FUE NINGUN JUGADOR DIRECTO RETURN
            return;
        
        float points = 0;

        // A bonusType outside 1 to 3 leaves points at 0, yet the combo count still rises and the
        // row is refreshed.
        switch (bonusType)
        {
            case 1:
                points = gameNetworkManager.GameSettings.ScoreSettings.pointsForCombo1;
                break;
            case 2:
                points = gameNetworkManager.GameSettings.ScoreSettings.pointsForCombo2;
                break;
            case 3:
                points = gameNetworkManager.GameSettings.ScoreSettings.pointsForCombo3;
                break;
        }

        playersData[playerWhoScored - 1].combo += 1;
        playersData[playerWhoScored - 1].comboScore += (int)points;
        playersData[playerWhoScored - 1].totalScore += (int)points;

        var pointsInScreen = combo + "  " + points;
        ShowScore(playerWhoScored, comboNum, pointsInScreen, playersData[playerWhoScored - 1].comboScore.ToString());
    }

    /// <summary>
    /// Adds to objetivoArena and totalScore and writes those two cells directly instead of calling
    /// ShowScore, so the colours of the row are left as they were.
    /// </summary>
    public void objectiveArena(int playerWhoScored)
    {
        if (playerWhoScored <= 0) // SI NO FUE NINGUN JUGADOR DIRECTO RETURN
            return;

        playersData[playerWhoScored - 1].objetivoArena += (int)gameNetworkManager.GameSettings.ScoreSettings.addPointsToScore;
        playersData[playerWhoScored - 1].totalScore += (int)gameNetworkManager.GameSettings.ScoreSettings.addPointsToScore;

        // Each player's cells are refreshed here, using the same column layout as ShowScore.
        // The summary row is not updated.
        if (playerWhoScored == 1)
        {
            player1Score[objetiveArenaNum].text = playersData[playerWhoScored - 1].objetivoArena.ToString();
            player1Score[totalScoreNum].text = playersData[playerWhoScored - 1].totalScore.ToString();
        }

        // In single mode player 2 maps to player3Score. Players 3 and 4 only write their cells
        // outside single mode.
        if (singleMode && playerWhoScored == 2)
        {
            player3Score[objetiveArenaNum].text = playersData[playerWhoScored - 1].objetivoArena.ToString();
            player3Score[totalScoreNum].text = playersData[playerWhoScored - 1].totalScore.ToString();
        }
        else if (playerWhoScored == 2)
        {
            player2Score[objetiveArenaNum].text = playersData[playerWhoScored - 1].objetivoArena.ToString();
            player2Score[totalScoreNum].text = playersData[playerWhoScored - 1].totalScore.ToString();
        }
        else if (!singleMode && playerWhoScored == 3)
        {
            player3Score[objetiveArenaNum].text = playersData[playerWhoScored - 1].objetivoArena.ToString();
            player3Score[totalScoreNum].text = playersData[playerWhoScored - 1].totalScore.ToString();
        }
        else if (!singleMode && playerWhoScored == 4)
        {
            player4Score[objetiveArenaNum].text = playersData[playerWhoScored - 1].objetivoArena.ToString();
            player4Score[totalScoreNum].text = playersData[playerWhoScored - 1].totalScore.ToString();
        }
    }

    /// <summary>
    /// Writes the category value into column num and the total into column totalScoreNum of the
    /// scorer's row, then recomputes every column's summary and highlight.
    /// </summary>
    public void ShowScore(int playerWhoScored, int num, string showPointsInScreen, string points)
    {
        if (playerWhoScored <= 0) // SI NO FUE NINGUN JUGADOR DIRECTO RETURN
            return;
        
        // Player 1 always uses player1Score. Player 2 uses player2Score with four players and
        // player3Score in single mode.
        if (playerWhoScored == 1)
        {
            player1Score[num].text = points;
            player1Score[totalScoreNum].text = playersData[playerWhoScored - 1].totalScore.ToString();
        }

        if (!singleMode && playerWhoScored == 2)
        {
            player2Score[num].text = points;
            player2Score[totalScoreNum].text = playersData[playerWhoScored - 1].totalScore.ToString();
        }
        
        if (singleMode)
        {
            if (playerWhoScored == 2)
            {
                player3Score[num].text = points;
                player3Score[totalScoreNum].text = playersData[playerWhoScored - 1].totalScore.ToString();
            }
        }
        else
        {
            if (playerWhoScored == 3)
            {
                player3Score[num].text = points;
                player3Score[totalScoreNum].text = playersData[playerWhoScored - 1].totalScore.ToString();
            }
            
            if (playerWhoScored == 4)
            {
                player4Score[num].text = points;
                player4Score[totalScoreNum].text = playersData[playerWhoScored - 1].totalScore.ToString();
            }
        }

        // SI ES SINGLE MODE, HACEMOS QUE REPRODUZCA PUNTUACION DEL JUGADOR
        if (singleMode)
        {
            // In single mode the summaries copy the two rows. A column is coloured only once
            // either value is non-zero, and player 1 is highlighted only when strictly higher, so
            // a tie marks player3Score.
            for (int i = 0; i < player1Score.Length; i++)
            {
                team1SummaryScore[i].text = player1Score[i].text;
                team2SummaryScore[i].text = player3Score[i].text;
                
                if (player1Score[i].text != "0" || player3Score[i].text != "0")
                {
                    player1Score[i].color = normalScoreColor;
                    player1Score[i].fontStyle = FontStyles.Normal;
            
                    player3Score[i].color = normalScoreColor;
                    player3Score[i].fontStyle = FontStyles.Normal;

                    // float.Parse needs numeric text in every cell, which ResetScore's "0" and the
                    // integer ToString values written by the scoring methods provide.
                    if (float.Parse(player1Score[i].text) > float.Parse(player3Score[i].text))
                    {
                        player1Score[i].color = bestScoreColor;
                    }
                    else
                    {
                        player3Score[i].color = bestScoreColor;
                    }
                }
            }
        }
        else
        {
            // With four players, team 1 sums rows 1 and 2 and team 2 sums rows 3 and 4, column by
            // column. Example: 30 for player 1 and 20 for player 2 in one column show 50 for team
            // 1.
            for (int i = 0; i < player1Score.Length; i++)
            {
                team1SummaryScore[i].text = (float.Parse(player1Score[i].text) + float.Parse(player2Score[i].text)).ToString();
                team2SummaryScore[i].text = (float.Parse(player3Score[i].text) + float.Parse(player4Score[i].text)).ToString();

                if (player1Score[i].text != "0" || player2Score[i].text != "0" || player3Score[i].text != "0" || player4Score[i].text != "0")
                {
                    player1Score[i].color = normalScoreColor;
                    player1Score[i].fontStyle = FontStyles.Normal;

                    player2Score[i].color = normalScoreColor;
                    player2Score[i].fontStyle = FontStyles.Normal;

                    player3Score[i].color = normalScoreColor;
                    player3Score[i].fontStyle = FontStyles.Normal;

                    player4Score[i].color = normalScoreColor;
                    player4Score[i].fontStyle = FontStyles.Normal;

                    // Only a strict maximum among the four rows is highlighted in its own row.
                    // When no row is strictly highest, for example when all four show 10,
                    // player4Score gets bestScoreColor.
                    if (float.Parse(player1Score[i].text) > float.Parse(player2Score[i].text) && float.Parse(player1Score[i].text) > float.Parse(player3Score[i].text) && float.Parse(player1Score[i].text) > float.Parse(player4Score[i].text))
                    {
                        player1Score[i].color = bestScoreColor;
                    }
                    else if (float.Parse(player2Score[i].text) > float.Parse(player1Score[i].text) && float.Parse(player2Score[i].text) > float.Parse(player3Score[i].text) && float.Parse(player2Score[i].text) > float.Parse(player4Score[i].text))
                    {
                        player2Score[i].color = bestScoreColor;
                    }
                    else if (float.Parse(player3Score[i].text) > float.Parse(player1Score[i].text) && float.Parse(player3Score[i].text) > float.Parse(player2Score[i].text) && float.Parse(player3Score[i].text) > float.Parse(player4Score[i].text))
                    {
                        player3Score[i].color = bestScoreColor;
                    }
                    else
                    {
                        player4Score[i].color = bestScoreColor;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the first player whose totalScore strictly beats the stored best. Since the best
    /// starts at 0, a player with a total of 0 or less is never chosen and playerMVP keeps its
    /// previous value. Example: totals 50, 80, 80 give player 2 with 80.
    /// </summary>
    public void DetermineMVP()//determinar el jugador que es MVP
    {
        for (int i = 0; i < playersData.Length; i++)
        {
            if (playersData[i].totalScore > playerMVPScore)
            {
                playerMVP = i + 1;
                playerMVPScore = playersData[i].totalScore;
            }
        }
    }

    public int GetMVP()
    {
        return playerMVP;
    }
    
    public float GetMVPScore()
    {
        return playerMVPScore;
    }

    /// <summary>
    /// playerNumber is 1-based; the struct is returned as a copy, so editing it does not change the
    /// stored score.
    /// </summary>
    public ScorePlayer GetPlayerScore(int playerNumber)
    {
        return playersData[playerNumber - 1];
    }

    /// <summary>
    /// Returns the first entry of the same team that is not the given 1-based player. With two
    /// members per team, 1 gives index 1, 2 gives index 0, 3 gives index 3 and 4 gives index 2.
    /// </summary>
    public ScorePlayer GetPartnerScoreData(int matchWinner)
    {
        if (matchWinner <= 2)
        {
            for (int i = 0; i < Match.Instance.team1.Length; i++)
            {
                if (i != matchWinner - 1)
                {
                    return playersData[i];
                }
            }
        }
        else
        {
            for (int i = 0; i < Match.Instance.team2.Length; i++)
            {
                if (i != matchWinner - 3)
                {
                    return playersData[i + 2];
                }
            }
        }

        // Reached only when the team loop finds no other index. Example: with a one-member team1,
        // player 1 gets playersData[1].
        return playersData[matchWinner];
    }
}
