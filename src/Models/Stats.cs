/*
 * Device, app and account details gathered into one object that MyApplication.SendStats serializes
 * to JSON and posts. The first group describes the install and device, the second the user account
 * and the push token.
 */
using System;

namespace InfosRadarsAndroid.Models
{
    public class Stats
    {
        public string UniqueId { get; set; }
        public string CenterId { get; set; }

        /// <summary>
        /// SendStats fills DeviceFirmwareVersion from Build.Product and DeviceHardwareVersion from
        /// Build.Hardware.
        /// </summary>
        public string DeviceFirmwareVersion { get; set; }
        public string DeviceHardwareVersion { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceName { get; set; }
        public string DeviceTotalMemory { get; set; }
        public string OsVersion { get; set; }
        public string OsName { get; set; }
        public string AppVersion { get; set; }
        public string Lang { get; set; }

        public string Username { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string PostCode { get; set; }
        public string Gender { get; set; }
        public DateTime YearOfBirth { get; set; }
        public bool IsFacebookUser { get; set; }
        public string Token { get; set; }
    }
}
