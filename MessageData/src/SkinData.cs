/*
 * Carries six integer fields as one protobuf-net message, each encoded as a varint under tags one
 * through six.
 */
using System;
using ProtoBuf;

namespace MessageData
{
	[Serializable, ProtoContract(Name = @"SkinData")]
	public class SkinData
	{
		
		private int _HeadPiece;
		/// <summary>
		/// Because IsRequired is true, each property is serialized even at its default of zero, so
		/// a zero is sent explicitly rather than left out of the message.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"HeadPiece", DataFormat = DataFormat.TwosComplement)]
		public int HeadPiece
		{
			get { return _HeadPiece; }
			set { _HeadPiece = value; }
		}

		private int _ChestPiece;
		[ProtoMember(2, IsRequired = true, Name = @"ChestPiece", DataFormat = DataFormat.TwosComplement)]
		public int ChestPiece
		{
			get { return _ChestPiece; }
			set { _ChestPiece = value; }
		}

		private int _ArmsPiece;
		[ProtoMember(3, IsRequired = true, Name = @"ArmsPiece", DataFormat = DataFormat.TwosComplement)]
		public int ArmsPiece
		{
			get { return _ArmsPiece; }
			set { _ArmsPiece = value; }
		}

		private int _LegPiece;
		[ProtoMember(4, IsRequired = true, Name = @"LegPiece", DataFormat = DataFormat.TwosComplement)]
		public int LegPiece
		{
			get { return _LegPiece; }
			set { _LegPiece = value; }
		}

		private int _ItemPiece;
		[ProtoMember(5, IsRequired = true, Name = @"ItemPiece", DataFormat = DataFormat.TwosComplement)]
		public int ItemPiece
		{
			get { return _ItemPiece; }
			set { _ItemPiece = value; }
		}

		private int _BodyPiece;
		/// <summary>
		/// TwosComplement encodes an int as a plain varint. Values from 0 to 127 take one byte,
		/// while any negative value is sign-extended and takes ten bytes.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name = @"BodyPiece", DataFormat = DataFormat.TwosComplement)]
		public int BodyPiece
		{
			get { return _BodyPiece; }
			set { _BodyPiece = value; }
		}
	}
}
