/*
 * Bundles eleven values into one protobuf-net message: one int under tag 1, seven floats in the
 * four-byte fixed form, and three Vector3 values. Every property simply wraps its field with no
 * validation, so the receiver gets whatever the sender stored, including NaN or negative floats.
 * Tags run from 1 to 11 in declaration order and must stay the same on both ends for decoding to
 * agree.
 */
using System;
using ProtoBuf;

namespace MessageData
{
	[Serializable, ProtoContract(Name = @"SynchronizeData")]
	public class SynchronizeData
	{
		
		private int _step;
		/// <summary>
		/// step is the only integer here and is sent as a varint, so non-negative values below
		/// 16384 cost one or two bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"step", DataFormat = DataFormat.TwosComplement)]
		public int step
		{
			get { return _step; }
			set { _step = value; }
		}

		private float _time;
		[ProtoMember(2, IsRequired = true, Name = @"time", DataFormat = DataFormat.FixedSize)]
		public float time
		{
			get { return _time; }
			set { _time = value; }
		}

		private float _delay;
		[ProtoMember(3, IsRequired = true, Name = @"delay", DataFormat = DataFormat.FixedSize)]
		public float delay
		{
			get { return _delay; }
			set { _delay = value; }
		}

		private float _realDelay;
		[ProtoMember(4, IsRequired = true, Name = @"realDelay", DataFormat = DataFormat.FixedSize)]
		public float realDelay
		{
			get { return _realDelay; }
			set { _realDelay = value; }
		}

		private Vector3 _targetPosition;
		/// <summary>
		/// DataFormat.Default leaves the encoding of targetPosition, direction and velocity to
		/// however the Vector3 type is itself serialized, so changing that type also changes these
		/// bytes.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"targetPosition", DataFormat = DataFormat.Default)]
		public Vector3 targetPosition
		{
			get { return _targetPosition; }
			set { _targetPosition = value; }
		}

		private Vector3 _direction;
		[ProtoMember(6, IsRequired = true, Name = @"direction", DataFormat = DataFormat.Default)]
		public Vector3 direction
		{
			get { return _direction; }
			set { _direction = value; }
		}

		private float _speed;
		[ProtoMember(7, IsRequired = true, Name = @"speed", DataFormat = DataFormat.FixedSize)]
		public float speed
		{
			get { return _speed; }
			set { _speed = value; }
		}

		private float _speedCoef;
		[ProtoMember(8, IsRequired = true, Name = @"speedCoef", DataFormat = DataFormat.FixedSize)]
		public float speedCoef
		{
			get { return _speedCoef; }
			set { _speedCoef = value; }
		}

		private Vector3 _velocity;
		[ProtoMember(9, IsRequired = true, Name = @"velocity", DataFormat = DataFormat.Default)]
		public Vector3 velocity
		{
			get { return _velocity; }
			set { _velocity = value; }
		}

		private float _currentStamina;
		[ProtoMember(10, IsRequired = true, Name = @"currentStamina", DataFormat = DataFormat.FixedSize)]
		public float currentStamina
		{
			get { return _currentStamina; }
			set { _currentStamina = value; }
		}

		private float _currentEnergy;
		[ProtoMember(11, IsRequired = true, Name = @"currentEnergy", DataFormat = DataFormat.FixedSize)]
		public float currentEnergy
		{
			get { return _currentEnergy; }
			set { _currentEnergy = value; }
		}
	}
}
