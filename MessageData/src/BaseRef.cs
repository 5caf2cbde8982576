using System;
using ProtoBuf;

namespace MessageData
{
    /// <summary>Holder of BaseRef</summary>
    [Serializable, ProtoContract (Name = @"BaseRef")]
    [ProtoInclude (100, typeof (MessageData.SkillRef))]
    public class BaseRef
    {
        
        /// <summary>
        /// The lastPlayer and lastTeam pair is written as plain varints, so negative values cost
        /// ten bytes each on the wire.
        /// </summary>
        private int _lastPlayer;
        [ProtoMember(1, IsRequired = true, Name = @"lastPlayer", DataFormat = DataFormat.TwosComplement)]
        public int lastPlayer
        {
            get { return _lastPlayer; }
            set { _lastPlayer = value; }
        }
        private int _lastTeam;
        [ProtoMember(2, IsRequired = true, Name = @"lastTeam", DataFormat = DataFormat.TwosComplement)]
        public int lastTeam
        {
            get { return _lastTeam; }
            set { _lastTeam = value; }
        }
        /// <summary>
        ///  This is the Setter function of all internal fields. As ProtoBuf use only public properties for serialization, this function set all fields
        ///  in BaseRef fields: lastPlayer, lastTeam.
        /// </summary>
        /// <param name="values"> Container of BaseRef fields</param>
        public virtual void SetInternal(BaseRef values)
        {
            // This copies only the two fields declared here. Subclasses such as SkillRef override
            // it to copy their own fields as well.
            lastPlayer = values.lastPlayer;
            lastTeam = values.lastTeam;
        }
    }
}
