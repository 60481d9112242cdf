// Stand-in for the Brimeto SDK core (Brimeto.Ssi root types), which can't be had: written from the
// callers in the Brimeto.Ssi.* projects and ObveDex.Mobile, with only the members they use.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Connection;

namespace Brimeto.Ssi
{
    /// <summary>
    /// The base of the stand-in's named kinds (interface, calibration, service-info types...): two are equal when their
    /// class and name are, so a kind made anew matches the one a feature reports.
    /// </summary>
    public abstract class NamedType : IEquatable<NamedType>
    {
        protected NamedType(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool Equals(NamedType other)
        {
            return other is not null && other.GetType() == GetType() && other.Name == Name;
        }

        public override bool Equals(object obj) => Equals(obj as NamedType);

        public override int GetHashCode() => HashCode.Combine(GetType(), Name);

        public override string ToString() => Name;

        public static bool operator ==(NamedType left, NamedType right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(NamedType left, NamedType right) => !(left == right);
    }

    /// <summary>Names a feature interface of a sensor.</summary>
    public class InterfaceType : NamedType
    {
        protected InterfaceType(string name) : base(name)
        {
        }
    }

    /// <summary>The interface type of the feature interface <typeparamref name="T"/>.</summary>
    public class InterfaceType<T> : InterfaceType where T : ISsiInterface
    {
        public InterfaceType(string name) : base(name)
        {
        }
    }

    /// <summary>A feature interface of a sensor.</summary>
    public interface ISsiInterface
    {
        InterfaceType InterfaceType { get; }
    }

    /// <summary>An instrument: its connection and its feature interfaces.</summary>
    public interface ISensor : IDisposable, ISsiInterfaceProvider
    {
        event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        ConnectionState ConnectionState { get; }

        ConnectionSettings ConnectionSettings { get; }

        T GetInterface<T>(InterfaceType<T> interfaceType) where T : class, ISsiInterface;

        IEnumerable<InterfaceType> ListSupportedInterfaceTypes();

        IEnumerable<InterfaceType> ListLicensedInterfaceTypes();

        IEnumerable<ConnectionType> ListSupportedConnectionTypes();

        IEnumerable<ConnectionParameterType> ListSupportedConnectionParameterTypes(ConnectionType connectionType);

        IEnumerable<DisconnectMode> ListSupportedDisconnectModes();

        bool IsSupported(ConnectionType connectionType);

        IConnectionParameter CreateConnectionParameter(ConnectionParameterType connectionParameterType);

        void Connect(ConnectionSettings connectionSettings);

        IAsyncResult BeginConnect(ConnectionSettings connectionSettings, AsyncCallback callback);

        IAsyncResult BeginConnect(ConnectionSettings connectionSettings, AsyncCallback callback, object state);

        void EndConnect(IAsyncResult asyncResult);

        void CancelConnect();

        void Disconnect();

        void Disconnect(DisconnectMode disconnectMode);
    }

    /// <summary>What a driver tells about itself.</summary>
    public interface IDriverInformation
    {
        Guid UniqueId { get; }

        string DisplayName { get; }

        string Version { get; }

        string Copyright { get; }

        /// <summary>The name of the licence the driver needs.</summary>
        string LicenseName { get; }
    }

    /// <summary>The application's licence, handed to each driver it loads.</summary>
    public interface IApplicationLicense
    {
    }

    /// <summary>A horizontal and a vertical angle, in radians.</summary>
    public class SphericalAngles : IComparable<SphericalAngles>, IEquatable<SphericalAngles>
    {
        public SphericalAngles(double horizontalAngle, double verticalAngle)
        {
            HorizontalAngle = horizontalAngle;
            VerticalAngle = verticalAngle;
        }

        public double HorizontalAngle { get; }

        public double VerticalAngle { get; }

        /// <summary>True when either angle is not a number, that is when no angles were read.</summary>
        public bool IsEmpty => double.IsNaN(HorizontalAngle) || double.IsNaN(VerticalAngle);

        /// <summary>The angles moved by the given offsets.</summary>
        public static SphericalAngles Add(SphericalAngles angles, double horizontalOffset, double verticalOffset)
        {
            if (angles == null)
                throw new ArgumentNullException(nameof(angles));
            return new SphericalAngles(angles.HorizontalAngle + horizontalOffset, angles.VerticalAngle + verticalOffset);
        }

        /// <summary>Orders by the horizontal angle, then by the vertical angle.</summary>
        public int CompareTo(SphericalAngles other)
        {
            if (other == null)
                return 1;
            int byHorizontal = HorizontalAngle.CompareTo(other.HorizontalAngle);
            return byHorizontal != 0 ? byHorizontal : VerticalAngle.CompareTo(other.VerticalAngle);
        }

        public bool Equals(SphericalAngles other)
        {
            return other != null && HorizontalAngle.Equals(other.HorizontalAngle) && VerticalAngle.Equals(other.VerticalAngle);
        }

        public override bool Equals(object obj) => Equals(obj as SphericalAngles);

        public override int GetHashCode() => HashCode.Combine(HorizontalAngle, VerticalAngle);

        public override string ToString() => $"Hz {HorizontalAngle} V {VerticalAngle}";
    }

    /// <summary>The base of the SDK's exceptions; carries the instrument's error code where there is one.</summary>
    public class SsiException : Exception
    {
        public SsiException()
        {
        }

        public SsiException(string message) : base(message)
        {
        }

        public SsiException(string message, int errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }

        public SsiException(string message, int errorCode, Exception innerException) : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    public class DriverException : SsiException
    {
    }

    public class SensorException : SsiException
    {
    }

    public class NotConnectedException : SsiException
    {
        public NotConnectedException() : base("The sensor is not connected.")
        {
        }
    }

    public class OperationCanceledException : SsiException
    {
        public OperationCanceledException(string message) : base(message)
        {
        }
    }

    public class OperationTimeoutException : SsiException
    {
    }

    public class SensorBusyException : SsiException
    {
        public SensorBusyException() : base("The sensor is busy.")
        {
        }

        public SensorBusyException(string message) : base(message)
        {
        }
    }

    public class NotSupportedModeException : SsiException
    {
        public NotSupportedModeException(string message) : base(message)
        {
        }
    }

    public class OperationNotSupportedException : SsiException
    {
        public OperationNotSupportedException(string message) : base(message)
        {
        }
    }
}
