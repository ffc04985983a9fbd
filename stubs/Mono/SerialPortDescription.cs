// Stand-in for what .NET Framework's SerialPort shows in a property grid and Mono's does not: its
// PortName lists the ports that exist, and the properties Mono leaves unimplemented (they throw
// NotImplementedException when read) are left out.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Reflection;

namespace Weighing_System
{
    internal class SerialPortDescription : TypeDescriptionProvider
    {
        private static bool s_Registered;

        private SerialPortDescription()
            : base(TypeDescriptor.GetProvider(typeof(SerialPort)))
        {
        }

        /// <summary>Describes serial ports this way from now on.</summary>
        public static void Register()
        {
            if (!s_Registered)
                TypeDescriptor.AddProvider(new SerialPortDescription(), typeof(SerialPort));
            s_Registered = true;
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new Descriptor(base.GetTypeDescriptor(objectType, instance), instance);
        }

        private class Descriptor : CustomTypeDescriptor
        {
            private readonly object m_Port;

            public Descriptor(ICustomTypeDescriptor parent, object port)
                : base(parent)
            {
                m_Port = port;
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
                foreach (PropertyDescriptor property in base.GetProperties(attributes))
                {
                    try
                    {
                        // Properties are dropped only when a port instance is given and its getter
                        // throws NotImplementedException; with no instance every property stays,
                        // as .NET Framework lists them all.
                        if (m_Port != null)
                            property.GetValue(m_Port);
                    }
                    catch (TargetInvocationException ex)
                    {
                        if (ex.InnerException is NotImplementedException)
                            continue;
                    }
                    properties.Add(property.Name == "PortName" ? TypeDescriptor.CreateProperty(typeof(SerialPort), property, new TypeConverterAttribute(typeof(PortNames))) : property);
                }
                return new PropertyDescriptorCollection(properties.ToArray());
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }
        }

        private class PortNames : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(SerialPort.GetPortNames());
            }
        }
    }
}
