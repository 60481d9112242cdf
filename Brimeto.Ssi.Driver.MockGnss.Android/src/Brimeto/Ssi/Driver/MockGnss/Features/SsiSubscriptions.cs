/*
 * Reports a fixed set of subscriptions. RTX is the only type listed and the only one
 * HasSubscription accepts. GetSubscription checks HasSubscription and builds a new record for a
 * supported type, or returns null for any other type.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon.Interfaces.Subscriptions;
using Brimeto.Ssi.Interfaces.Gnss.Subscriptions;
using Brimeto.Ssi.Interfaces.Subscriptions;

namespace Brimeto.Ssi.Driver.MockGnss.Features
{
    /// <summary>
    /// Indicates which subscriptions are present.
    /// </summary>
    public class SsiSubscriptions : SsiSubscriptionsBase
    {
        /// <inheritdoc/>
        public override IEnumerable<SubscriptionType> ListSupportedSubscriptionTypes()
        {
            yield return SubscriptionTypeGnss.RTX;
        }

        /// <inheritdoc/>
        public override bool HasSubscription(SubscriptionType subscriptionType)
        {
            // GetSubscription depends on this check, so it must stay in step with the type yielded
            // by ListSupportedSubscriptionTypes.
            if (subscriptionType == SubscriptionTypeGnss.RTX) return true;
            return false;
        }

        /// <inheritdoc/>
        public override ISubscription GetSubscription(SubscriptionType subscriptionType)
        {
            // Each call builds a new Subscription that starts at the current local time and ends
            // 30 days later. Two calls therefore give different start and end times.
            return HasSubscription(subscriptionType) ? new Subscription(subscriptionType, DateTime.Now, DateTime.Now.AddDays(30), "") : null;
        }
    }
}
