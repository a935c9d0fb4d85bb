/*
 * Sets the device id sent with server requests. It uses either the system device identifier or a
 * GUID that is made once and kept in PlayerPrefs, so the same id returns on later runs.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds the device id sent with every server request.
/// </summary>
public static class CommonScript {
    public static string deviceId;

    public static void SetDeviceID() {
        if (The.setup.LegacyDeviceUniqueIdentifier) {
            deviceId = SystemInfo.deviceUniqueIdentifier;
            return;
        }
        deviceId = PlayerPrefs.GetString("DeviceId");
        // On the first run nothing is stored, so a new GUID is made and saved at once.
        if (string.IsNullOrEmpty(deviceId)) {
            deviceId = Guid.NewGuid().ToString();
            PlayerPrefs.SetString("DeviceId", deviceId);
            PlayerPrefs.Save();
        }
    }
}
