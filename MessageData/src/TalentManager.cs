/*
 * Serializes ten independent true/false flags as one protobuf-net message, each written as a
 * varint 0 or 1 under tags one through ten. The flags come in build1/build2 pairs for basic
 * offensive, basic defensive, ultimate offensive, ultimate defensive and special. The setters
 * impose no rule between the two flags of a pair. A nested BuildType enum numbers the same ten
 * combinations from 0 to 9 as a protobuf enum.
 */
using System;
using ProtoBuf;

namespace MessageData
{
    [Serializable, ProtoContract(Name = @"TalentManager")]
    public class TalentManager
    {

        private bool _build1BasicOffensive;
        /// <summary>
        /// With IsRequired set, a false flag is still written as a key byte plus a zero byte. Every
        /// message therefore carries all ten flags at two bytes each, twenty bytes in total.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"build1BasicOffensive", DataFormat = DataFormat.Default)]
        public bool build1BasicOffensive
        {
            get { return _build1BasicOffensive; }
            set { _build1BasicOffensive = value; }
        }

        private bool _build2BasicOffensive;
        [ProtoMember(2, IsRequired = true, Name = @"build2BasicOffensive", DataFormat = DataFormat.Default)]
        public bool build2BasicOffensive
        {
            get { return _build2BasicOffensive; }
            set { _build2BasicOffensive = value; }
        }

        private bool _build1BasicDefensive;
        [ProtoMember(3, IsRequired = true, Name = @"build1BasicDefensive", DataFormat = DataFormat.Default)]
        public bool build1BasicDefensive
        {
            get { return _build1BasicDefensive; }
            set { _build1BasicDefensive = value; }
        }

        private bool _build2BasicDefensive;
        [ProtoMember(4, IsRequired = true, Name = @"build2BasicDefensive", DataFormat = DataFormat.Default)]
        public bool build2BasicDefensive
        {
            get { return _build2BasicDefensive; }
            set { _build2BasicDefensive = value; }
        }

        private bool _build1UltimateOffensive;
        [ProtoMember(5, IsRequired = true, Name = @"build1UltimateOffensive", DataFormat = DataFormat.Default)]
        public bool build1UltimateOffensive
        {
            get { return _build1UltimateOffensive; }
            set { _build1UltimateOffensive = value; }
        }

        private bool _build2UltimateOffensive;
        [ProtoMember(6, IsRequired = true, Name = @"build2UltimateOffensive", DataFormat = DataFormat.Default)]
        public bool build2UltimateOffensive
        {
            get { return _build2UltimateOffensive; }
            set { _build2UltimateOffensive = value; }
        }

        private bool _build1UltimateDefensive;
        [ProtoMember(7, IsRequired = true, Name = @"build1UltimateDefensive", DataFormat = DataFormat.Default)]
        public bool build1UltimateDefensive
        {
            get { return _build1UltimateDefensive; }
            set { _build1UltimateDefensive = value; }
        }

        private bool _build2UltimateDefensive;
        [ProtoMember(8, IsRequired = true, Name = @"build2UltimateDefensive", DataFormat = DataFormat.Default)]
        public bool build2UltimateDefensive
        {
            get { return _build2UltimateDefensive; }
            set { _build2UltimateDefensive = value; }
        }

        private bool _build1Special;
        [ProtoMember(9, IsRequired = true, Name = @"build1Special", DataFormat = DataFormat.Default)]
        public bool build1Special
        {
            get { return _build1Special; }
            set { _build1Special = value; }
        }

        private bool _build2Special;
        [ProtoMember(10, IsRequired = true, Name = @"build2Special", DataFormat = DataFormat.Default)]
        public bool build2Special
        {
            get { return _build2Special; }
            set { _build2Special = value; }
        }
        /// <summary>
        /// Because it is declared inside TalentManager, code elsewhere refers to it as
        /// TalentManager.BuildType. It adds no field to the message, since no member of this class
        /// has this type.
        /// </summary>
        [ProtoContract(Name = @"BuildType")]
        public enum BuildType
        {

            /// <summary>
            /// The ProtoEnum Value is the number sent on the wire, and it matches the C# value. The
            /// order mirrors the flag tags, so each member's number is one less than the tag of the
            /// flag with the same words. For example, OffensiveUltimateBuild1 is 4 and
            /// build1UltimateOffensive is tag 5.
            /// </summary>
            [ProtoEnum(Name = @"OffensiveBasicBuild1", Value = 0)]
            OffensiveBasicBuild1 = 0,

            [ProtoEnum(Name = @"OffensiveBasicBuild2", Value = 1)]
            OffensiveBasicBuild2 = 1,

            [ProtoEnum(Name = @"DefensiveBasicBuild1", Value = 2)]
            DefensiveBasicBuild1 = 2,

            [ProtoEnum(Name = @"DefensiveBasicBuild2", Value = 3)]
            DefensiveBasicBuild2 = 3,

            [ProtoEnum(Name = @"OffensiveUltimateBuild1", Value = 4)]
            OffensiveUltimateBuild1 = 4,

            [ProtoEnum(Name = @"OffensiveUltimateBuild2", Value = 5)]
            OffensiveUltimateBuild2 = 5,

            [ProtoEnum(Name = @"DefensiveUltimateBuild1", Value = 6)]
            DefensiveUltimateBuild1 = 6,

            [ProtoEnum(Name = @"DefensiveUltimateBuild2", Value = 7)]
            DefensiveUltimateBuild2 = 7,

            [ProtoEnum(Name = @"SpecialBuild1", Value = 8)]
            SpecialBuild1 = 8,

            /// <summary>
            /// Numbers 0 to 9 are all taken, so any member added later needs a new number. Reusing
            /// a number would make old data decode as the new member.
            /// </summary>
            [ProtoEnum(Name = @"SpecialBuild2", Value = 9)]
            SpecialBuild2 = 9
        }

    }
}
