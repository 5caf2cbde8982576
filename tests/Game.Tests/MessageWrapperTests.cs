using System.IO;
using Xunit;

namespace Game.Tests
{
    // The game's wrappers over the network messages: a message read from the wire, wrapped as the
    // game wraps it, shows its values as the game's enums and takes the game's changes.
    public class MessageWrapperTests
    {
        [Fact]
        public void StateDataWrapsTheMessageItReceives()
        {
            var model = new MessageDataSerializer.MessageDataSerializer();
            var stream = new MemoryStream();
            model.Serialize(stream, new MessageData.StateData { type = MessageData.StateData.Type.Frost, eventType = MessageData.StateData.StateEvent.Finish, id = 9 });
            stream.Position = 0;
            var received = (MessageData.StateData)model.Deserialize(stream, null, typeof(MessageData.StateData));

            var state = new StateData(received);

            Assert.Equal(StateData.Type.Frost, state.type);
            Assert.Equal(StateData.StateEvent.Finish, state.eventType);
            Assert.Equal(9, state.id);
            state.eventType = StateData.StateEvent.Clear;
            Assert.Equal(MessageData.StateData.StateEvent.Clear, received.eventType);
        }

        // The game counts its skill events from 0 and the message from 1; the clone goes to bytes
        // through the serializer, which refuses an event number 0.
        [Fact]
        public void SkillDataSerializedCloneKeepsItsKindAndEvent()
        {
            var skill = new SkillData(SkillData.SkillType.UltimateOffensive, SkillData.EventType.None);

            var clone = skill.CloneSerialized();

            Assert.Equal(SkillData.SkillType.UltimateOffensive, clone.skillType);
            Assert.Equal(SkillData.EventType.None, clone.eventType);
            clone.eventType = SkillData.EventType.Talent;
            Assert.Equal(SkillData.EventType.None, skill.eventType);
        }
    }
}
