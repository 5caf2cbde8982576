/*
 * Builds a controller binding from a press followed by a release, keeping one Phase entry per
 * device, matched by SortOrder. Each entry moves from 0 (waiting until no qualifying control is
 * pressed) to 1 (ready), then to 2 once a control is pressed. Listen then returns a
 * DeviceBindingSource after that control drops back under the threshold. Listen must be called
 * repeatedly, such as once per frame, for the phases to advance.
 */
using System.Collections.Generic;
using UnityEngine;


namespace InControl
{
	public class DeviceBindingSourceListener : BindingSourceListener
	{
		List<Phase> phaseList = new List<Phase>();
		public DeviceBindingSourceListener()
		{
		}


		public void Reset()
		{
			phaseList.Clear();
		}


		public BindingSource Listen( BindingListenOptions listenOptions, InputDevice device )
		{
			if (!listenOptions.IncludeControllers || device.IsUnknown)
			{
				return null;
			}

			if( !DeviceExist(device)){
				phaseList.Add( new Phase(device,0,InputControlType.None));
			}

			for (int i = 0; i < phaseList.Count; i++)
			{
				if( phaseList[i].detectFound != InputControlType.None && 
					phaseList[i].device.SortOrder == device.SortOrder &&
					!IsPressed( phaseList[i].detectFound, device) && 
					phaseList[i].detectPhase == 2)
				{
					var deviceBindingSource = new DeviceBindingSource( phaseList[i].detectFound );
					// Removing the entry lets the device start again at phase 0 next time;
					// returning at once keeps the removal from disturbing the loop.
					phaseList.Remove( phaseList[i] );
					return deviceBindingSource;
				}	


				// Only the device passed in is scanned, and the SortOrder checks keep entries for
				// other devices from changing.
				var control = ListenForControl( listenOptions, device );
				if (control != InputControlType.None)
				{
					if( phaseList[i].detectPhase == 1 && phaseList[i].device.SortOrder == device.SortOrder){
						phaseList[i].detectFound = control;
						phaseList[i].detectPhase = 2;
					}
				}
				else 
				{
					// Requiring a frame with nothing pressed means a control already held when
					// listening starts is not captured.
					if( phaseList[i].detectPhase == 0 && phaseList[i].device.SortOrder == device.SortOrder ){
						phaseList[i].detectPhase = 1;
					}
				}


			}

			return null;
		}


		bool IsPressed( InputControl control )
		{
			// Uses the absolute value, so an axis at -0.8 counts as pressed.
			return Utility.AbsoluteIsOverThreshold( control.Value, 0.5f );
		}

		bool IsPressed( InputControlType control, InputDevice device )
		{
			return IsPressed( device.GetControl(control) );
		}


		InputControlType ListenForControl( BindingListenOptions listenOptions, InputDevice device )
		{
			if (device.IsKnown)
			{
				var controlsCount = device.Controls.Count;
				for (int controlIndex = 0; controlIndex < controlsCount; controlIndex++)
				{
					var control = device.Controls[controlIndex];
					if (control == null)
					{
						continue;
					}

					if (!IsPressed( control ) || (!listenOptions.IncludeNonStandardControls && !control.IsStandard))
					{
						continue;
					}

					var controlType = control.Target;

					if (controlType == InputControlType.Command && listenOptions.IncludeNonStandardControls)
					{
						continue;
					}

					// Returns the first qualifying pressed control in the device's Controls order.
					return controlType;
				}
			}

			return InputControlType.None;
		}

		bool DeviceExist( InputDevice device ){
			for (int i = 0; i < phaseList.Count; i++)
			{
				if(phaseList[i].device.SortOrder == device.SortOrder){
					return true;
				}
			}
			return false;
		}
	}

	public class Phase{
		public InputDevice device;
		public int detectPhase;
		public InputControlType detectFound;

		public Phase(InputDevice device, int detectPhase, InputControlType detectFound){
			this.device = device;
			this.detectPhase = detectPhase;
			this.detectFound = detectFound;
		}
	}
}
