/*
 * Simulated joystick that offers two turn types, builds turn objects for them and passes start and
 * stop requests to the sensor's simulator. StartJoystick and StopJoystick call the sensor's
 * ThrowSensorErrors before touching TurningState, move it through Starting or Stopping, and
 * restore the earlier state before rethrowing if the simulator call fails.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon.Interfaces.Joystick;
using Brimeto.Ssi.Interfaces.Joystick;

namespace Brimeto.Ssi.Driver.MockBase.Features
{
    /// <summary>
    /// Joystick Interface
    /// </summary>
   public class SsiJoystick : SsiJoystickBase
   {

      private readonly MockSensorBase m_sensor;


      public SsiJoystick(MockSensorBase sensor)
      {
         m_sensor = sensor;
      }




      /// <summary>
      /// Both types yielded here have cases in CreateTurn and StartTurn, so any type added here
      /// needs a case in both.
      /// </summary>
      public override IEnumerable<JoystickTurnType> ListSupportedTurnTypes()
      {
         yield return JoystickTurnType.PresetDirection;
         yield return JoystickTurnType.VariableDirection;

      }

      public override IJoystickTurn CreateTurn(JoystickTurnType turnType)
      {
         if (!IsSupported(turnType))
            throw new ArgumentException("Unsupported turn type. Use ListSupportedTurnTypes() to get supported types.",
               "Turn type");

         switch (turnType)
         {
            case JoystickTurnType.PresetDirection:
               return new JoystickTurnPresetDirection(1);
            
            case JoystickTurnType.VariableDirection:
               return new JoystickTurnVariableDirection(1);
         }

         // Reached only if a type passes IsSupported but has no case in the switch above.
         throw new ArgumentOutOfRangeException(turnType.ToString());
      }


      public override void StartJoystick(IJoystickTurn turn)
      {
         if (turn == null)
            throw new ArgumentNullException("turn");


         if (!IsSupported(turn.Type))
            throw new ArgumentException("Given joystick turn is not supported.", "turn");

         m_sensor.ThrowSensorErrors();

         try
         {
            // Starting is set before the simulator call, and the catch resets it to NotTurning, so
            // a failed start never leaves the state at Starting.
            TurningState = TurningState.Starting;
            StartTurn(turn);
         }
         catch
         {
            TurningState = TurningState.NotTurning;
            throw;
         }

         // Turning is set only after StartTurn returns without an exception.
         TurningState = TurningState.Turning;
      }



   


      public override void StopJoystick()
      {
         // The error check runs before any state change, so an exception here leaves TurningState
         // as it was.
         m_sensor.ThrowSensorErrors();

         try
         {
            TurningState = TurningState.Stopping;

            m_sensor.Simulator.StopJoystick();

            TurningState = TurningState.NotTurning;
         }
         catch
         {
            // A failed stop always restores Turning, even if the joystick was not turning when
            // StopJoystick was called.
            TurningState = TurningState.Turning;
            throw;
         }
         
         
      }

     


      #region Private members

      private void StartTurn(IJoystickTurn turn)
      {
         // There is no default case, so other types do nothing here; StartJoystick checks
         // IsSupported before calling this.
         switch (turn.Type)
         {
            case JoystickTurnType.PresetDirection:
               var p = (IJoystickTurnPresetDirection) turn;
               // Speed is scaled by 100 and cut to an int, so 0.5 gives 50 and 0.333 gives 33.
               m_sensor.Simulator.StartJoystick(p.Preset, (int) (p.Speed * 100));
               break;

            case JoystickTurnType.VariableDirection:
               var v = (IJoystickTurnVariableDirection) turn;
               m_sensor.Simulator.StartJoystick(v.HorizontalSpeed, v.VerticalSpeed);
               break;

         }

         
      }



      #endregion 
   }
}
