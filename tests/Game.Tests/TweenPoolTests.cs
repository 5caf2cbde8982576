/*
 * The transition test puts a body material on a renderer, starts and stops the controller's effect
 * and samples the overlay's shader floats between frames. The pool test spawns a turret shot from
 * a SpawnPool and lets it fly and despawn, then spawns again to get the same instance back.
 */
using System.Reflection;
using PryckonSkills;
using PathologicalGames;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Game scripts that run tweens (DOTween) and pools (PoolManager), driven by the frame loop.
    public class TweenPoolTests
    {
        public TweenPoolTests() { EngineLoop.Reset(); }

        [Fact]
        public void TransitionEffectFadesTheOverlayThenDissolvesItAndStopResetsIt()
        {
            GameObject hero = new GameObject("Hero");
            MeshRenderer body = hero.AddComponent<MeshRenderer>();
            body.sharedMaterial = new Material(Shader.Find("Body")) { name = "Body" };
            var effect = hero.AddComponent<CharacterTransitionEffectController>();
            // The inspector's value, as the scene would load it.
            typeof(CharacterTransitionEffectController)
                .GetField("CharacterMenuTransition", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(effect, new Material(Shader.Find("Transition")) { name = "CharacterMenuTransition" });

            // Starting adds the overlay as a second material, so it is read only after this call.
            effect.SetTransition(true);
            Material overlay = body.materials[1];
            // At 0.15 s, half of the 0.3 s fade, diffuse lies strictly between its start and 0,
            // and the dissolve has not begun.
            EngineLoop.RunSeconds(0.15f, 0.05f);
            Assert.InRange(overlay.GetFloat("_Diffuse"), 0.01f, 0.49f);
            Assert.Equal(1f, overlay.GetFloat("_DissolveAmount"));

            EngineLoop.RunSeconds(0.25f, 0.05f);   // diffuse done after 0.3 s, dissolve under way
            Assert.Equal(0f, overlay.GetFloat("_Diffuse"));
            // That makes 1 s in all: the 0.5 s dissolve that follows the 0.3 s fade ends at 0.8 s.
            EngineLoop.RunSeconds(0.6f, 0.05f);    // speedTransition 0.5 s
            Assert.Equal(0f, overlay.GetFloat("_DissolveAmount"));

            effect.SetTransition(true);
            EngineLoop.RunSeconds(0.1f, 0.05f);
            // Stopping 0.1 s into a second run restores the overlay's resting values, and a full
            // second later no tween has moved them.
            effect.SetTransition(false);
            Assert.Equal(2, body.materials.Length);   // the overlay slot is reused
            overlay = body.materials[1];
            EngineLoop.RunSeconds(1f, 0.05f);
            Assert.Equal(0.5f, overlay.GetFloat("_Diffuse"));
            Assert.Equal(1f, overlay.GetFloat("_DissolveAmount"));
        }

        [Fact]
        public void TurretShotHitsItsTargetAndGoesBackToThePoolASecondLater()
        {
            SpawnPool pool = new GameObject("Pool").AddComponent<SpawnPool>();
            GameObject prefab = EngineLoop.CreatePrefab("TurretShot");
            TurretPKG03ShotController shotPrefab = prefab.AddComponent<TurretPKG03ShotController>();
            // At 10 units a second the 3-unit flight takes 0.3 s, so by 0.5 s the shot is at its
            // target with its impact effect playing.
            shotPrefab.speed = 10f;
            shotPrefab.impactEffect = prefab.AddComponent<ParticleSystem>();

            Transform shot = pool.Spawn(prefab.transform, Vector3.zero, Quaternion.identity);
            shot.GetComponent<TurretPKG03ShotController>().Initialize(new Vector3(3f, 0f, 0f), pool);
            EngineLoop.RunSeconds(0.5f, 0.02f);
            Assert.Equal(new Vector3(3f, 0f, 0f), shot.position);
            Assert.True(shot.GetComponent<ParticleSystem>().isPlaying);
            Assert.True(shot.gameObject.activeSelf);

            // That makes 1.5 s in all, a second past the impact: the shot is inactive, no longer
            // spawned and parented back under the pool.
            EngineLoop.RunSeconds(1f, 0.02f);
            Assert.False(shot.gameObject.activeSelf);
            Assert.False(pool.IsSpawned(shot));
            Assert.Same(pool.transform, shot.parent);

            Transform again = pool.Spawn(prefab.transform, Vector3.one, Quaternion.identity);
            // Spawning again reuses the despawned instance, reactivated at the new position.
            Assert.Same(shot, again);
            Assert.True(again.gameObject.activeSelf);
            Assert.Equal(Vector3.one, again.position);
        }
    }
}
