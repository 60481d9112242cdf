using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
   /// <summary>
   /// Container object encapsulating list of observations.
   /// </summary>
   public class ObservationContainer : IObservationContainer
   {
      private readonly List<IObservation> _observations;

      /// <summary>
      /// Initializes a new instance of the <see cref="ObservationContainer"/> class.
      /// </summary>
      /// <param name="observations">List of observations.</param>
      public ObservationContainer(IEnumerable<IObservation> observations)
      {
         // A copy of the input is taken, so later changes to the caller's sequence do not affect
         // the container. A null sequence makes the List constructor throw ArgumentNullException.
         _observations = new List<IObservation>(observations);
      }

      #region IObservationContainer Members

      /// <summary>
      /// Returns an observation from the container.
      /// </summary>
      /// <typeparam name="T">Type of the observation to be returned.</typeparam>
      /// <returns><value>null</value> if no matching observation is in the container; otherwise the
      /// observation asked for.</returns>
      public T GetObservation<T> () where T : IObservation
      {
         // The first match in insertion order is returned, so when several observations fit T,
         // such as a base type or interface shared by subtypes, the earlier one wins.
         foreach (IObservation observation in _observations)
         {
            if (observation is T)
            {
               return (T) observation;
            }
         }
         // For interface or class types this is null, as documented. A null entry never matches
         // because "is" is false for null.
         return default(T);
      }

      /// <summary>
      /// Returns a value indicating whether the container has the specified observation or not.
      /// Note: This is a convenience method equivalent to <see cref="GetObservation{T}"/> but
      /// only returning if the observation exists inside the container.
      /// </summary>
      /// <typeparam name="T">Type of the observation to be checked.</typeparam>
      /// <returns>Returns value indicating whether the observation exists or not.</returns>
      public bool HasObservation<T> () where T : IObservation
      {
         // Gives the same answer as checking GetObservation for non-null, since OfType also skips
         // null entries.
         return _observations.OfType<T>().Any();
      }

      /// <summary>
      /// Gets the number of observations in the container. This can be used to iterate over
      /// the observations if necessary. It is recommended to use <see cref="GetObservation{T}"/>
      /// instead. This property is useful for string representations.
      /// </summary>
      public int Count
      {
         get { return _observations.Count; }
      }

      #endregion
   }
}
