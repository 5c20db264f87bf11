// Stand-in for the Android host (Android.Support.V4.App.FragmentManager, FragmentTransaction): written from this app's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>Keeps the fragments of one activity; a committed transaction runs at once (no deferred commit).</summary>
    public partial class FragmentManager : Java.Lang.Object
    {
        private readonly List<Fragment> fragments = new List<Fragment>();
        private readonly List<List<(string Op, Fragment Fragment, int ContainerId, string Tag)>> backStack = new List<List<(string, Fragment, int, string)>>();

        public FragmentManager(FragmentActivity activity)
        {
            Activity = activity;
        }

        protected FragmentManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentActivity Activity { get; private set; }

        public IList<Fragment> Fragments => fragments.ToList();

        public int BackStackEntryCount => backStack.Count;

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        public Fragment FindFragmentByTag(string tag)
        {
            return fragments.LastOrDefault(f => f.Tag == tag);
        }

        public Fragment FindFragmentById(int id)
        {
            return fragments.LastOrDefault(f => f.Id == id);
        }

        /// <summary>
        /// Always false because Commit runs at once, unlike the real one, which runs queued commits
        /// and returns true if any ran.
        /// </summary>
        public bool ExecutePendingTransactions()
        {
            return false;
        }

        /// <summary>Undoes the last transaction added to the back stack.</summary>
        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0)
            {
                return false;
            }
            var ops = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            foreach (var op in Enumerable.Reverse(ops))
            {
                if (op.Op == "add")
                {
                    StandInRemove(op.Fragment);
                }
                else if (op.Op == "remove")
                {
                    StandInAdd(op.Fragment, op.ContainerId, op.Tag);
                }
            }
            return true;
        }

        /// <summary>
        /// Pops at once here, unlike the real PopBackStack, which queues the pop.
        /// </summary>
        public void PopBackStack()
        {
            PopBackStackImmediate();
        }

        internal void StandInRun(List<(string Op, Fragment Fragment, int ContainerId, string Tag)> ops, bool addToBackStack)
        {
            var done = new List<(string, Fragment, int, string)>();
            foreach (var op in ops)
            {
                switch (op.Op)
                {
                    case "add":
                        StandInAdd(op.Fragment, op.ContainerId, op.Tag);
                        done.Add(op);
                        break;
                    case "remove":
                        if (fragments.Contains(op.Fragment))
                        {
                            done.Add(("remove", op.Fragment, op.Fragment.Id, op.Fragment.Tag));
                            StandInRemove(op.Fragment);
                        }
                        break;
                    case "replace":
                        foreach (var old in fragments.Where(f => f.Id == op.ContainerId && op.ContainerId != 0).ToList())
                        {
                            done.Add(("remove", old, old.Id, old.Tag));
                            StandInRemove(old);
                        }
                        StandInAdd(op.Fragment, op.ContainerId, op.Tag);
                        done.Add(("add", op.Fragment, op.ContainerId, op.Tag));
                        break;
                }
            }
            if (addToBackStack)
            {
                backStack.Add(done);
            }
        }

        private void StandInAdd(Fragment fragment, int containerId, string tag)
        {
            if (fragments.Contains(fragment))
            {
                return;
            }
            fragments.Add(fragment);
            fragment.Activity = Activity;
            fragment.FragmentManager = this;
            fragment.Tag = tag;
            fragment.Id = containerId;
            fragment.IsAdded = true;
            fragment.IsRemoving = false;
            fragment.OnAttach(Activity);
            fragment.OnCreate(null);
            var dialogFragment = fragment as DialogFragment;
            dialogFragment?.StandInCreateDialog();
            var container = containerId != 0 ? Activity.FindViewById(containerId) as ViewGroup : null;
            var view = fragment.OnCreateView(LayoutInflater.From(Activity), container, null);
            fragment.View = view;
            if (view != null)
            {
                fragment.OnViewCreated(view, null);
                if (container != null && (dialogFragment == null || !dialogFragment.ShowsDialog))
                {
                    container.AddView(view);
                }
            }
            dialogFragment?.StandInAttachDialog();
            fragment.OnActivityCreated(null);
            fragment.OnStart();
            dialogFragment?.StandInShowDialog();
            fragment.OnResume();
            fragment.IsResumed = true;
        }

        private void StandInRemove(Fragment fragment)
        {
            if (!fragments.Contains(fragment))
            {
                return;
            }
            fragment.IsRemoving = true;
            fragment.IsResumed = false;
            fragment.OnPause();
            fragment.OnStop();
            (fragment as DialogFragment)?.StandInHideDialog();
            if (fragment.View != null)
            {
                (fragment.View.Parent as ViewGroup)?.RemoveView(fragment.View);
            }
            fragment.OnDestroyView();
            fragment.OnDestroy();
            fragment.OnDetach();
            fragments.Remove(fragment);
            fragment.IsAdded = false;
            fragment.View = null;
        }
    }

    public partial class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<(string Op, Fragment Fragment, int ContainerId, string Tag)> ops = new List<(string, Fragment, int, string)>();
        private bool addToBackStack;
        private bool committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        protected FragmentTransaction(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            ops.Add(("add", fragment, 0, tag));
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            ops.Add(("add", fragment, containerViewId, null));
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(("add", fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            ops.Add(("replace", fragment, containerViewId, null));
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(("replace", fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            ops.Add(("remove", fragment, 0, null));
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            addToBackStack = true;
            return this;
        }

        /// <summary>
        /// The transition is ignored; no animation runs.
        /// </summary>
        public FragmentTransaction SetTransition(int transit)
        {
            return this;
        }

        public int Commit()
        {
            if (committed)
            {
                throw new InvalidOperationException("commit already called");
            }
            committed = true;
            manager.StandInRun(ops, addToBackStack);
            // Always 0, unlike the real Commit, which returns the back stack entry id, or a
            // negative value when not added to the back stack.
            return 0;
        }

        public int CommitAllowingStateLoss()
        {
            return Commit();
        }

        public void CommitNow()
        {
            Commit();
        }

        public void CommitNowAllowingStateLoss()
        {
            Commit();
        }
    }
}
