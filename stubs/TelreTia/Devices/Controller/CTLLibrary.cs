// Stand-in for TelreTia.Devices.Controller (the device controller library): no device is attached.
// It holds the device stand-ins listed in the file devices.txt beside the program (one device a
// line: its class, then its settings as Name=value, tab-separated), which the devices page of the
// settings window writes; without that file, one scale, "Scale 1", read from scale1.txt.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    /// <summary>
    /// The device controller.
    /// </summary>
    public static class CTLLibrary
    {
        public static string DevicesFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt");

        public static List<Device> Devices { get; } = Load();

        /// <summary>The devices of the devices file, as the controller reads them at start.</summary>
        public static List<Device> Load()
        {
            if (!File.Exists(DevicesFile))
                return new List<Device> { new Scale { Name = "Scale 1", ReadingFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scale1.txt") } };
            List<Device> devices = new List<Device>();
            foreach (string[] fields in File.ReadAllLines(DevicesFile).Where(line => line.Length > 0).Select(line => line.Split('\t')))
            {
                Device device = (Device)Activator.CreateInstance(typeof(CTLLibrary).Assembly.GetType(typeof(CTLLibrary).Namespace + "." + fields[0], true));
                foreach (string field in fields.Skip(1))
                {
                    PropertyDescriptor property = TypeDescriptor.GetProperties(device)[field.Substring(0, field.IndexOf('='))];
                    property.SetValue(device, property.Converter.ConvertFromInvariantString(field.Substring(field.IndexOf('=') + 1)));
                }
                devices.Add(device);
            }
            return devices;
        }

        /// <summary>Writes the devices into the devices file: each one's settings that can be set and have a value.</summary>
        public static void Save()
        {
            File.WriteAllLines(DevicesFile, Devices.Select(device => string.Join("\t", new[] { device.GetType().Name }.Concat(
                TypeDescriptor.GetProperties(device).Cast<PropertyDescriptor>().Where(p => !p.IsReadOnly && p.GetValue(device) != null)
                    .Select(p => p.Name + "=" + p.Converter.ConvertToInvariantString(p.GetValue(device)))))));
        }
    }
}
