/*
 * Simulated power feature with two internal batteries and a charger, driven by the simulator's
 * instrument timer ticks. Each tick drains the current battery by one level. When battery A is
 * empty it switches to B, and when B is empty it switches to the charger and marks both batteries
 * as charging. On the charger, each tick raises both levels until A reaches 100, then A becomes
 * current again. Every change raises the current-source-changed event with the sensor as sender.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon.Interfaces.Power;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Power;

namespace Brimeto.Ssi.Driver.MockBase.Features
{
   /// <summary>
   /// Power Interface
   /// </summary>
   public class SsiPower : SsiPowerBase
   {
      private readonly InternalBattery m_internalPower = new MockInternalBattery("Internal A");
      private readonly InternalBattery m_internalPower2 = new MockInternalBattery("Internal B");
      private readonly ExternalPower m_externalPower = new ExternalPower("Charger");
      private readonly MockSensorBase m_sensor;
      /// <summary>
      /// True only from the switch to the charger until A reaches 100; GetPowerSources lists the
      /// charger only while this is set.
      /// </summary>
      private bool isCharging;

      #region Ctor

      public SsiPower(MockSensorBase sensor)
      {
         m_sensor = sensor;
         CurrentPowerSource = m_internalPower;
        
         sensor.Simulator.InstrumentTimerTicks += SimulatorInstrumentTimerTicks;


      }




   
      #endregion

      /// <summary>
      /// The type is matched exactly, so asking for IPowerSource or any other type yields nothing.
      /// </summary>
      public override IEnumerable<TPowerSource> GetPowerSources<TPowerSource>()
      {
         if (typeof(TPowerSource) == typeof (IInternalBattery))
         {
            yield return (TPowerSource) (m_internalPower as IPowerSource);
            yield return (TPowerSource) (m_internalPower2 as IPowerSource);
         }

         if (typeof (TPowerSource) == typeof (IExternalPower))
            if (isCharging)
               yield return (TPowerSource) (m_externalPower as IPowerSource);
      }

      
      private void SimulatorInstrumentTimerTicks(object sender, EventArgs e)
      {
         var externalPowerSource = CurrentPowerSource as ExternalPower;
         if (externalPowerSource != null)
         {
            // Both batteries reach zero before charging starts and rise together, so only A's
            // level is checked.
            m_internalPower.Level++;
            m_internalPower2.Level++;
            if (m_internalPower.Level == 100)
            {
               m_internalPower.ChargingState = BatteryChargingState.NotCharging;
               m_internalPower2.ChargingState = BatteryChargingState.NotCharging;
               // After the switch back, A falls through to the drain step below. It ends the tick
               // at 99, and a second event is raised.
               CurrentPowerSource = m_internalPower;
               isCharging = false;
            }

            OnCurrentPowerSourceChanged(m_sensor, new PowerSourceEventArgs(CurrentPowerSource));
         }

         var source = CurrentPowerSource as InternalBattery;
         if (source == null)
            return;

         if (source.Level != 0)
         {
            // For example, a battery at level 3 goes to 2 on this tick.
            source.Level--;
            OnCurrentPowerSourceChanged(m_sensor, new PowerSourceEventArgs(CurrentPowerSource));
            return;
         }

         // if discharged, change battery
         if (source == m_internalPower)
         {
            CurrentPowerSource = m_internalPower2;
            OnCurrentPowerSourceChanged(m_sensor, new PowerSourceEventArgs(CurrentPowerSource));
            return;
         }

         // Reached only when B is current and at level 0.
         CurrentPowerSource = m_externalPower;
         m_internalPower.ChargingState = BatteryChargingState.Charging;
         m_internalPower2.ChargingState = BatteryChargingState.Charging;
         isCharging = true;

         OnCurrentPowerSourceChanged(m_sensor, new PowerSourceEventArgs(CurrentPowerSource));
      }

      #region Internal classes

      private class MockInternalBattery : InternalBattery
      {
         public MockInternalBattery(string name) : base(name, 100, BatteryChargingState.NotCharging, BatteryState.Normal)
         { }

         /// <summary>
         /// Below 5 is Low, 5 to 19 is Medium and 20 or more is Normal, so level 4 is Low and level
         /// 19 is Medium.
         /// </summary>
         protected override BatteryState GetStateInternal()
         {
            if (Level < 5)
               return BatteryState.Low;

            if (Level < 20)
               return BatteryState.Medium;

            return BatteryState.Normal;
         }
      }
      #endregion
   }
}
