/*
 * Holds a character's initial setup as a protobuf-net message derived from Data: a send clock, an
 * initial position, character and player numbers, a team, four integer attributes, final movement
 * and dash speeds, initial stamina and energy, three distances, talent data and skin data. Every
 * member is required, so each one is written even when it holds zero, false or its default.
 */
using System;
using ProtoBuf;
namespace MessageData {

    [global::System.Serializable, ProtoBuf.ProtoContract(Name = "InitializeRemoteData")]
    public partial class InitializeRemoteData : global::MessageData.Data
    {
        /// <summary>
        /// The public parameterless constructor lets protobuf-net create an instance before it
        /// fills the members from a stream. Until then every member keeps its field default, so
        /// InitialPos and CharacterName start null and the numbers start at 0.
        /// </summary>
        public InitializeRemoteData() { }
        /// <summary>
        /// A float keeps about seven significant digits, so a large clock value loses precision: at
        /// 100000 neighbouring floats are about 0.0078 apart, and at 16777216 they are 2 apart.
        /// </summary>
        private float _SendClock;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"SendClock", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float SendClock
        {
            get { return _SendClock; }
            set { _SendClock = value; }
        }
        /// <summary>
        /// InitialPos is a Vector3 class instance; assigning it stores a reference, so later
        /// changes to that same object show through this property.
        /// </summary>
        private global::MessageData.Vector3 _InitialPos;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"InitialPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::MessageData.Vector3 InitialPos
        {
            get { return _InitialPos; }
            set { _InitialPos = value; }
        }
        private int _CharacterNumber;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"CharacterNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CharacterNumber
        {
            get { return _CharacterNumber; }
            set { _CharacterNumber = value; }
        }
        private string _CharacterName;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"CharacterName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string CharacterName
        {
            get { return _CharacterName; }
            set { _CharacterName = value; }
        }
        private int _PlayerNumber;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"PlayerNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerNumber
        {
            get { return _PlayerNumber; }
            set { _PlayerNumber = value; }
        }
        private int _Team;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"Team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Team
        {
            get { return _Team; }
            set { _Team = value; }
        }
        /// <summary>
        /// Changing any of these members between int and float would change its wire type, from
        /// varint to four fixed bytes or back, and would break reading of streams written with the
        /// other type.
        /// </summary>
        private int _Strength;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"Strength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Strength
        {
            get { return _Strength; }
            set { _Strength = value; }
        }
        private int _Agility;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"Agility", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Agility
        {
            get { return _Agility; }
            set { _Agility = value; }
        }
        private int _Intellect;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"Intellect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Intellect
        {
            get { return _Intellect; }
            set { _Intellect = value; }
        }
        private int _Endurance;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"Endurance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Endurance
        {
            get { return _Endurance; }
            set { _Endurance = value; }
        }
        private float _FinalSpeedMovement;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"FinalSpeedMovement", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float FinalSpeedMovement
        {
            get { return _FinalSpeedMovement; }
            set { _FinalSpeedMovement = value; }
        }
        private float _FinalDashSpeed;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"FinalDashSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float FinalDashSpeed
        {
            get { return _FinalDashSpeed; }
            set { _FinalDashSpeed = value; }
        }
        private float _InitialStamina;
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"InitialStamina", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float InitialStamina
        {
            get { return _InitialStamina; }
            set { _InitialStamina = value; }
        }
        private float _InitialEnergy;
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"InitialEnergy", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float InitialEnergy
        {
            get { return _InitialEnergy; }
            set { _InitialEnergy = value; }
        }
        private float _NormalDistance;
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"NormalDistance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float NormalDistance
        {
            get { return _NormalDistance; }
            set { _NormalDistance = value; }
        }

        private float _CriticDistance;
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name = @"CriticDistance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float CriticDistance
        {
            get { return _CriticDistance; }
            set { _CriticDistance = value; }
        }

        private float _ParabolicDistance;
        [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name = @"ParabolicDistance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float ParabolicDistance
        {
            get { return _ParabolicDistance; }
            set { _ParabolicDistance = value; }
        }

        /// <summary>
        /// TalentData and SkinData are nested messages and required like every other member here;
        /// tags 18 and 19 are the highest in use, so a new member would take 20 or above.
        /// </summary>
        private global::MessageData.TalentManager _TalentData;
        [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name = @"TalentData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::MessageData.TalentManager TalentData
        {
            get { return _TalentData; }
            set { _TalentData = value; }
        }

        private global::MessageData.SkinData _SkinData;
        [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name = @"SkinData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::MessageData.SkinData SkinData
        {
            get { return _SkinData; }
            set { _SkinData = value; }
        }
    }


}
