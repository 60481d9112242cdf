/*
 * Simulates a total station's target search against the mock sensor's shared simulator and target
 * provider. Callers can ask which targets and parameter types are supported, build a default
 * parameter with CreateParameter, then pass it to Search, which blocks with fixed waits while the
 * simulator runs. Search validates the configured target, maps the simulator's result string to an
 * exception, and keeps SearchState at Searching only while a search runs. CancelSearch stops the
 * same simulator, so a search running on another thread can end with the canceled result.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
    /// <summary>
    /// Mock object for the Search functions.
    /// </summary>
    internal class MockSearch : SsiSearchBase
    {
        #region Fields

        /// <summary>
        /// The MockSensor.
        /// </summary>
        private readonly MockSensor mockSensor;

        #endregion
        
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DriverInfo.MockSearch"/> class.
        /// </summary>
        /// <param name="sensor">The <see cref="T:Brimeto.Ssi.Driver.MockTotalStation.MockSensor"/>.</param>
        public MockSearch(MockSensor sensor)
        {
            // The sensor supplies the error checks, the simulator and the target provider used by
            // every method here.
            mockSensor = sensor;
        }
        
        #endregion
        
        #region Internal methods

        /// <summary>
        /// Determines whether is target supported.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>true if ist supported; otherwise false.</returns>
        public override bool IsTargetSupported(ITarget target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            // Only prism targets with a WorkingMode other than NotSpecified count as supported;
            // any other target type returns false rather than throwing.
            var prismTarget = target as IPrismAdvancedTarget;
            return prismTarget != null && prismTarget.WorkingMode != WorkingMode.NotSpecified;
        }

        /// <summary>
        /// Lists the supported parameter types.
        /// </summary>
        /// <returns>The supported parameter types.</returns>
        public override IEnumerable<SearchParameterType> ListSupportedParameterTypes()
        {
            // Yielded lazily in this order; these two are the only types CreateParameter and
            // Search handle.
            yield return SearchParameterType.HorizontalAngle;
            yield return SearchParameterType.RelativeAngles;
        }

        /// <summary>
        /// Creates the parameter.
        /// </summary>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <returns>The search parameter.</returns>
        /// <exception cref="T:System.ArgumentException">
        /// Thrown when unsupported parameter was given.
        /// </exception>
        public override ISearchParameter CreateParameter(SearchParameterType parameterType)
        {
            // The base-class check runs first, so an unsupported type fails here with the
            // parameter name set.
            if (!IsSupported(parameterType))
            {
                throw new ArgumentException("Parameter Type is not supported.", "parameterType");
            }

            switch (parameterType)
            {
                case SearchParameterType.RelativeAngles:
                    // Each angle is 360 converted to radians: 360 * (π / 180) = 2π, about 6.283,
                    // so both ranges run from 0 to a full turn.
                    return new SearchParameterRelativeAngles(
                        0,
                        Convert.ToInt32(360)*(Math.PI/180),
                        0,
                        Convert.ToInt32(360)*(Math.PI/180));
                case SearchParameterType.HorizontalAngle:
                    return new SearchParameterHorizontalAngle(
                        0,
                        Convert.ToInt32(360)*(Math.PI/180));
            }

            // Reached only if a type passes IsSupported but matches neither case above.
            throw new ArgumentException(
                "Unsupported parameter type. Use ListSupportedParameterTypes to see which are supported.");
        }

        /// <summary>
        /// Searches with the specified parameter.
        /// </summary>
        /// <param name="parameter">The <see cref="T:Brimeto.Ssi.Interfaces.TotalStation.Search.ISearchParameter"/>.</param>
        public override void Search(ISearchParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            var mockSimulator = mockSensor.Simulator;
            // The simulator's search is reset before the sensor error check, so it is reset even
            // when that check throws.
            mockSimulator.ResetSearch();

            mockSensor.ThrowSensorErrors();

            // A parameter whose Type is neither of these two falls through and the method returns
            // without searching.
            if (parameter.Type == SearchParameterType.HorizontalAngle)
            {
                try
                {
                    // Set inside the try so that the finally block returns the state to Idle on
                    // every exit, including the exceptions below.
                    SearchState = SearchState.Searching;
                    var horizontalParameter = parameter as SearchParameterHorizontalAngle;
                    if (horizontalParameter == null)
                    {
                        throw new ArgumentException("Unsupported search parameter found.", "parameter");
                    }

                    // The cast assumes the sensor's target interface is a SimulatedTargetProvider;
                    // any other implementation throws InvalidCastException.
                    var targets = (SimulatedTargetProvider)mockSensor.GetInterface<ISsiTargets>(InterfaceTypeTotalStation.Target);
                    var target = targets.GetTarget();
                    if (target == null)
                    {
                        throw new NoTargetConfiguredException();
                    }
                    // Direct reflex targets are rejected before the prism check, both with
                    // WorkingModeException.
                    if (target is IDirectReflexTarget)
                    {
                        throw new WorkingModeException();
                    }
                    var prismTarget = target as IPrismAdvancedTarget;
                    // Same rule as IsTargetSupported: a prism target with a specified working mode
                    // is required.
                    if (prismTarget == null || prismTarget.WorkingMode == WorkingMode.NotSpecified)
                    {
                        throw new WorkingModeException();
                    }

                    // The 1500 ms wait runs before the simulator search and the 100 ms wait after
                    // it.
                    MockSimulatorBase.WaitTimeOut(1500);
                    var result = mockSensor.Simulator.SearchHorizontal(horizontalParameter);
                    // The target state is applied before the result is checked, so it is applied
                    // even when the search was canceled or found nothing.
                    if (target is DefaultPrismAdvancedTarget)
                    {
                        targets.ApplyTargetState(target);
                    }
                    // The simulator reports its outcome as text; these two exact strings become
                    // exceptions and any other result counts as success.
                    if (result == "Search canceled")
                    {
                        throw new Brimeto.Ssi.OperationCanceledException(result);
                    }
                    if (result == "Target not found")
                    {
                        throw new NoTargetException(result);
                    }
                    MockSimulatorBase.WaitTimeOut(100);
                }
                finally
                {
                    // Runs whether the search succeeded or threw.
                    SearchState = SearchState.Idle;
                }
            }
            else if (parameter.Type == SearchParameterType.RelativeAngles)
            {
                // Same sequence as the horizontal branch, but calls the simulator's Search with
                // the relative-angle parameter.
                try
                {
                    SearchState = SearchState.Searching;
                    var relativeParameter = parameter as SearchParameterRelativeAngles;
                    if (relativeParameter == null)
                    {
                        throw new ArgumentException("Unsupported search parameter found.", "parameter");
                    }

                    var targets = (SimulatedTargetProvider)mockSensor.GetInterface<ISsiTargets>(InterfaceTypeTotalStation.Target);
                    var target = targets.GetTarget();
                    if (target == null)
                    {
                        throw new NoTargetConfiguredException();
                    }
                    if (target is IDirectReflexTarget)
                    {
                        throw new WorkingModeException();
                    }
                    var prismTarget = target as IPrismAdvancedTarget;
                    if (prismTarget == null || prismTarget.WorkingMode == WorkingMode.NotSpecified)
                    {
                        throw new WorkingModeException();
                    }

                    MockSimulatorBase.WaitTimeOut(1500);
                    // The relative-angle parameter goes to Search, whereas the horizontal branch
                    // calls SearchHorizontal.
                    var result = mockSensor.Simulator.Search(relativeParameter);
                    if (target is DefaultPrismAdvancedTarget)
                    {
                        targets.ApplyTargetState(target);
                    }
                    if (result == "Search canceled")
                    {
                        throw new Brimeto.Ssi.OperationCanceledException(result);
                    }
                    if (result == "Target not found")
                    {
                        throw new NoTargetException(result);
                    }
                    MockSimulatorBase.WaitTimeOut(100);
                }
                finally
                {
                    SearchState = SearchState.Idle;
                }
            }
        }
        

        /// <summary>
        /// Cancels the search.
        /// </summary>
        public override void CancelSearch()
        {
            // Sensor errors are checked before the simulator is stopped, so an error here leaves a
            // running search untouched.
            mockSensor.ThrowSensorErrors(true);
            mockSensor.Simulator.StopSearch();

        }
        #endregion
    }
}
