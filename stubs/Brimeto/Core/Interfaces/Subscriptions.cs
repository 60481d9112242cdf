// Stand-in for the Brimeto SDK core (Brimeto.Ssi.Interfaces.Subscriptions and .Gnss.Subscriptions), which can't be
// had: written from the callers in Brimeto.Ssi.Driver.MockGnss.Android, with only the members they use.
using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.Subscriptions
{
    /// <summary>The interface type of the subscriptions feature.</summary>
    public class InterfaceTypeSubscriptions : Brimeto.Ssi.InterfaceType
    {
        public static readonly InterfaceType<ISsiSubscriptions> Subscriptions = new InterfaceType<ISsiSubscriptions>("Subscriptions");

        protected InterfaceTypeSubscriptions(string name) : base(name)
        {
        }
    }

    /// <summary>A kind of service the instrument can be subscribed to.</summary>
    public class SubscriptionType : NamedType
    {
        protected SubscriptionType(string name) : base(name)
        {
        }
    }

    /// <summary>A subscription of the instrument: its kind, the time it runs from and to, and its description.</summary>
    public interface ISubscription
    {
        SubscriptionType Type { get; }

        DateTime StartDate { get; }

        DateTime ExpiryDate { get; }

        string Description { get; }
    }

    public interface ISsiSubscriptions : ISsiInterface
    {
        IEnumerable<SubscriptionType> ListSupportedSubscriptionTypes();

        bool HasSubscription(SubscriptionType subscriptionType);

        /// <summary>The subscription of the given kind, or null when the instrument has none.</summary>
        ISubscription GetSubscription(SubscriptionType subscriptionType);
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.Subscriptions
{
    using Brimeto.Ssi.Interfaces.Subscriptions;

    /// <summary>The kinds of subscription of a GNSS receiver.</summary>
    public class SubscriptionTypeGnss : SubscriptionType
    {
        public static readonly SubscriptionTypeGnss RTX = new SubscriptionTypeGnss("RTX");

        protected SubscriptionTypeGnss(string name) : base(name)
        {
        }
    }
}
