/*
 * On any collision, re-tags the ball with last player 3 and team 2, the values the test panel
 * sets.
 */
using UnityEngine;

namespace TestAnimationScene
{
    public class RestartBallPlayerAndTeam : MonoBehaviour
    {
        public Transform ball;

        private void OnCollisionEnter(Collision collision)
        {
            ball.GetComponent<BallController>().SetLastPlayer(3);
            ball.GetComponent<BallController>().SetLastTeam(2);
        }
    }
}
