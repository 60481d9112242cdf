/*
 * Declares the abstract step containers for each total-station calibration procedure. Each class
 * pairs an override of Type, which returns one of the shared static entries on
 * CalibrationTypeTotalStation, with a set of step properties. Each property is typed by the step
 * interface that fits that step: automatic, manual, result or plain. The properties only hold step
 * objects: getters are public and setters protected, so a concrete subclass must assign every step
 * before callers read it, and an unassigned step reads as null. Step numbers in the property names
 * give the order a caller walks through; nothing here runs or checks that order.
 */
using System;
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.Interfaces.TotalStation.Calibration
{
    #region Calibration.CompensatorCalibration

    /// <summary>
    /// Holds a single automatic step and no manual or result step, so any outcome of the
    /// compensator run has to come through that one step object.
    /// </summary>
    public abstract class CompensatorCalibration : CalibrationContainer
    {
        /// <summary>
        /// The type identifier of this calibration container
        /// </summary>
        public override CalibrationType Type
        {
            get
            {
                // Returns the same static instance on every call, so a caller can match a
                // container against CalibrationTypeTotalStation.Compensator without building a new
                // type object.
                return CalibrationTypeTotalStation.Compensator;
            }
        }

        /// <summary>
        /// Stays null until a subclass assigns it through the protected setter; no constructor here
        /// fills it in.
        /// </summary>
        private ICalibrationStepAutomatic _step1Calibrate;
        public ICalibrationStepAutomatic Step1Calibrate
        {
            get
            {
                return _step1Calibrate;
            }

            protected set
            {
                _step1Calibrate = value;
            }
        }
    }

    #endregion

    #region Calibration.AutolockCalibration

    /// <summary>
    /// Walks a two-face measurement. Steps 1 and 4 aim at the target, steps 2, 3 and 5 are
    /// automatic, and step 6 is the result step that comes after both faces are measured.
    /// </summary>
    public abstract class AutolockCalibration : CalibrationContainer
    {
        public override CalibrationType Type
        {
            get
            {
                return CalibrationTypeTotalStation.Autolock;
            }
        }

        /// <summary>
        /// Typed as the general ICalibrationStep rather than ICalibrationStepManual, so callers see
        /// only the base step members here unless they cast.
        /// </summary>
        private ICalibrationStep _step1AimToTarget;
        public ICalibrationStep Step1AimToTarget
        {
            get
            {
                return _step1AimToTarget;
            }

            protected set
            {
                _step1AimToTarget = value;
            }
        }

        /// <summary>
        /// First of the two automatic measurements; step 5 is its counterpart on the other face.
        /// </summary>
        private ICalibrationStepAutomatic _step2MeasureOnFace1;
        public ICalibrationStepAutomatic Step2MeasureOnFace1
        {
            get
            {
                return _step2MeasureOnFace1;
            }

            protected set
            {
                _step2MeasureOnFace1 = value;
            }
        }

        /// <summary>
        /// Sits between the two measurements, so step 4 repeats the aiming of step 1 after the face
        /// has changed.
        /// </summary>
        private ICalibrationStepAutomatic _step3ChangeFace;
        public ICalibrationStepAutomatic Step3ChangeFace
        {
            get
            {
                return _step3ChangeFace;
            }

            protected set
            {
                _step3ChangeFace = value;
            }
        }

        /// <summary>
        /// Same plain step type as step 1; the container does not require that both refer to
        /// different objects.
        /// </summary>
        private ICalibrationStep _step4AimToTarget;
        public ICalibrationStep Step4AimToTarget
        {
            get
            {
                return _step4AimToTarget;
            }

            protected set
            {
                _step4AimToTarget = value;
            }
        }

        private ICalibrationStepAutomatic _step5MeasureOnFace2;
        public ICalibrationStepAutomatic Step5MeasureOnFace2
        {
            get
            {
                return _step5MeasureOnFace2;
            }

            protected set
            {
                _step5MeasureOnFace2 = value;
            }
        }

        /// <summary>
        /// Read last in the sequence; if a subclass leaves it unassigned, a caller asking for the
        /// results gets null.
        /// </summary>
        private ICalibrationStepResult _step6Results;
        public ICalibrationStepResult Step6Results
        {
            get
            {
                return _step6Results;
            }

            protected set
            {
                _step6Results = value;
            }
        }
    }

    #endregion

    #region Calibration.AutolockCalibrationAutomatic

    /// <summary>
    /// Shorter variant of AutolockCalibration. It has one aim step, then a single automatic step in
    /// place of the face 1, change face and face 2 sequence, then the result step.
    /// </summary>
    public abstract class AutolockCalibrationAutomatic : CalibrationContainer
    {
        public override CalibrationType Type
        {
            get
            {
                // AutolockAutomatic and Autolock are separate static entries, but both are created
                // with the name "Autolock", so that name alone does not show which of the two
                // procedures a container belongs to.
                return CalibrationTypeTotalStation.AutolockAutomatic;
            }
        }

        private ICalibrationStep _step1AimToTarget;
        public ICalibrationStep Step1AimToTarget
        {
            get
            {
                return _step1AimToTarget;
            }

            protected set
            {
                _step1AimToTarget = value;
            }
        }

        /// <summary>
        /// Carries the whole automatic part of the procedure in one step object, where
        /// AutolockCalibration spreads it over steps 2, 3 and 5.
        /// </summary>
        private ICalibrationStepAutomatic _step2AutolockCalibration;
        public ICalibrationStepAutomatic Step2AutolockCalibration
        {
            get
            {
                return _step2AutolockCalibration;
            }

            protected set
            {
                _step2AutolockCalibration = value;
            }
        }

        private ICalibrationStepResult _step3Results;
        public ICalibrationStepResult Step3Results
        {
            get
            {
                return _step3Results;
            }

            protected set
            {
                _step3Results = value;
            }
        }
    }

    #endregion

    #region Calibration.CollimationErrorCalibration

    /// <summary>
    /// One manual measure loop followed by its result step.
    /// </summary>
    public abstract class CollimationErrorCalibration : CalibrationContainer
    {
        public override CalibrationType Type
        {
            get
            {
                return CalibrationTypeTotalStation.CollimationError;
            }
        }

        /// <summary>
        /// The loop is a single ICalibrationStepManual object; any repetition happens behind that
        /// interface, since this container keeps no counter or list of measurements.
        /// </summary>
        private ICalibrationStepManual _step1MeasureLoop;
        public ICalibrationStepManual Step1MeasureLoop
        {
            get
            {
                return _step1MeasureLoop;
            }

            protected set
            {
                _step1MeasureLoop = value;
            }
        }

        private ICalibrationStepResult _step2Results;
        public ICalibrationStepResult Step2Results
        {
            get
            {
                return _step2Results;
            }

            protected set
            {
                _step2Results = value;
            }
        }
    }

    #endregion

    #region Calibration.CollimationAndTrunnionAxisErrorCalibration

    /// <summary>
    /// Runs two measure-and-result rounds, steps 1 and 2 and then steps 4 and 5, joined by the
    /// manual step 3. Each round has its own loop and result properties, so the first round's
    /// result object stays reachable through Step2Results after the second round starts.
    /// </summary>
    public abstract class CollimationAndTrunnionAxisErrorCalibration : CalibrationContainer
    {
        public override CalibrationType Type
        {
            get
            {
                return CalibrationTypeTotalStation.CollimationAndTrunnionAxisError;
            }
        }

        /// <summary>
        /// Same step type as CollimationErrorCalibration.Step1MeasureLoop, but held in its own
        /// field; the two containers share no state.
        /// </summary>
        private ICalibrationStepManual _step1MeasureLoop;
        public ICalibrationStepManual Step1MeasureLoop
        {
            get
            {
                return _step1MeasureLoop;
            }

            protected set
            {
                _step1MeasureLoop = value;
            }
        }

        private ICalibrationStepResult _step2Results;
        public ICalibrationStepResult Step2Results
        {
            get
            {
                return _step2Results;
            }

            protected set
            {
                _step2Results = value;
            }
        }

        /// <summary>
        /// Manual step that separates the two rounds; it is typed like the measure loops, not as a
        /// result step.
        /// </summary>
        private ICalibrationStepManual _step3NextCalibration;
        public ICalibrationStepManual Step3NextCalibration
        {
            get
            {
                return _step3NextCalibration;
            }

            protected set
            {
                _step3NextCalibration = value;
            }
        }

        /// <summary>
        /// Second measure loop, kept in a separate field from step 1 so that both rounds can be
        /// assigned different step objects.
        /// </summary>
        private ICalibrationStepManual _step4MeasureLoop;
        public ICalibrationStepManual Step4MeasureLoop
        {
            get
            {
                return _step4MeasureLoop;
            }

            protected set
            {
                _step4MeasureLoop = value;
            }
        }

        private ICalibrationStepResult _step5Results;
        public ICalibrationStepResult Step5Results
        {
            get
            {
                return _step5Results;
            }

            protected set
            {
                _step5Results = value;
            }
        }
    }

    #endregion

    #region Calibration.GreenHighPowerLaserCalibration

    /// <summary>
    /// Holds eleven steps, numbered with two digits, which keeps them in order when sorted by name.
    /// Tilt calibration and initiation run automatically. Then three aim-and-measure rounds
    /// alternate faces: the red laser on face 1, the green laser on face 2, then the green laser on
    /// face 1, before the single result step.
    /// </summary>
    public abstract class GreenHighPowerLaserCalibration : CalibrationContainer
    {
        public override CalibrationType Type
        {
            get
            {
                return CalibrationTypeTotalStation.GreenHighPowerLaser;
            }
        }

        /// <summary>
        /// Automatic like step 2, and placed before any aiming, so both run before the first manual
        /// step.
        /// </summary>
        private ICalibrationStepAutomatic _step01CalibrateTilt;
        public ICalibrationStepAutomatic Step01CalibrateTilt
        {
            get
            {
                return _step01CalibrateTilt;
            }

            protected set
            {
                _step01CalibrateTilt = value;
            }
        }

        private ICalibrationStepAutomatic _step02Initiate;
        public ICalibrationStepAutomatic Step02Initiate
        {
            get
            {
                return _step02Initiate;
            }

            protected set
            {
                _step02Initiate = value;
            }
        }

        /// <summary>
        /// The three aim steps, 3, 6 and 9, are manual, and each one precedes an automatic
        /// measurement; steps 5 and 8 change face between the rounds.
        /// </summary>
        private ICalibrationStepManual _step03AimToTarget;
        public ICalibrationStepManual Step03AimToTarget
        {
            get
            {
                return _step03AimToTarget;
            }

            protected set
            {
                _step03AimToTarget = value;
            }
        }

        /// <summary>
        /// The only measurement of the red laser; the two later measurements both use the green
        /// laser, one on each face.
        /// </summary>
        private ICalibrationStepAutomatic _step04MeasureRedLaserOnFace1;
        public ICalibrationStepAutomatic Step04MeasureRedLaserOnFace1
        {
            get
            {
                return _step04MeasureRedLaserOnFace1;
            }

            protected set
            {
                _step04MeasureRedLaserOnFace1 = value;
            }
        }

        private ICalibrationStepAutomatic _step05ChangeToFace2;
        public ICalibrationStepAutomatic Step05ChangeToFace2
        {
            get
            {
                return _step05ChangeToFace2;
            }

            protected set
            {
                _step05ChangeToFace2 = value;
            }
        }

        private ICalibrationStepManual _step06AimToTarget;
        public ICalibrationStepManual Step06AimToTarget
        {
            get
            {
                return _step06AimToTarget;
            }

            protected set
            {
                _step06AimToTarget = value;
            }
        }

        /// <summary>
        /// Green laser measured on face 2 first; step 10 repeats it on face 1 after step 8 changes
        /// face back.
        /// </summary>
        private ICalibrationStepAutomatic _step07MeasureGreenLaserOnFace2;
        public ICalibrationStepAutomatic Step07MeasureGreenLaserOnFace2
        {
            get
            {
                return _step07MeasureGreenLaserOnFace2;
            }

            protected set
            {
                _step07MeasureGreenLaserOnFace2 = value;
            }
        }

        private ICalibrationStepAutomatic _step08ChangeToFace1;
        public ICalibrationStepAutomatic Step08ChangeToFace1
        {
            get
            {
                return _step08ChangeToFace1;
            }

            protected set
            {
                _step08ChangeToFace1 = value;
            }
        }

        private ICalibrationStepManual _step09AimToTarget;
        public ICalibrationStepManual Step09AimToTarget
        {
            get
            {
                return _step09AimToTarget;
            }

            protected set
            {
                _step09AimToTarget = value;
            }
        }

        private ICalibrationStepAutomatic _step10MeasureGreenLaserOnFace1;
        public ICalibrationStepAutomatic Step10MeasureGreenLaserOnFace1
        {
            get
            {
                return _step10MeasureGreenLaserOnFace1;
            }

            protected set
            {
                _step10MeasureGreenLaserOnFace1 = value;
            }
        }

        /// <summary>
        /// The only result step in this procedure, held after all three measurement steps.
        /// </summary>
        private ICalibrationStepResult _step11Results;
        public ICalibrationStepResult Step11Results
        {
            get
            {
                return _step11Results;
            }

            protected set
            {
                _step11Results = value;
            }
        }
    }

    #endregion

    #region Calibration.AutoFocusCalibration

    /// <summary>
    /// Same seven-step shape as LaserCalibration: a manual step, two automatic steps, a manual
    /// step, an automatic step, a result step, then an automatic apply step. Here the manual steps
    /// adjust focus instead of aiming.
    /// </summary>
    public abstract class AutoFocusCalibration : CalibrationContainer
    {
        /// <summary>
        /// The type identifier of this calibration container
        /// </summary>
        public override CalibrationType Type
        {
            get
            {
                return CalibrationTypeTotalStation.AutoFocus;
            }
        }

        /// <summary>
        /// Manual, so each face's measurement is preceded by a step the caller completes itself;
        /// step 4 is the face 2 counterpart.
        /// </summary>
        private ICalibrationStepManual _step1AdjustFocus;
        public ICalibrationStepManual Step1AdjustFocus
        {
            get
            {
                return _step1AdjustFocus;
            }

            protected set
            {
                _step1AdjustFocus = value;
            }
        }

        private ICalibrationStepAutomatic _step2MeasureOnFace1;
        public ICalibrationStepAutomatic Step2MeasureOnFace1
        {
            get
            {
                return _step2MeasureOnFace1;
            }

            protected set
            {
                _step2MeasureOnFace1 = value;
            }
        }

        private ICalibrationStepAutomatic _step3ChangeFace;
        public ICalibrationStepAutomatic Step3ChangeFace
        {
            get
            {
                return _step3ChangeFace;
            }

            protected set
            {
                _step3ChangeFace = value;
            }
        }

        private ICalibrationStepManual _step4AdjustFocus;
        public ICalibrationStepManual Step4AdjustFocus
        {
            get
            {
                return _step4AdjustFocus;
            }

            protected set
            {
                _step4AdjustFocus = value;
            }
        }

        private ICalibrationStepAutomatic _step5MeasureOnFace2;
        public ICalibrationStepAutomatic Step5MeasureOnFace2
        {
            get
            {
                return _step5MeasureOnFace2;
            }

            protected set
            {
                _step5MeasureOnFace2 = value;
            }
        }

        /// <summary>
        /// Named in the singular, unlike Step6Results in AutolockCalibration, so code handling both
        /// containers must use each exact property name.
        /// </summary>
        private ICalibrationStepResult _step6Result;
        public ICalibrationStepResult Step6Result
        {
            get
            {
                return _step6Result;
            }

            protected set
            {
                _step6Result = value;
            }
        }

        /// <summary>
        /// The container does not link this step to Step6Result; any hand-off of values between
        /// them happens in the step implementations or in the caller.
        /// </summary>
        private ICalibrationStepAutomatic _step7ApplyResults;
        public ICalibrationStepAutomatic Step7ApplyResults
        {
            get
            {
                return _step7ApplyResults;
            }

            protected set
            {
                _step7ApplyResults = value;
            }
        }
    }

    #endregion

    #region Calibration.AutolockReset

    /// <summary>
    /// One automatic step; unlike the other autolock containers, it has no aim, measurement or
    /// result step.
    /// </summary>
    public abstract class AutolockCalibrationReset : CalibrationContainer
    {
        /// <summary>
        /// The type identifier of this calibration container
        /// </summary>
        public override CalibrationType Type
        {
            get
            {
                return CalibrationTypeTotalStation.AutolockReset;
            }
        }

        /// <summary>
        /// The only step held, so a subclass that does not assign it leaves the container with
        /// nothing to run.
        /// </summary>
        private ICalibrationStepAutomatic _step1ResetCalibration;
        public ICalibrationStepAutomatic Step1ResetCalibration
        {
            get
            {
                return _step1ResetCalibration;
            }

            protected set
            {
                _step1ResetCalibration = value;
            }
        }
    }

    #endregion

    #region Calibration.LaserCalibration

    /// <summary>
    /// Aim steps 1 and 4 are typed ICalibrationStepManual here, while AutolockCalibration uses the
    /// general ICalibrationStep for the same positions.
    /// </summary>
    public abstract class LaserCalibration : CalibrationContainer
    {
        public override CalibrationType Type
        {
            get
            {
                // This class and the static field share the name LaserCalibration; in this member
                // access it resolves to the field on CalibrationTypeTotalStation.
                return CalibrationTypeTotalStation.LaserCalibration;
            }
        }

        private ICalibrationStepManual _step1AimToTarget;
        public ICalibrationStepManual Step1AimToTarget
        {
            get
            {
                return _step1AimToTarget;
            }

            protected set
            {
                _step1AimToTarget = value;
            }
        }

        private ICalibrationStepAutomatic _step2MeasureOnFace1;
        public ICalibrationStepAutomatic Step2MeasureOnFace1
        {
            get
            {
                return _step2MeasureOnFace1;
            }

            protected set
            {
                _step2MeasureOnFace1 = value;
            }
        }

        private ICalibrationStepAutomatic _step3ChangeFace;
        public ICalibrationStepAutomatic Step3ChangeFace
        {
            get
            {
                return _step3ChangeFace;
            }

            protected set
            {
                _step3ChangeFace = value;
            }
        }

        private ICalibrationStepManual _step4AimToTarget;
        public ICalibrationStepManual Step4AimToTarget
        {
            get
            {
                return _step4AimToTarget;
            }

            protected set
            {
                _step4AimToTarget = value;
            }
        }

        private ICalibrationStepAutomatic _step5MeasureOnFace2;
        public ICalibrationStepAutomatic Step5MeasureOnFace2
        {
            get
            {
                return _step5MeasureOnFace2;
            }

            protected set
            {
                _step5MeasureOnFace2 = value;
            }
        }

        /// <summary>
        /// The result is a separate step from the apply step that follows, so reading it does not
        /// by itself pass anything to step 7.
        /// </summary>
        private ICalibrationStepResult _step6Result;
        public ICalibrationStepResult Step6Result
        {
            get
            {
                return _step6Result;
            }

            protected set
            {
                _step6Result = value;
            }
        }

        private ICalibrationStepAutomatic _step7ApplyResults;
        public ICalibrationStepAutomatic Step7ApplyResults
        {
            get
            {
                return _step7ApplyResults;
            }

            protected set
            {
                _step7ApplyResults = value;
            }
        }
    }

    #endregion

    #region Calibration.FieldCalibrationAutomatic

    /// <summary>
    /// One automatic step covers the whole procedure; its Type entry is created with the name
    /// "Field Calibration".
    /// </summary>
    public abstract class FieldCalibrationAutomatic : CalibrationContainer
    {
        /// <summary>
        /// The type identifier of this calibration container
        /// </summary>
        public override CalibrationType Type
        {
            get
            {
                return CalibrationTypeTotalStation.FieldCalibrationAutomatic;
            }
        }

        /// <summary>
        /// Null until a subclass assigns it, like every step property in this file.
        /// </summary>
        private ICalibrationStepAutomatic _step1FieldCalibration;
        public ICalibrationStepAutomatic Step1FieldCalibration
        {
            get
            {
                return _step1FieldCalibration;
            }

            protected set
            {
                _step1FieldCalibration = value;
            }
        }
    }

    #endregion
}
