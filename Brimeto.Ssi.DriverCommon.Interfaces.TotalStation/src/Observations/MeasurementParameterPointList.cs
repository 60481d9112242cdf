using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.Utilities.Point;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
   /// <summary>
   /// Structure encapsulating a point list as a measurement parameter.
   /// </summary>
   public class MeasurementParameterPointList : IMeasurementParameterPointList
   {
      /// <summary>
      /// Holds whatever collection the caller assigns, without copying it, so later changes to that
      /// collection are visible through PointList. It is null until it is set.
      /// </summary>
      private ICollection<Spherical3DPoint> _pointList;

      #region IMeasurementParameter Members

      /// <summary>
      /// Gets the type of the parameter.
      /// </summary>
      /// <returns>Returns the type of the parameter.</returns>
      public MeasurementParameterType Type
      {
         get { return MeasurementParameterType.PointList; }
      }

      #endregion

      /// <summary>
      /// Gets and sets the point list.
      /// </summary>
      public virtual ICollection<Spherical3DPoint> PointList
      {
         get
         {
            return _pointList;
         }
         set
         {
            // Null is accepted here and no validation is done.
            _pointList = value;
         }
      }
   }
}
