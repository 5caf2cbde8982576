/*
 * Each test places an object with one script, sets its target or angles, advances a single 0.02 s
 * frame with EngineLoop.Step and checks the world rotation the script wrote.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game's small rotation scripts, run by the frame loop on the engine's math.
    public class PhysicsTests
    {
        /// <summary>
        /// Resetting the loop keeps objects from earlier tests out of the frames stepped here.
        /// </summary>
        public PhysicsTests() { EngineLoop.Reset(); }

        [Fact]
        public void SetLookAtRotationTurnsTowardsItsTarget()
        {
            var looker = new GameObject("Looker").AddComponent<SetLookAtRotation>();
            looker.transform.position = new Vector3(1f, 0f, 1f);
            looker.Target = new GameObject("Target").transform;
            // From (1,0,1) the target lies at (0,5,5), which is 5 up and 5 ahead, so the yaw is 0
            // and the pitch is 45 degrees.
            looker.Target.position = new Vector3(1f, 5f, 6f);
            looker.UseDir = false;
            EngineLoop.Step(0.02f);

            Vector3 euler = looker.transform.eulerAngles;
            Assert.Equal(315f, euler.x, 2);   // 45 degrees up is a negative pitch
            Assert.Equal(0f, euler.y, 2);

            // Now the target lies at (-3,0,0), straight along -X, which is a yaw of 270.
            looker.Target.position = new Vector3(-2f, 0f, 1f);
            EngineLoop.Step(0.02f);
            Assert.Equal(270f, looker.transform.eulerAngles.y, 2);
            Assert.Equal(-1f, looker.transform.forward.x, 3);
        }

        [Fact]
        public void SetRotationTurnsZThenXThenYWhateverTheParent()
        {
            Transform parent = new GameObject("Parent").transform;
            // The parent's 30-degree yaw must not add in: the world yaw checked below is 90, not
            // 120.
            parent.rotation = Quaternion.Euler(0f, 30f, 0f);
            var setter = new GameObject("Setter").AddComponent<SetRotation>();
            setter.transform.SetParent(parent);
            setter.Rotation = new Vector3(90f, 90f, 0f);
            EngineLoop.Step(0.02f);

            Vector3 forward = setter.transform.forward, right = setter.transform.right;
            Assert.Equal(-1f, forward.y, 3);   // pitched down by X first
            Assert.Equal(-1f, right.z, 3);     // then turned by Y
            Assert.Equal(90f, setter.transform.eulerAngles.y, 2);
        }
    }
}
