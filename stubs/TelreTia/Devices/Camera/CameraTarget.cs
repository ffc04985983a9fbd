// Stand-in for TelreTia.Devices.Camera (the camera driver library): a camera's target (scale).

using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using TelreTia.Devices.Controller;

namespace TelreTia.Devices.Camera
{
    /// <summary>
    /// A scale (or other target) that a camera photographs: the scale's Guid.
    /// </summary>
    [TypeConverter(typeof(CameraTargetConverter))]
    public class CameraTarget
    {
        public Guid Guid { get; set; }
    }

    /// <summary>
    /// A target as text: its Guid in the devices file (no context), the scale's name where it is
    /// chosen (the devices page lists the scales); an empty text is no target.
    /// </summary>
    public class CameraTargetConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = (string)value;
            if (text.Length == 0)
                return null;
            return new CameraTarget { Guid = context == null ? new Guid(text) : CTLLibrary.Devices.OfType<Scale>().First(s => s.Name == text).Guid };
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            CameraTarget target = value as CameraTarget;
            if (target == null || destinationType != typeof(string))
                return base.ConvertTo(context, culture, value, destinationType);
            Scale scale = CTLLibrary.Devices.OfType<Scale>().FirstOrDefault(s => s.Guid == target.Guid);
            return context == null || scale == null ? target.Guid.ToString() : scale.Name;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(CTLLibrary.Devices.OfType<Scale>().Select(s => new CameraTarget { Guid = s.Guid }).ToArray());
        }
    }
}
