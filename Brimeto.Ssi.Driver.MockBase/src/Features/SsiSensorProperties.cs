using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon.Interfaces.SensorProperties;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.SensorProperties;

namespace Brimeto.Ssi.Driver.MockBase.Features
{
    /// <summary>
    /// Implement the Brimeto.Ssi.Interfaces.ISensorProperties.
    /// </summary>
    public class SsiSensorProperties : SsiSensorPropertiesBase
    {
        /// <summary>
        /// The Mock sensor.
        /// </summary>
        private readonly MockSensorBase _sensor;

        /// <summary>
        /// Initializes a new instance of the <see cref="SsiSensorProperties"/> class.
        /// </summary>
        /// <param name="sensor">
        /// The Mock sensor.
        /// </param>
        public SsiSensorProperties(MockSensorBase sensor)
        {
            _sensor = sensor;
        }

        /// <summary>
        /// Gets all sensor properties
        /// </summary>
        protected override IEnumerable<ISensorProperty> Properties
        {
            get
            {
                // Because this is an iterator, errors are raised only when enumeration starts, not
                // when the property is read.
                _sensor.ThrowSensorErrors(true);

                // The four identity values are fixed, so every enumeration yields the same name,
                // model, serial number and firmware in this order.
                yield return new SensorNameProperty { Value = "Mock" };
                yield return new SensorModelProperty { Value = "001" };
                yield return new SensorSerialNumberProperty { Value = "0815" };
                yield return new SensorFirmwareProperty { Value = "4711" };
            }
        }
    }
}
