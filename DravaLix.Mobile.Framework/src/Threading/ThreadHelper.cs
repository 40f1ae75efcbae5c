/*
 * Runs actions on the UI thread by posting them to the SynchronizationContext stored by Init. Init
 * must run before any call to RunOnUIThread.
 */
using System;
using System.Threading;

namespace DravaLix.Mobile.Framework.Threading
{
    public static class ThreadHelper
    {
        private static SynchronizationContext uiContext;

        public static void Init(SynchronizationContext context)
        {
            uiContext = context;
        }

        public static void RunOnUIThread(Action action)
        {
            // Post queues the action and returns before it runs.
            uiContext.Post(_ => action(), null);
        }
    }
}
