/*
 * Sends a held ball back into play as a normal launch from a hero. DoAction frees the hero,
 * reactivates and resets the ball, places it at the launch position, and launches it. The launch
 * data comes from LoadLaunData, which combines hero settings, the hero's launch distances, its
 * team direction, jump state and network-side delay.
 */
using UnityEngine;

public class ReleaseBall {
    private GameSettings gameSettings;
    private BallController ballController;
    private HeroCharacter heroCharacter;

    public ReleaseBall (GameSettings gameSettings,BallController ballController,HeroCharacter heroCharacter) {
        this.gameSettings = gameSettings;
        this.ballController = ballController;
        this.heroCharacter = heroCharacter;
    }

    private HeroNormalLaunchData LoadLaunData(Vector3 launchPosition, bool isLaunchHero, float localDelay, float remoteDelay, int confirmationCompensation) {
        HeroNormalLaunchData normalLaunchData = new HeroNormalLaunchData();
        // Team 1 launches toward +x; every other team value launches toward -x.
        normalLaunchData.direction = heroCharacter.GetTeam() == 1 ? Vector2.right : Vector2.left;
        normalLaunchData.position = launchPosition;
        normalLaunchData.isLaunchHero = isLaunchHero;

        normalLaunchData.correctLaunchHeight = gameSettings.HeroSettings.normalLaunchHeight;
        normalLaunchData.normalDistance = heroCharacter.heroCondition.normalLaunchDistance;
        normalLaunchData.criticDistance = heroCharacter.heroCondition.criticLaunchDistance;

        normalLaunchData.withAnimation = false;
        normalLaunchData.playSound = false;

        normalLaunchData.damage = gameSettings.HeroSettings.releaseBallDamage;
        normalLaunchData.speed = gameSettings.HeroSettings.releaseBallSpeed;

        normalLaunchData.team = heroCharacter.GetTeam();

        normalLaunchData.rareLaunch = true;

        normalLaunchData.confirmationCompensation = confirmationCompensation;

        // While jumping, the hero's current vertical velocity is carried into the launch, and the
        // launch is flagged improved.
        if (heroCharacter.heroMovement.IsJumping()) {
            normalLaunchData.isJumping = true;
            normalLaunchData.yVelocity = heroCharacter.myRigidBody.velocity.y;
            normalLaunchData.isImproved = true;
        }

        // Only the delay for this hero's side is filled in and copied to applyDelay; the other
        // delay keeps its default.
        if (heroCharacter.heroNetwork.isLocalPlayer) {
            normalLaunchData.localDelay = localDelay;
            normalLaunchData.applyDelay = normalLaunchData.localDelay;
        }
        else {
            normalLaunchData.remoteDelay = remoteDelay;
            normalLaunchData.applyDelay = normalLaunchData.remoteDelay;
        }

        return normalLaunchData;
    }

    public void DoAction(Vector3 launchPosition, bool isLaunchHero, float localDelay, float remoteDelay, int confirmationCompensation) {
        heroCharacter.SetHaveBall(false);
        heroCharacter.heroMovement.UnblockMove();

        // A remote hero's prediction is switched on when it loses the ball.
        if (!heroCharacter.heroNetwork.isLocalPlayer)
            heroCharacter.heroNetwork.SetPredictionActive(true);
        // The ball object must be active before it is reset and launched below.
        if (!ballController.ballCondition.gameObject.activeSelf)
            ballController.ballCondition.gameObject.SetActive(true);

        HeroNormalLaunchData normalLaunchData = LoadLaunData(launchPosition, isLaunchHero, localDelay, remoteDelay, confirmationCompensation);

        ballController.ballVisual.ResetBall(true);
        ballController.ballCondition.ResetBall();
        ballController.ActiveVisualBall();
        ballController.EnableSphereCollider(true);
        ballController.SetLastTypeShot(HeroLaunchData.LaunchType.normal);

        // The position is set before Launch so the launch starts from the hero's launch point
        // rather than the ball's previous location.
        ballController.ballCondition.myTransform.position = normalLaunchData.position;
        ballController.ballCondition.Launch(normalLaunchData);
        heroCharacter.launching = false;
    }
}
