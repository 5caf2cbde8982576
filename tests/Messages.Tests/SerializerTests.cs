/*
 * Every test but the last writes a message with one shared MessageDataSerializer and reads it back
 * through RoundTrip. Most ask for a base type, so the concrete class must come from the stream's
 * subtype data. The last test checks that an enum value outside its type fails both when writing
 * and when reading.
 */
using System.IO;
using MessageData;
using ProtoBuf;
using Xunit;

namespace Messages.Tests
{
    // Messages go through the precompiled serializer the way the game sends them: written as
    // their root type and read back through it.
    public class SerializerTests
    {
        /// <summary>
        /// Built once and shared by every test in the class.
        /// </summary>
        static readonly MessageDataSerializer.MessageDataSerializer Model = new MessageDataSerializer.MessageDataSerializer();

        /// <summary>
        /// Writes the message as its runtime type, rewinds, and reads a new object as T; the cast
        /// throws if what comes back is not a T.
        /// </summary>
        static T RoundTrip<T>(object message)
        {
            var stream = new MemoryStream();
            Model.Serialize(stream, message);
            // Without rewinding, reading would start past the written bytes.
            stream.Position = 0;
            return (T)Model.Deserialize(stream, null, typeof(T));
        }

        [Fact]
        public void LaunchSubtypeComesBackThroughItsBase()
        {
            var launch = new HeroNormalLaunchData
            {
                automatic = true, player = 3, team = 1, type = HeroLaunchData.LaunchType.breakLaunch,
                multishotSkillType = SkillData.SkillType.Arena,
                position = new MessageData.Vector3 { x = 1.5f, y = -2f, z = 8f },
            };

            // Asked for the base type, the read must still return the normal-launch subclass with
            // every field set above.
            var read = RoundTrip<HeroLaunchData>(launch);

            var normal = Assert.IsType<HeroNormalLaunchData>(read);
            Assert.True(normal.automatic);
            Assert.Equal(3, normal.player);
            Assert.Equal(1, normal.team);
            Assert.Equal(HeroLaunchData.LaunchType.breakLaunch, normal.type);
            Assert.Equal(SkillData.SkillType.Arena, normal.multishotSkillType);
            Assert.Equal(8f, normal.position.z);
        }

        [Fact]
        public void SkillRefComesBackThroughBaseRef()
        {
            var read = RoundTrip<BaseRef>(new SkillRef { lastPlayer = 2, lastTeam = 1, skillType = SkillData.SkillType.UltimateDefensive, index = 4 });

            var skill = Assert.IsType<SkillRef>(read);
            Assert.Equal(2, skill.lastPlayer);
            Assert.Equal(1, skill.lastTeam);
            Assert.Equal(SkillData.SkillType.UltimateDefensive, skill.skillType);
            Assert.Equal(4, skill.index);
        }

        [Fact]
        public void StateDataKeepsItsEnums()
        {
            // Read as the root Data type, the stream must still yield StateData, with both enum
            // fields kept.
            var read = RoundTrip<Data>(new StateData { type = StateData.Type.Stun, eventType = StateData.StateEvent.Enable, duration = 2.5f, currentStacks = 2 });

            var state = Assert.IsType<StateData>(read);
            Assert.Equal(StateData.Type.Stun, state.type);
            Assert.Equal(StateData.StateEvent.Enable, state.eventType);
            Assert.Equal(2.5f, state.duration);
            Assert.Equal(2, state.currentStacks);
        }

        [Fact]
        public void GoalDataKeepsItsAction()
        {
            // The same check for GoalData: its enum member NextRound survives next to the plain
            // ints.
            var read = RoundTrip<Data>(new GoalData { afterGoalAction = GoalData.AfterGoalAction.NextRound, goalNumber = 5, teamNumber = 1 });

            var goal = Assert.IsType<GoalData>(read);
            Assert.Equal(GoalData.AfterGoalAction.NextRound, goal.afterGoalAction);
            Assert.Equal(5, goal.goalNumber);
            Assert.Equal(1, goal.teamNumber);
        }

        [Fact]
        public void SynchronizeDataKeepsItsVectors()
        {
            var sync = new SynchronizeData
            {
                step = 7, speed = 3f,
                targetPosition = new MessageData.Vector3 { x = 1f, y = 2f, z = 3f },
                velocity = new MessageData.Vector3 { x = -4f, y = 0f, z = 0.5f },
            };

            // Read as its own type; the two vectors are nested messages and are compared component
            // by component.
            var read = RoundTrip<SynchronizeData>(sync);

            Assert.Equal(7, read.step);
            Assert.Equal(3f, read.speed);
            Assert.Equal(new[] { 1f, 2f, 3f }, new[] { read.targetPosition.x, read.targetPosition.y, read.targetPosition.z });
            Assert.Equal(new[] { -4f, 0f, 0.5f }, new[] { read.velocity.x, read.velocity.y, read.velocity.z });
        }

        [Fact]
        public void UnknownEnumValueIsRefused()
        {
            // 99 is not a member of StateData.Type, and writing it throws rather than putting the
            // raw number on the wire.
            Assert.Throws<ProtoException>(() => Model.Serialize(new MemoryStream(), new StateData { type = (StateData.Type)99 }));

            // Field 1 of a StateData holding wire number 99.
            var stream = new MemoryStream(new byte[] { 0x08, 99 });
            // Reading the same unknown number throws as well, instead of producing an undefined
            // enum value.
            Assert.Throws<ProtoException>(() => Model.Deserialize(stream, null, typeof(StateData)));
        }
    }
}
