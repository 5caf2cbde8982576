/*
 * Tracks every BallController spawned from the pool and hands out ball ids from a counter that
 * starts at START_IDBALL. Real and fake balls are created, found, converted and removed through
 * one list. Removal is two-phase: balls are marked, counting and lookups skip marked balls, and
 * RemoveMarkBalls sweeps them later. ResolveBall and TransformLastFakeBall use the unmarked count
 * to decide when the remaining fake becomes the real ball.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PathologicalGames;

public class ManageBall {
    /// <summary>
    /// Id given to balls created without an explicit id; only AddCurrentIDBall, SetCurrentIDBall,
    /// LoadLocalSkillData and ResolveBall change it.
    /// </summary>
    private int currentIDBall;
    /// <summary>
    /// Order matters: GetBallController and CurrentRealBall return the first matching entry in
    /// insertion order.
    /// </summary>
    private List<BallController> ballReference;
    private Match match;
    private GameSettings gameSettings;
    private SoundManager soundManager;
    private ScoreManager scoreManager;
    private GUIControlller guiController;
    private SpawnPool spawnPool;
    public readonly int START_IDBALL = 10;

    public ManageBall(Match match, GameSettings gameSettings, SoundManager soundManager, ScoreManager scoreManager, GUIControlller guiController, SpawnPool spawnPool) {
        this.ballReference = new List<BallController>();
        this.match = match;
        this.gameSettings = gameSettings;
        this.soundManager = soundManager;
        this.scoreManager = scoreManager;
        this.guiController = guiController;
        this.spawnPool = spawnPool;
        this.MoreFakeToLaunch = false;
        this.currentIDBall = START_IDBALL;
    }

    /// <summary>
    /// Read only by IsNextToLastBall, which reports false while more fakes are pending.
    /// </summary>
    public bool MoreFakeToLaunch {
        get;
        set;
    }

    public void AddCurrentIDBall() {
        this.currentIDBall++;
    }

    public void SetCurrentIDBall(int newIdBall) {
        this.currentIDBall = newIdBall;
    }

    public int GetCurrentIDBall() {
        return this.currentIDBall;
    }

    /// <summary>
    /// Counts only balls not yet marked for removal.
    /// </summary>
    public int BallReferenceCount() {
        return this.ballReference.Count(ball => !ball.ballReferenceRemove);
    }

    /// <summary>
    /// Index 0 reuses the current id, while any other index advances it first; with the counter at
    /// 10, index 0 gives 10 and index 1 gives 11.
    /// </summary>
    public void LoadLocalSkillData(SkillData skillData) {
        if (skillData.index != 0) {
            AddCurrentIDBall();
        }
        skillData.idBall = currentIDBall;
    }

    /// <summary>
    /// Returns the first unmarked ball whose fake flag is off, or null when every ball is fake or
    /// marked.
    /// </summary>
    public BallController CurrentRealBall() {
        for (int i = 0; i < this.ballReference.Count; i++) {
            if (!this.ballReference[i].ballCondition.skillNatureParameters.fake && !this.ballReference[i].ballReferenceRemove) {
                return this.ballReference[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Uses currentIDBall without advancing it, so two calls in a row create balls with the same id
    /// unless the counter is moved in between.
    /// </summary>
    public BallController CreateBall(Vector3 position) {
        Transform ballTransform = this.spawnPool.Spawn(gameSettings.BallSettings.ballPrefab, position, Quaternion.identity);
        ballTransform.position = position;
        BallController ballController = ballTransform.GetComponent<BallController>();
        ballController.Initialize(this.match, this, this.gameSettings, this.currentIDBall, this.guiController, this.soundManager, this.scoreManager);
        // Detaches the spawned ball from the pool's transform so it moves freely in the scene.
        ballController.myTransform.SetParent(null);
        ballController.ResetBall(true);
        this.ballReference.Add(ballController);
        return ballController;
    }

    /// <summary>
    /// Same as the overload above but with a caller-supplied id; the counter is left unchanged.
    /// </summary>
    public BallController CreateBall(Vector3 position, int idBall) {
        Transform ballTransform = this.spawnPool.Spawn(gameSettings.BallSettings.ballPrefab, position, Quaternion.identity);
        ballTransform.position = position;
        BallController ballController = ballTransform.GetComponent<BallController>();
        ballController.Initialize(this.match, this, this.gameSettings, idBall, this.guiController, this.soundManager, this.scoreManager);
        ballController.myTransform.SetParent(null);
        ballController.ResetBall(true);
        this.ballReference.Add(ballController);
        return ballController;
    }

    public BallVisual CreateVisualBall(Transform ballTransform) {
        return this.spawnPool.Spawn(gameSettings.BallSettings.ballVisualPrefab.transform, ballTransform.position, ballTransform.rotation).GetComponent<BallVisual>();
    }

    /// <summary>
    /// Spawns a ball with the skill's id and owner, marks it ethereal and fake, and appends it to
    /// the list. With realReference it is moved to that position but stays parented under the pool;
    /// without it, it is unparented in place. A visualReference attaches the ball's visual beneath
    /// that transform.
    /// </summary>
    public BallController CreateFakeBall(SkillData skillData, bool scorer, Transform realReference = null, Transform visualReference = null) {
        Transform ballTransform = this.spawnPool.Spawn(gameSettings.BallSettings.ballPrefab);
        BallController fakeBall = ballTransform.GetComponent<BallController>();
        fakeBall.Initialize(this.match, this, this.gameSettings, skillData.idBall, this.guiController, this.soundManager, this.scoreManager);

        if (realReference != null) {
            fakeBall.myTransform.position = realReference.position;
        }
        else {
            fakeBall.myTransform.SetParent(null);
        }
        BallCondition fakeBallCondition = fakeBall.ballCondition;
        fakeBallCondition.skillNatureParameters.player = skillData.playerOwner;
        fakeBallCondition.skillNatureParameters.team = skillData.teamOwner;
        fakeBallCondition.skillNatureParameters.ethereal = true;

        if (visualReference != null) {
            BallVisual fakeBallVisual = fakeBall.ballVisual;
            fakeBallVisual.myTransform.position = visualReference.transform.position;
            fakeBallVisual.myTransform.SetParent(visualReference.transform);
        }

        ChangeParametersRealToFake(fakeBallCondition, skillData.skillType, scorer);
        ballReference.Add(fakeBall);
        return fakeBall;
    }

    /// <summary>
    /// Conversion happens only when exactly one unmarked ball remains, and it applies to that ball.
    /// </summary>
    public void TransformLastFakeBall() {
        if (ballReference.Count(ball => !ball.ballReferenceRemove) == 1) {
            GetBallController().ballCondition.TransformFakeInReal();
        }
    }

    /// <summary>
    /// True only when no further fakes are pending and exactly two unmarked balls remain.
    /// </summary>
    public bool IsNextToLastBall() {
        return (!MoreFakeToLaunch && ballReference.Count(ball => !ball.ballReferenceRemove) == 2);
    }

    public BallController GetBallController() {
        // First throws InvalidOperationException when every ball is marked or the list is empty.
        return ballReference.First(ball => !ball.ballReferenceRemove);
    }

    public BallController GetBallController(int idBall) {
        // Returns null for an unknown id; marked balls are still found.
        return ballReference.Find(ball => ball.idBall == idBall);
    }

    /// <summary>
    /// If the skill needs a new ball, this creates a scorer fake, clears its fake flag so it counts
    /// as real, and advances the id counter. Otherwise it sets the skill's fromState.releaseBall to
    /// false, tries to convert the last fake, and returns null.
    /// </summary>
    public BallController ResolveBall(SkillData skillData) {
        BallController fakedBall = null;
        if (skillData.needCreateBall) {
            fakedBall = CreateFakeBall(skillData, true);
            fakedBall.ballCondition.skillNatureParameters.fake = false;

            AddCurrentIDBall();
        }
        else {
            skillData.fromState.releaseBall = false;
            TransformLastFakeBall();
        }

        return fakedBall;
    }

    public void ChangeParametersRealToFake(BallCondition ballCondition, SkillData.SkillType type, bool scorer) {
        ballCondition.skillNatureParameters.type = type;
        ballCondition.skillNatureParameters.fake = true;
        ballCondition.skillNatureParameters.scorer = scorer;
    }

    /// <summary>
    /// Drops every entry with that id at once, including fakes sharing a skill's id; the objects
    /// are not despawned here.
    /// </summary>
    public void RemoveBall(int idBall) {
        ballReference.RemoveAll(ball => ball.idBall == idBall);
    }

    public void MarkToRemoveBall(int idBall) {
        // An unknown id makes the lookup return null, so this line throws NullReferenceException.
        GetBallController(idBall).ballReferenceRemove = true;
    }

    public void RemoveMarkBalls() {
        ballReference.RemoveAll(ball => ball.ballReferenceRemove);
    }

    /// <summary>
    /// Every ball, marked or not, has its effect destroyed, is reset and is despawned before the
    /// list is emptied; the id counter is not reset.
    /// </summary>
    public void BallReferenceClear() {
        for (int i = 0; i < this.ballReference.Count; i++) {
            this.ballReference[i].ballVisual.DestroyEffect(Vector3.zero);
            this.ballReference[i].ResetBall(false);
            DespawnFakeBall(this.ballReference[i]);
        }

        this.ballReference.Clear();
    }

    /// <summary>
    /// The visual is despawned and reparented under the pool before the controller, which also
    /// sends attached visuals back to the pool.
    /// </summary>
    public void DespawnFakeBall(BallController ballController) {
        spawnPool.Despawn(ballController.ballVisual.myTransform);
        ballController.ballVisual.myTransform.SetParent(spawnPool.transform);
        spawnPool.Despawn(ballController.myTransform);
        ballController.myTransform.SetParent(spawnPool.transform);
    }

    /// <summary>
    /// Scans marked and unmarked balls alike. The strict comparison keeps the earlier ball on a
    /// tie, and an empty list returns null.
    /// </summary>
    public BallController GetNearestBall(Vector3 position) {
        BallController nearestBall = null;
        foreach (BallController ball in ballReference) {
            if (nearestBall == null || Vector3.Distance(position, nearestBall.myTransform.position) > Vector3.Distance(position, ball.myTransform.position)) {
                nearestBall = ball;
            }
        }

        return nearestBall;
    }
}
