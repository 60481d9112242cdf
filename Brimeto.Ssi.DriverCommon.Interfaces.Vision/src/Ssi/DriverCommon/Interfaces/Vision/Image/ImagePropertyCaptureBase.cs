/*
 * Capture record that stamps its UTC creation time and holds a list of imaging properties. Callers
 * can test for or look up a property by its ImagingPropertyType. Derived classes can add or remove
 * properties, and may override the reported capture type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Property;


namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Image
{
	public abstract class ImagePropertyCaptureBase : IImagePropertyCapture
	{
		List<IImagingProperty> _properties = new List<IImagingProperty>();

		public DateTime TimeStamp { get; private set; }

		protected ImagePropertyCaptureBase(IEnumerable<IImagingProperty> cameraProperties)
		{
			TimeStamp = DateTime.UtcNow;
			// OfType drops null entries; a null sequence makes OfType throw ArgumentNullException.
			_properties.AddRange(cameraProperties.OfType<IImagingProperty>());
		}

		/// <summary>
		/// No duplicate check; a second property of the same type makes GetProperty throw.
		/// </summary>
		protected void AddProperty(IImagingProperty cameraImageProperty)
		{
			_properties.Add(cameraImageProperty);
		}

		protected void RemoveProperty(IImagingProperty cameraImageProperty)
		{
			// Removes only the first equal entry, and does nothing if none matches.
			_properties.Remove(cameraImageProperty);
		}

		public bool HasProperty(ImagingPropertyType type)
		{
			return _properties.Any(p => p.ImagingPropertyType == type);
		}

		public bool HasProperty<TCameraImageProperty>(ImagingPropertyType<TCameraImageProperty> type) where TCameraImageProperty : IImagingProperty
		{
			return _properties.Any(p => p.ImagingPropertyType == type);
		}

		/// <summary>
		/// Returns null when no property has the type, and throws InvalidOperationException when
		/// more than one does.
		/// </summary>
		public IImagingProperty GetProperty(ImagingPropertyType type)
		{
			return _properties.SingleOrDefault(p => p.ImagingPropertyType == type);
		}

		public TCameraImageProperty GetProperty<TCameraImageProperty>(ImagingPropertyType<TCameraImageProperty> type)
			where TCameraImageProperty : class, IImagingProperty
		{
			// The as cast yields null if the stored property is not a TCameraImageProperty.
			return _properties.SingleOrDefault(p => p.ImagingPropertyType == type) as TCameraImageProperty;
		}

		/// <summary>
		/// Virtual so capture subclasses such as ImageCaptureBase can report their own type.
		/// </summary>
		public virtual CaptureType CaptureType { get { return CaptureType.PropertiesOnly; } }
	}
}
