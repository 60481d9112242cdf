// Stands in for the Android support library (Xamarin.Android.Support.v4/v7): fragments and the
// fragment activity, headless. See README. Transactions run on the UI thread, fragments follow the
// state of their activity or parent fragment, and the back stack pops what a transaction did.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        internal const int Initializing = 0;
        internal const int Created = 1;
        internal const int ActivityCreated = 2;
        internal const int Started = 3;
        internal const int Resumed = 4;

        FragmentManager m_ChildManager;
        bool m_HasOptionsMenu;

        public Fragment()
        {
        }

        internal int State { get; set; }

        internal FragmentManager Manager { get; set; }

        internal int ContainerId { get; set; }

        internal string FragmentTag { get; set; }

        internal bool Detached { get; set; }

        internal int BackStackNesting { get; set; }

        internal FragmentActivity HostActivity { get; set; }

        public FragmentActivity Activity
        {
            get { return HostActivity; }
        }

        public Context Context
        {
            get { return HostActivity; }
        }

        /// <summary>
        /// In the support library this throws IllegalStateException on a fragment that is not
        /// attached; here it returns the shared Resources.Instance at any time.
        /// </summary>
        public Resources Resources
        {
            get { return Resources.Instance; }
        }

        public Bundle Arguments { get; set; }

        public View View { get; internal set; }

        public FragmentManager FragmentManager
        {
            get { return Manager; }
        }

        public FragmentManager ChildFragmentManager
        {
            // The support library brings a new child manager straight to the parent's current
            // state. Here it starts at Initializing, so its fragments only move when the parent
            // next changes state through MoveToState.
            get { return m_ChildManager ?? (m_ChildManager = new FragmentManager(this)); }
        }

        internal FragmentManager ExistingChildManager
        {
            get { return m_ChildManager; }
        }

        public Fragment ParentFragment
        {
            get { return Manager == null ? null : Manager.ParentFragment; }
        }

        public Fragment TargetFragment { get; private set; }

        public int TargetRequestCode { get; private set; }

        public bool HasOptionsMenu
        {
            get { return m_HasOptionsMenu; }
            set
            {
                m_HasOptionsMenu = value;
                HostActivity?.InvalidateOptionsMenu();
            }
        }

        internal bool MenuVisible { get; private set; } = true;

        /// <summary>A pager shows the options menu of its current page only.</summary>
        public virtual void SetMenuVisibility(bool menuVisible)
        {
            if (MenuVisible != menuVisible)
            {
                MenuVisible = menuVisible;
                if (m_HasOptionsMenu)
                {
                    HostActivity?.InvalidateOptionsMenu();
                }
            }
        }

        public void SetTargetFragment(Fragment fragment, int requestCode)
        {
            TargetFragment = fragment;
            TargetRequestCode = requestCode;
        }

        public void StartActivity(Intent intent)
        {
            Host.StartActivity(HostActivity, intent, -1, null);
        }

        /// <summary>The result comes back to this fragment's OnActivityResult.</summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Host.StartActivity(HostActivity, intent, requestCode, this);
        }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewStateRestored(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual void OnDestroyOptionsMenu()
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal const int PopBackStackInclusive = 1;

        readonly List<Fragment> m_Active = new List<Fragment>();
        readonly List<Fragment> m_Added = new List<Fragment>();
        readonly List<BackStackRecord> m_BackStack = new List<BackStackRecord>();
        readonly List<Action> m_Pending = new List<Action>();
        readonly List<Fragment> m_CreatedMenus = new List<Fragment>();
        int m_State;
        int m_LastIndex;
        bool m_Executing;
        bool m_ExecScheduled;

        internal FragmentManager(FragmentActivity activity)
        {
            Activity = activity;
        }

        internal FragmentManager(Fragment parent)
        {
            ParentFragment = parent;
        }

        public interface IBackStackEntry
        {
            int Id { get; }

            string Name { get; }
        }

        internal FragmentActivity Activity { get; private set; }

        internal Fragment ParentFragment { get; private set; }

        FragmentActivity HostActivity
        {
            get { return Activity ?? ParentFragment.HostActivity; }
        }

        /// <summary>The fragments added now.</summary>
        public IList<Fragment> Fragments
        {
            get { return m_Added.ToList(); }
        }

        public int BackStackEntryCount
        {
            get { return m_BackStack.Count; }
        }

        public IBackStackEntry GetBackStackEntryAt(int index)
        {
            return m_BackStack[index];
        }

        public FragmentTransaction BeginTransaction()
        {
            return new BackStackRecord(this);
        }

        public void PopBackStack()
        {
            Enqueue(() => PopBackStackState(null, -1, 0));
        }

        public void PopBackStack(string name, int flags)
        {
            Enqueue(() => PopBackStackState(name, -1, flags));
        }

        public void PopBackStack(int id, int flags)
        {
            Enqueue(() => PopBackStackState(null, id, flags));
        }

        /// <summary>Pops at once; false when there was nothing to pop.</summary>
        internal bool PopBackStackImmediate()
        {
            ExecPendingActions();
            bool popped = PopBackStackState(null, -1, 0);
            ExecPendingActions();
            return popped;
        }

        internal Fragment FindFragmentByTag(string tag)
        {
            return m_Added.LastOrDefault(f => f.FragmentTag == tag) ?? m_Active.LastOrDefault(f => f.FragmentTag == tag);
        }

        /// <summary>From any thread; the action runs on the UI thread.</summary>
        internal void Enqueue(Action action)
        {
            lock (m_Pending)
            {
                m_Pending.Add(action);
                if (m_ExecScheduled)
                {
                    return;
                }
                m_ExecScheduled = true;
            }
            new Handler(Looper.MainLooper).Post(() => ExecPendingActions());
        }

        /// <summary>Runs the committed transactions and pops; true when there were any.</summary>
        internal bool ExecPendingActions()
        {
            // A re-entrant call returns false here, where the support library throws
            // IllegalStateException for a recursive entry into executing transactions.
            if (m_Executing)
            {
                return false;
            }
            bool any = false;
            m_Executing = true;
            try
            {
                while (true)
                {
                    Action next;
                    lock (m_Pending)
                    {
                        m_ExecScheduled = false;
                        if (m_Pending.Count == 0)
                        {
                            break;
                        }
                        next = m_Pending[0];
                        m_Pending.RemoveAt(0);
                    }
                    next();
                    any = true;
                }
            }
            finally
            {
                m_Executing = false;
            }
            return any;
        }

        internal void Run(BackStackRecord record)
        {
            foreach (BackStackRecord.Op op in record.Ops)
            {
                switch (op.Command)
                {
                    case BackStackRecord.OpAdd:
                        AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case BackStackRecord.OpReplace:
                        op.Removed = m_Added.Where(f => f.ContainerId == op.ContainerId && f != op.Fragment).ToList();
                        foreach (Fragment old in op.Removed)
                        {
                            if (record.OnBackStack)
                            {
                                old.BackStackNesting++;
                            }
                            m_Added.Remove(old);
                        }
                        AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case BackStackRecord.OpRemove:
                        m_Added.Remove(op.Fragment);
                        break;
                    case BackStackRecord.OpDetach:
                        op.Fragment.Detached = true;
                        m_Added.Remove(op.Fragment);
                        break;
                    case BackStackRecord.OpAttach:
                        op.Fragment.Detached = false;
                        if (!m_Added.Contains(op.Fragment))
                        {
                            m_Added.Add(op.Fragment);
                        }
                        break;
                }
                if (record.OnBackStack)
                {
                    op.Fragment.BackStackNesting++;
                }
            }
            if (record.OnBackStack)
            {
                record.Id = m_LastIndex++;
                m_BackStack.Add(record);
            }
            MoveAll();
        }

        void AddFragment(Fragment fragment, int containerId, string tag)
        {
            fragment.ContainerId = containerId;
            if (tag != null)
            {
                fragment.FragmentTag = tag;
            }
            fragment.Manager = this;
            if (!m_Active.Contains(fragment))
            {
                m_Active.Add(fragment);
            }
            if (!m_Added.Contains(fragment))
            {
                m_Added.Add(fragment);
            }
        }

        void Reverse(BackStackRecord record)
        {
            foreach (BackStackRecord.Op op in Enumerable.Reverse(record.Ops))
            {
                op.Fragment.BackStackNesting--;
                switch (op.Command)
                {
                    case BackStackRecord.OpAdd:
                        m_Added.Remove(op.Fragment);
                        break;
                    case BackStackRecord.OpReplace:
                        m_Added.Remove(op.Fragment);
                        foreach (Fragment old in op.Removed)
                        {
                            old.BackStackNesting--;
                            AddFragment(old, old.ContainerId, null);
                        }
                        break;
                    case BackStackRecord.OpRemove:
                        AddFragment(op.Fragment, op.Fragment.ContainerId, null);
                        break;
                    case BackStackRecord.OpDetach:
                        op.Fragment.Detached = false;
                        AddFragment(op.Fragment, op.Fragment.ContainerId, null);
                        break;
                    case BackStackRecord.OpAttach:
                        op.Fragment.Detached = true;
                        m_Added.Remove(op.Fragment);
                        break;
                }
            }
        }

        /// <summary>Pops the top entry, or every entry above the one named (by name or id), that one too if inclusive.</summary>
        bool PopBackStackState(string name, int id, int flags)
        {
            if (m_BackStack.Count == 0)
            {
                return false;
            }
            int index;
            if (name == null && id < 0)
            {
                index = m_BackStack.Count - 1;
            }
            else
            {
                index = m_BackStack.FindLastIndex(r => name != null ? r.Name == name : r.Id == id);
                if (index < 0)
                {
                    return false;
                }
                if ((flags & PopBackStackInclusive) != 0)
                {
                    while (index > 0 && (name != null ? m_BackStack[index - 1].Name == name : m_BackStack[index - 1].Id == id))
                    {
                        index--;
                    }
                }
                else
                {
                    index++;
                }
            }
            if (index >= m_BackStack.Count)
            {
                return false;
            }
            for (int i = m_BackStack.Count - 1; i >= index; i--)
            {
                BackStackRecord record = m_BackStack[i];
                m_BackStack.RemoveAt(i);
                Reverse(record);
            }
            MoveAll();
            return true;
        }

        int TargetState(Fragment fragment)
        {
            if (m_Added.Contains(fragment) && !fragment.Detached)
            {
                return m_State;
            }
            if (fragment.Detached || fragment.BackStackNesting > 0)
            {
                return Math.Min(m_State, Fragment.Created);
            }
            return Fragment.Initializing;
        }

        /// <summary>Brings every fragment to the state it should have: first those going down, then those going up.</summary>
        void MoveAll()
        {
            foreach (Fragment fragment in m_Active.ToArray())
            {
                int target = TargetState(fragment);
                if (target < fragment.State)
                {
                    MoveToState(fragment, target);
                }
            }
            foreach (Fragment fragment in m_Active.ToArray())
            {
                int target = TargetState(fragment);
                if (target > fragment.State)
                {
                    MoveToState(fragment, target);
                }
            }
        }

        void MoveToState(Fragment f, int target)
        {
            while (f.State < target)
            {
                switch (f.State)
                {
                    // No saved state is ever passed: OnCreate, OnCreateView and
                    // OnViewStateRestored always get null, unlike the support library, which hands
                    // back the saved bundle when an activity is recreated. This stub also has no
                    // OnActivityCreated or OnViewCreated step.
                    case Fragment.Initializing:
                        f.HostActivity = HostActivity;
                        f.OnAttach(f.HostActivity);
                        f.OnCreate(null);
                        f.State = Fragment.Created;
                        f.ExistingChildManager?.DispatchState(Fragment.Created);
                        break;
                    case Fragment.Created:
                        CreateView(f);
                        f.State = Fragment.ActivityCreated;
                        f.ExistingChildManager?.DispatchState(Fragment.ActivityCreated);
                        break;
                    case Fragment.ActivityCreated:
                        f.OnStart();
                        f.State = Fragment.Started;
                        f.ExistingChildManager?.DispatchState(Fragment.Started);
                        break;
                    case Fragment.Started:
                        f.OnResume();
                        f.State = Fragment.Resumed;
                        f.ExistingChildManager?.DispatchState(Fragment.Resumed);
                        break;
                }
            }
            while (f.State > target)
            {
                switch (f.State)
                {
                    case Fragment.Resumed:
                        f.ExistingChildManager?.DispatchState(Fragment.Started);
                        f.OnPause();
                        f.State = Fragment.Started;
                        break;
                    case Fragment.Started:
                        f.ExistingChildManager?.DispatchState(Fragment.ActivityCreated);
                        f.OnStop();
                        f.State = Fragment.ActivityCreated;
                        break;
                    // The view is taken out of its parent and dropped with no OnDestroyView
                    // callback, which the support library calls at this step.
                    case Fragment.ActivityCreated:
                        f.ExistingChildManager?.DispatchState(Fragment.Created);
                        View view = f.View;
                        var parent = view == null ? null : view.Parent as ViewGroup;
                        if (parent != null)
                        {
                            parent.RemoveView(view);
                        }
                        f.View = null;
                        f.State = Fragment.Created;
                        break;
                    // The fragment leaves the active list, but unlike the support library there is
                    // no OnDetach and HostActivity is kept, so Activity and Context still return
                    // the old activity afterwards.
                    case Fragment.Created:
                        f.ExistingChildManager?.DispatchState(Fragment.Initializing);
                        f.OnDestroy();
                        f.State = Fragment.Initializing;
                        m_Active.Remove(f);
                        m_CreatedMenus.Remove(f);
                        break;
                }
            }
        }

        void CreateView(Fragment f)
        {
            ViewGroup container = null;
            if (f.ContainerId != 0)
            {
                View found = ParentFragment != null
                    ? (ParentFragment.View == null ? null : ParentFragment.View.FindViewById(f.ContainerId))
                    : HostActivity.FindViewById(f.ContainerId);
                container = found as ViewGroup;
                if (container == null)
                {
                    throw new ArgumentException("No view found for id " + f.ContainerId + " (" + ResourceTable.Name("Id", f.ContainerId) + ") for fragment " + f.GetType().Name);
                }
            }
            View view = f.OnCreateView(new LayoutInflater(HostActivity), container, null);
            f.View = view;
            if (view != null && container != null)
            {
                if (view.Parent != null)
                {
                    ((ViewGroup)view.Parent).RemoveView(view);
                }
                container.AddViewInternal(view, -1);
            }
            f.OnViewStateRestored(null);
        }

        /// <summary>The state of the activity or parent fragment changed: pending transactions run, then the fragments follow.</summary>
        internal void DispatchState(int state)
        {
            m_State = state;
            if (state >= Fragment.ActivityCreated)
            {
                ExecPendingActions();
            }
            MoveAll();
        }

        internal void DispatchSaveInstanceState(Bundle outState)
        {
            foreach (Fragment fragment in m_Added.ToArray())
            {
                fragment.OnSaveInstanceState(outState);
                fragment.ExistingChildManager?.DispatchSaveInstanceState(outState);
            }
        }

        internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            var created = new List<Fragment>();
            foreach (Fragment fragment in m_Added.ToArray())
            {
                if (fragment.HasOptionsMenu && fragment.MenuVisible && !fragment.Detached && fragment.State >= Fragment.Created)
                {
                    fragment.OnCreateOptionsMenu(menu, inflater);
                    created.Add(fragment);
                }
                fragment.ExistingChildManager?.DispatchCreateOptionsMenu(menu, inflater);
            }
            foreach (Fragment old in m_CreatedMenus.Except(created).ToArray())
            {
                old.OnDestroyOptionsMenu();
            }
            m_CreatedMenus.Clear();
            m_CreatedMenus.AddRange(created);
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item)
        {
            foreach (Fragment fragment in m_Added.ToArray())
            {
                if (fragment.HasOptionsMenu && fragment.MenuVisible && !fragment.Detached && fragment.OnOptionsItemSelected(item))
                {
                    return true;
                }
                if (fragment.ExistingChildManager != null && fragment.ExistingChildManager.DispatchOptionsItemSelected(item))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public abstract class FragmentTransaction : Java.Lang.Object
    {
        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment, string tag);

        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag);

        public abstract FragmentTransaction Remove(Fragment fragment);

        public abstract FragmentTransaction AddToBackStack(string name);

        public abstract int Commit();

        /// <summary>
        /// Attach and Detach are public in the support library but internal here, and this
        /// transaction has no Hide, Show or animation calls.
        /// </summary>
        internal abstract FragmentTransaction Attach(Fragment fragment);

        internal abstract FragmentTransaction Detach(Fragment fragment);
    }

    internal sealed class BackStackRecord : FragmentTransaction, FragmentManager.IBackStackEntry
    {
        public const int OpAdd = 1;
        public const int OpReplace = 2;
        public const int OpRemove = 3;
        public const int OpDetach = 6;
        public const int OpAttach = 7;

        readonly FragmentManager m_Manager;
        bool m_Committed;

        public BackStackRecord(FragmentManager manager)
        {
            m_Manager = manager;
            Ops = new List<Op>();
            Id = -1;
        }

        public sealed class Op
        {
            public int Command;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
            public List<Fragment> Removed = new List<Fragment>();
        }

        public List<Op> Ops { get; private set; }

        public bool OnBackStack { get; private set; }

        public int Id { get; set; }

        public string Name { get; private set; }

        FragmentTransaction Do(int command, Fragment fragment, int containerId, string tag)
        {
            Ops.Add(new Op { Command = command, Fragment = fragment, ContainerId = containerId, Tag = tag });
            return this;
        }

        public override FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            return Do(OpAdd, fragment, containerViewId, tag);
        }

        public override FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            return Do(OpReplace, fragment, containerViewId, tag);
        }

        public override FragmentTransaction Remove(Fragment fragment)
        {
            return Do(OpRemove, fragment, 0, null);
        }

        internal override FragmentTransaction Attach(Fragment fragment)
        {
            return Do(OpAttach, fragment, 0, null);
        }

        internal override FragmentTransaction Detach(Fragment fragment)
        {
            return Do(OpDetach, fragment, 0, null);
        }

        public override FragmentTransaction AddToBackStack(string name)
        {
            OnBackStack = true;
            Name = name;
            return this;
        }

        /// <summary>Runs on the UI thread after the current message; returns the back stack id or -1.</summary>
        public override int Commit()
        {
            // Unlike the support library, there is no check that the activity's state has already
            // been saved. The return value is always -1, even after AddToBackStack, because the
            // back stack id is only set later, when Run puts the record on the stack.
            if (m_Committed)
            {
                throw new Java.Lang.IllegalStateException("commit already called");
            }
            m_Committed = true;
            m_Manager.Enqueue(() => m_Manager.Run(this));
            return -1;
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager m_Fragments;

        public FragmentManager SupportFragmentManager
        {
            get { return m_Fragments ?? (m_Fragments = new FragmentManager(this)); }
        }

        /// <summary>Pops the fragment back stack; finishes when it is empty.</summary>
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
            {
                Finish();
            }
        }

        internal override void DispatchCreate()
        {
            SupportFragmentManager.DispatchState(Fragment.Created);
        }

        internal override void DispatchStart()
        {
            SupportFragmentManager.DispatchState(Fragment.ActivityCreated);
            SupportFragmentManager.DispatchState(Fragment.Started);
        }

        internal override void DispatchResume()
        {
            SupportFragmentManager.DispatchState(Fragment.Resumed);
        }

        internal override void DispatchPause()
        {
            SupportFragmentManager.DispatchState(Fragment.Started);
        }

        internal override void DispatchStop()
        {
            SupportFragmentManager.DispatchState(Fragment.ActivityCreated);
        }

        internal override void DispatchDestroy()
        {
            SupportFragmentManager.DispatchState(Fragment.Initializing);
        }

        internal override void DispatchSaveInstanceState(Bundle outState)
        {
            SupportFragmentManager.DispatchSaveInstanceState(outState);
        }

        internal override void DispatchActivityResult(Java.Lang.Object target, int requestCode, Result resultCode, Intent data)
        {
            var fragment = target as Fragment;
            if (fragment != null)
            {
                fragment.OnActivityResult(requestCode, (int)resultCode, data);
            }
            else
            {
                base.DispatchActivityResult(target, requestCode, resultCode, data);
            }
        }

        internal override void DispatchCreateOptionsMenu(IMenu menu)
        {
            SupportFragmentManager.DispatchCreateOptionsMenu(menu, new MenuInflater());
        }

        internal override bool DispatchOptionsItemSelected(IMenuItem item)
        {
            return SupportFragmentManager.DispatchOptionsItemSelected(item);
        }
    }
}
