using System.Collections.Generic;
using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
    internal class SimulatedTargetProvider : SsiTargetsBase
    {
        private readonly MockSensor _sensor;
        private ITarget _target = new DefaultPrismTarget();
        private int counter;
        public SimulatedTargetProvider(MockSensor sensor)
        {
            _sensor = sensor;

            _sensor.Simulator.TimerTicks += Timer_Tick;
        }
        
        public override IEnumerable<TargetType> ListSupportedTargetTypes()
        {
            yield return TargetType.DirectReflex;
            yield return TargetType.Prism;
            yield return TargetType.PrismAdvanced;
        }
        
        public override ITarget GetTarget()
        {
            return _target;
        }
        
        public override void SetTarget(ITarget target)
        {
            if (target == null)
            {
                throw new System.ArgumentNullException(nameof(target));
            }
            if (!IsTargetSupported(target))
            {
                throw new System.ArgumentException("Target not supported", nameof(target));
            }
            // An advanced prism always starts unlocked when set, so a searching target has to wait
            // out the tick delay (the simulator's 500 ms instrument tick) before it reports a lock.
            if (target is DefaultPrismAdvancedTarget)
            {
                (target as DefaultPrismAdvancedTarget)?.SetState(TargetState.Unlocked);
            }
            // Sensor errors are raised before the delay and the change, so a failing sensor leaves
            // the current target untouched.
            _sensor.ThrowSensorErrors();
            MockSimulatorBase.WaitTimeOut(500);

            OnTargetChanged(target);
        }
        
        public override ITarget CreateTarget(TargetType targetType)
        {
            if (!IsSupported(targetType))
            {
                throw new System.ArgumentException("Given target type is not supported");
            }
            if (!IsSupported(targetType))
            {
                throw new System.ArgumentException("Target type is not supported.", nameof(targetType));
            }

            switch (targetType)
            {
                case TargetType.DirectReflex:
                    return new DefaultDirectReflexTarget();
                case TargetType.Prism:
                    return new DefaultPrismTarget();
                case TargetType.PrismAdvanced:
                    return new DefaultPrismAdvancedTarget(new[]
                    {
                        WorkingMode.Fine,
                        WorkingMode.Tracking,
                        WorkingMode.Searching,
                    }, WorkingMode.Fine);
                default:
                    throw new System.ArgumentException("Unhandled target type found.", "Target type");
            }
        }
        protected override void OnTargetChanged(ITarget newTarget)
        {
            // Resetting here restarts the simulated search delay for every new target, including
            // the re-report made when a lock is applied.
            counter = 0;
            // The stored target is replaced before the base notification, so handlers of that
            // notification see the new target through GetTarget.
            _target = newTarget;
            base.OnTargetChanged(newTarget);
        }

        /// <summary>
        /// Locks the given advanced prism target and reports it as the new target.
        /// </summary>
        /// <param name="target">The advanced prism target.</param>
        public void ApplyTargetState(object target)
        {
            // Throws InvalidCastException for anything that is not a DefaultPrismAdvancedTarget.
            var advancedTarget = (DefaultPrismAdvancedTarget)target;
            advancedTarget.SetState(TargetState.Locked);
            OnTargetChanged(advancedTarget);
        }

        /// <summary>
        /// Event handler for simulator tick cycles that simulates locking onto a searched target after a few ticks
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments</param>
        private void Timer_Tick(object sender, System.EventArgs e)
        {
            // Counts only while the active target is an advanced prism in Searching mode; any
            // other target or mode leaves the counter where it is.
            if (_target is IPrismAdvancedTarget && (_target as IPrismAdvancedTarget).WorkingMode == WorkingMode.Searching)
            {
                counter++;
                // Locks exactly on the third searching tick after the last target change; a target
                // that is already locked, or a count past 3, never triggers again until
                // OnTargetChanged resets the counter.
                if ((_target as IPrismAdvancedTarget).State == TargetState.Unlocked && counter == 3)
                {
                    ApplyTargetState(_target);
                }
            }
        }

        /// <summary>
        /// Determines whether [is target supported] [the specified target].
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        ///   <c>true</c> if [is target supported] [the specified target]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsTargetSupported(ITarget target)
        {
            // Matching is by exact runtime type, so subclasses of the default targets are
            // rejected.
            if (target.GetType() != typeof(DefaultDirectReflexTarget) && 
                target.GetType() != typeof(DefaultPrismTarget) && 
                target.GetType() != typeof(DefaultPrismAdvancedTarget))
                return false;

            return true;
        }
    }
}
