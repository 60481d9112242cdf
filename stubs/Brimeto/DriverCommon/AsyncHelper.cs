// Stand-in for the Brimeto SDK core (Brimeto.Ssi.DriverCommon.AsyncHelper), which can't be had:
// written from the callers in the Brimeto.Ssi.* projects, with only the members they use.
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Brimeto.Ssi.DriverCommon
{
    /// <summary>
    /// Runs a synchronous method as a Begin/End pair: BeginMethod starts it on the thread pool and returns its
    /// IAsyncResult (the callback runs when it has finished); EndMethod waits for it and hands back its result, or
    /// throws the exception the method threw.
    /// </summary>
    public static class AsyncHelper
    {
        public static IAsyncResult BeginMethod(Action method, AsyncCallback callback, object state)
        {
            return Start(Task.Factory.StartNew(_ => method(), state, default, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default), callback);
        }

        public static IAsyncResult BeginMethod<T>(Action<T> method, T argument, AsyncCallback callback, object state)
        {
            return BeginMethod(() => method(argument), callback, state);
        }

        public static IAsyncResult BeginMethod<TResult>(Func<TResult> method, AsyncCallback callback, object state)
        {
            return Start(Task.Factory.StartNew(_ => method(), state, default, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default), callback);
        }

        public static IAsyncResult BeginMethod<T, TResult>(Func<T, TResult> method, T argument, AsyncCallback callback, object state)
        {
            return BeginMethod(() => method(argument), callback, state);
        }

        public static void EndMethod(IAsyncResult asyncResult)
        {
            Wait(asyncResult);
        }

        public static TResult EndMethod<TResult>(IAsyncResult asyncResult)
        {
            Task task = Wait(asyncResult);
            if (task is not Task<TResult> withResult)
                throw new ArgumentException("The asynchronous call does not give a " + typeof(TResult).Name + ".", nameof(asyncResult));
            return withResult.Result;
        }

        private static IAsyncResult Start(Task task, AsyncCallback callback)
        {
            if (callback != null)
                task.ContinueWith(finished => callback(finished), TaskScheduler.Default);
            return task;
        }

        private static Task Wait(IAsyncResult asyncResult)
        {
            if (asyncResult is not Task task)
                throw new ArgumentException("The result was not made by AsyncHelper.BeginMethod.", nameof(asyncResult));
            try
            {
                task.Wait();
            }
            catch (AggregateException e) when (e.InnerExceptions.Count == 1)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return task;
        }
    }
}
