using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.TotalStation.TargetAiming
{
    /// <summary>
    /// Proposed new extended ISsiTargetAiming interface with support for setting and getting of parameters of derived interfaces.
    /// </summary>
    public interface ISsiTargetAimingBeta : ISsiInterface
    {

        /// <summary>
        /// Returns a list of supported parameter types.
        /// </summary>
        /// <returns>A list of <see cref="TargetAimingParameterType"/> elements.</returns>
        IEnumerable<TargetAimingParameterType> ListSupportedParameterTypes();

        /// <summary>
        /// Returns true if the given type is supported, false if not.
        /// </summary>
        /// <param name="type">The parameter to probe.</param>
        /// <returns>True if supported.</returns>
        bool IsSupported(TargetAimingParameterType type);

        /// <summary>
        /// Creates a parameter of the given type or throws a <see cref="NotSupportedException"/> if the given type is not supported. The parameter will not be set-
        /// </summary>
        /// <param name="parameterType">The <see cref="TargetAimingParameterType"/> of the new instance.</param>
        /// <returns>A <see cref="ITargetAimingParameter"/>-Object.</returns>
        ITargetAimingParameter CreateParameter(TargetAimingParameterType parameterType);
        
        /// <summary>
        /// Uses the given <see cref="ITargetAimingParameter"/>-element to activate the underlying parameters on the instrument. 
        /// </summary>
        /// <param name="parameter"></param>
        void SetTargetAimingParameter(ITargetAimingParameter parameter);

        /// <summary>
        /// Coroutine method for setting a parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="callback"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        IAsyncResult BeginSetTargetAimingParameter(ITargetAimingParameter parameter, AsyncCallback callback, object state);

        /// <summary>
        /// Coroutine method for setting a parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IAsyncResult BeginSetTargetAimingParameter(ITargetAimingParameter parameter, AsyncCallback callback);

        /// <summary>
        /// Coroutine method for setting a parameter.
        /// </summary>
        /// <param name="asyncResult"></param>
        void EndSetTargetAimingParameter(IAsyncResult asyncResult);

        /// <summary>
        /// Get the current settings for the given parameter.
        /// </summary>
        /// <param name="parameter">The parameter type, which should be read.</param>
        /// <returns>Returns the current settings or a <see cref="NotSupportedException"/> is thrown.</returns>
        ITargetAimingParameter GetTargetAimingParameter(TargetAimingParameterType parameter);

        /// <summary>
        /// Coroutine method for getting a parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="callback"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        IAsyncResult BeginGetTargetAimingParameter(TargetAimingParameterType parameter, AsyncCallback callback,
                                        object state);

        /// <summary>
        /// Coroutine method for getting a parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IAsyncResult BeginGetTargetAimingParameter(TargetAimingParameterType parameter, AsyncCallback callback);

        /// <summary>
        /// Coroutine method for getting a parameter.
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        ITargetAimingParameter EndGetTargetAimingParameter(IAsyncResult asyncResult);
    }
}
