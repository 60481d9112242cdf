/*
 * Lets subclasses run a delegate with arguments on the UI thread of the Activity held in
 * BaseSensorData. Calls are skipped when there is no Activity, and BaseSensorData must be set
 * before Activity is read.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace ObveDex.Mobile.Communications
{
    public abstract class BaseControl
    {
        protected BaseSensorData BaseSensorData { get; set; }

        public virtual Activity Activity
        {
            get
            {
                return this.BaseSensorData.Activity;
            }
            set
            {
                this.BaseSensorData.Activity = value;
            }
        }

        public void Invoke(Delegate method, params object[] @params)
        {
            if (Activity != null)
                Activity.RunOnUiThread(() => { if (method != null) method.DynamicInvoke(@params); });
        }
        /// <summary>
        /// Posts from a pool work item, so the caller never waits, and any exception the delegate
        /// throws is discarded.
        /// </summary>
        public void BeginInvoke(Delegate method, params object[] @params)
        {
            if (this.Activity != null)
                ThreadPool.QueueUserWorkItem(a => this.Activity.RunOnUiThread(() => { try { if (method != null)
                                                                                               method.DynamicInvoke(@params); } catch { } })); 
        }
    }
}
