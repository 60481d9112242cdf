// Stands in for the Android platform (Mono.Android): Java.IO, Java.Net, Java.Nio, Java.Util, Java.Interop,
// Java.Security and Javax.Xml.Parsers, headless. See README.
using System;
using System.Collections;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            Path = pathname;
        }

        public string Path { get; private set; }

        public string AbsolutePath
        {
            get { return System.IO.Path.GetFullPath(Path); }
        }

        public override string ToString()
        {
            return Path;
        }
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException()
        {
        }

        internal IOException(string message) : base(message)
        {
        }
    }
}

namespace Java.Net
{
    /// <summary>The only interface is wlan0, with a fixed made-up hardware address.</summary>
    public sealed class NetworkInterface : Java.Lang.Object
    {
        static readonly byte[] s_Wlan0Address = { 0x02, 0x00, 0x5E, 0x10, 0x20, 0x30 };

        NetworkInterface(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public static Java.Util.IEnumeration NetworkInterfaces
        {
            get { return new Java.Util.Enumeration(new object[] { new NetworkInterface("wlan0") }); }
        }

        public byte[] GetHardwareAddress()
        {
            return (byte[])s_Wlan0Address.Clone();
        }
    }
}

namespace Java.Nio
{
    public sealed class ByteBuffer : Java.Lang.Object
    {
        int m_Position;

        ByteBuffer(byte[] array)
        {
            Array = array;
        }

        internal byte[] Array { get; private set; }

        public static ByteBuffer Wrap(byte[] array)
        {
            return new ByteBuffer(array);
        }

        public int Position()
        {
            return m_Position;
        }

        internal void Advance(int count)
        {
            m_Position += count;
        }
    }
}

namespace Java.Util
{
    public interface IEnumeration
    {
        bool HasMoreElements { get; }

        object NextElement();
    }

    internal sealed class Enumeration : IEnumeration
    {
        readonly object[] m_Items;
        int m_Next;

        public Enumeration(object[] items)
        {
            m_Items = items;
        }

        public bool HasMoreElements
        {
            get { return m_Next < m_Items.Length; }
        }

        public object NextElement()
        {
            return m_Items[m_Next++];
        }
    }

    public static class Collections
    {
        public static IList List(IEnumeration e)
        {
            var list = new ArrayList();
            while (e.HasMoreElements)
            {
                list.Add(e.NextElement());
            }
            return list;
        }
    }

    public sealed class UUID : Java.Lang.Object
    {
        readonly Guid m_Value;

        UUID(Guid value)
        {
            m_Value = value;
        }

        public static UUID FromString(string name)
        {
            return new UUID(Guid.Parse(name));
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}

namespace Java.Util.Jar
{
    /// <summary>Named by a <c>using static</c> of the first commit; nothing of it is used.</summary>
    public class Attributes : Java.Lang.Object
    {
    }
}

namespace Java.Interop
{
    /// <summary>Marks the static method that hands out a Parcelable's creator.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportFieldAttribute : Attribute
    {
        public ExportFieldAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}

namespace Java.Security
{
    // Named by a using directive of the first commit; nothing of it is used.
    internal static class NamespaceMarker
    {
    }
}

namespace Java.Security.Cert
{
    // Named by a using directive of the first commit; nothing of it is used.
    internal static class NamespaceMarker
    {
    }
}

namespace Javax.Xml.Parsers
{
    // Named by a using directive of the first commit; nothing of it is used.
    internal static class NamespaceMarker
    {
    }
}
