using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

/// <summary>
/// The players' controls: Players[0] is the keyboard and mouse, and Players[n] is the pad
/// InputManager.Devices[n - 1]. It reads every player's buttons each frame, so the MatchPlayer
/// events reach the heroes that listen to them, and it tells when a device is attached or detached.
/// </summary>
public class ControlSettings : MonoBehaviour
{
    #region Singleton
    private static ControlSettings instance;
    /// <summary>
    /// Created on first use and kept across scenes.
    /// </summary>
    public static ControlSettings Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject controlSettingsObject = new GameObject("ControlSettings");
                instance = controlSettingsObject.AddComponent<ControlSettings>();
                DontDestroyOnLoad(controlSettingsObject);
            }
            return instance;
        }
    }
    #endregion

    public delegate void DeviceEvent();
    /// <summary>
    /// Raised after the players have been rebuilt for the new set of devices.
    /// </summary>
    public static event DeviceEvent OnDeviceAttachedStatic;
    public static event DeviceEvent OnDeviceDetachedStatic;

    public List<MatchPlayer> Players { get; private set; }

    private InputDevice keyboardDevice;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        InputManager.OnDeviceAttached += DeviceAttached;
        InputManager.OnDeviceDetached += DeviceDetached;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            InputManager.OnDeviceAttached -= DeviceAttached;
            InputManager.OnDeviceDetached -= DeviceDetached;
            instance = null;
        }
    }

    /// <summary>
    /// Builds the players for the devices attached now. The keyboard player reads keyboardDevice
    /// besides its keys (null for none). A pad that already had its player keeps it, with the
    /// listeners the heroes added; a player whose pad is gone is dropped.
    /// </summary>
    public void Initialize(InputDevice keyboardDevice)
    {
        this.keyboardDevice = keyboardDevice;
        if (Players == null)
        {
            Players = new List<MatchPlayer>();
        }

        if (Players.Count == 0)
        {
            Players.Add(new MatchPlayer(keyboardDevice, ControlTypes.KeyboardMouse, 0));
        }
        else
        {
            Players[0].PlayerActions.Device = keyboardDevice;
        }

        List<MatchPlayer> padPlayers = new List<MatchPlayer>();
        for (int i = 0; i < InputManager.Devices.Count; i++)
        {
            InputDevice device = InputManager.Devices[i];
            MatchPlayer padPlayer = Players.Find(player => player != Players[0] && player.PlayerActions.Device == device);
            if (padPlayer == null)
            {
                padPlayer = new MatchPlayer(device, ControlTypes.Pad, i + 1);
            }
            padPlayers.Add(padPlayer);
        }

        for (int i = 1; i < Players.Count; i++)
        {
            if (!padPlayers.Contains(Players[i]))
            {
                Players[i].PlayerActions.Destroy();
            }
        }

        Players.RemoveRange(1, Players.Count - 1);
        Players.AddRange(padPlayers);
    }

    void Update()
    {
        if (Players == null)
        {
            return;
        }
        for (int i = 0; i < Players.Count; i++)
        {
            Players[i].CheckButtons();
        }
    }

    private void DeviceAttached(InputDevice device)
    {
        Initialize(keyboardDevice);
        if (OnDeviceAttachedStatic != null)
        {
            OnDeviceAttachedStatic();
        }
    }

    private void DeviceDetached(InputDevice device)
    {
        Initialize(keyboardDevice);
        if (OnDeviceDetachedStatic != null)
        {
            OnDeviceDetachedStatic();
        }
    }
}
