/// <summary>
/// Keeps the score of a best-of-N match as one winning team number per round, with 0 meaning no
/// winner yet. The constructor forces N to be odd and at least one, and the win threshold is a
/// strict majority of N. Offline the score grows through AssignRoundWinner and NextRound; online
/// CopyRoundsWinner replaces it with the server's data.
/// </summary>
public class RoundsScoreManager
{
    public int currentRound { get; private set; }
    public int[] roundsWinners { get; private set; }
    public int numberOfRounds { get; private set; }

    public RoundsScoreManager(int numberOfRounds)
    {
        currentRound = 1;

        if (numberOfRounds <= 0)
        {
            numberOfRounds = 1;
        }

        // An even count gains one round, e.g. 4 becomes 5, so that one team can always win
        // outright.
        if (numberOfRounds % 2 == 0)
        {
            numberOfRounds++;
        }

        this.numberOfRounds = numberOfRounds;
        roundsWinners = new int[numberOfRounds];
    }

    public void NextRound()
    {
        currentRound++;
    }

    public bool IsMatchEnded()
    {
        if (GetRoundsWon(1) == RoundsForWin()
            || GetRoundsWon(2) == RoundsForWin())
        {
            return true;
        }

        return false;
    }

    public int GetRoundsWon(int team)
    {
        int roundsWon = 0;
        for (int i = 0; i < roundsWinners.Length; i++)
        {
            if (roundsWinners[i] == team)
            {
                roundsWon++;
            }
        }

        return roundsWon;
    }

    public int GetLastWinnerTeam()
    {
        for (int i = roundsWinners.Length - 1; i >= 0; i--)
        {
            if (roundsWinners[i] != 0)
            {
                return roundsWinners[i];
            }
        }

        return 0;
    }

    public int RoundsForWin()
    {
        // Strict majority of the rounds, e.g. 5 rounds give (5 - 1) / 2 + 1 = 3.
        return ((numberOfRounds - 1) / 2) + 1;
    }

    public void AssignRoundWinner(int teamWinner)
    {
        roundsWinners[currentRound - 1] = teamWinner;
    }

    /// <summary>
    /// numberOfRounds follows the copied array's length, so the win threshold can change with it.
    /// </summary>
    public void CopyRoundsWinner(int newRound, int[] newRoundsWinner)
    {
        currentRound = newRound;
        roundsWinners = new int[newRoundsWinner.Length];
        numberOfRounds = newRoundsWinner.Length;
        for (int i = 0; i < newRoundsWinner.Length; i++)
        {
            roundsWinners[i] = newRoundsWinner[i];
        }
    }

    public void RestartRoundScorer()
    {
        currentRound = 1;
        for (int i = 0; i < roundsWinners.Length; i++)
        {
            roundsWinners[i] = 0;
        }
    }
}
