using System.Threading;

using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.TotalStation.Search;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// Operation for searching automatic.
    /// </summary>
    public class TsSearchOperation : BaseTsOperation
    {
        /// <summary>
        /// Error codes
        /// </summary>
        public enum TsErrorCode
        {
            /// <summary>
            /// No error.
            /// </summary>
            tsNoError
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sensor">Instrument.</param>
        /// <param name="instance">SsiSearch interface.</param>
        internal TsSearchOperation(ISensor sensor, ISsiSearch instance)
            : base(sensor, instance)
        {
            this.ISsiSearch = instance;
            this.operationId = Interlocked.Increment(ref latestOperationId);
        }

        /// <summary>
        /// Id of the most recently created search operation.
        /// </summary>
        private static int latestOperationId;

        /// <summary>
        /// Id of this search operation.
        /// </summary>
        private readonly int operationId;

        /// <summary>
        /// Destructor
        /// </summary>
        ~TsSearchOperation()
        {
            // When the object is collected and no newer search operation exists, any ongoing
            // search is cancelled, even if Cancel or Destroy was never called.
            if (this.operationId == Interlocked.CompareExchange(ref latestOperationId, 0, 0))
            {
                this.CancelSearch();
            }
        }

        /// <summary>
        /// Cancels search before it is completed.
        /// </summary>
        private void CancelSearch()
        {
            CommandItem command = new CommandItem();
            command.GetFunction(this.Sensor, CancelSearchInThread);
            command.GetCommand<bool>(false);
        }

        /// <summary>
        /// Cancels search in a thread.
        /// </summary>
        /// <returns>False if no operation was cancelled.</returns>
        private object CancelSearchInThread(CommandItem data)
        {
            if (data != null)
            {
                // The search interface is fetched fresh from the sensor. The stored one is not
                // used. CancelSearch is sent only while a search is ongoing, so cancelling an idle
                // or finished search does nothing.
                ISsiSearch searchInterface = ((Brimeto.Ssi.ISsiInterfaceProvider)data.Sensor).GetInterface<ISsiSearch>();
                if (searchInterface != null &&
                    searchInterface.SearchState == Brimeto.Ssi.Interfaces.TotalStation.Search.SearchState.Ongoing)
                {
                    searchInterface.CancelSearch();
                }
            }
            return false;
        }

        #region ISsiSearch
        /// <summary>
        /// Search interface.
        /// </summary>
        private ISsiSearch ISsiSearch { get; set; }
        #endregion

        #region TsOperation

        /// <summary>
        /// Run cancellation.
        /// </summary>
        public override bool Cancel()
        {
            if (this.ISsiSearch != null)
            {
                this.CancelSearch();
                // Returns true once the cancel is issued, even if no search was ongoing.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Destruct method for the operation.
        /// </summary>
        public override bool Destroy()
        {
            if (this.ISsiSearch != null)
            {
                this.CancelSearch();
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Check if operation is finished.
        /// </summary>
        /// <returns>True if operation finished.</returns>
        public override bool IsFinished()
        {
            if (this.ISsiSearch != null)
            {
                // Completion is read from ConstApiTS.IsSearchFinshed, not from this operation's
                // ISsiSearch.SearchState.
                if (ConstApiTS.IsSearchFinshed)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Wait for operation to finish.
        /// </summary>
        /// <returns>True if operation was successful.</returns>
        public override bool WaitForFinish()
        {
            if (this.ISsiSearch != null)
            {
                IsFinished();
                // Polls every 200 ms, up to 250 times. After about 250 × 200 ms = 50 s it gives up
                // and returns false. The calling thread is blocked the whole time.
                int count = 0;
                while (count < 250)
                {
                    Thread.Sleep(200);
                    if (IsFinished())
                    {
                        return true;
                    }
                    count++;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if operation run without error.
        /// </summary>
        /// <remarks>
        /// Must be used after operation completed.
        /// </remarks>
        /// <returns>True if Operation run without error.</returns>
        public override bool DidFinishSuccessfully()
        {
            return true;
        }

        /// <summary>
        /// Determines if target was found.
        /// </summary>
        /// <returns>True if target was found.</returns>
        public bool WasTargetFound()
        {
            if (this.ISsiSearch != null)
            {
                // SearchState does not tell how the search ended, so once it is no longer Ongoing
                // the target counts as found only while the instrument is locked on it.
                if (ISsiSearch.SearchState != Brimeto.Ssi.Interfaces.TotalStation.Search.SearchState.Ongoing)
                {
                    return ConstApiTS.GetTargetState(this.Sensor) == Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetState.LockedOnTarget;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Report error code.
        /// </summary>
        /// <returns></returns>
        public TsOperation.TsErrorCode GetErrorCode()
        {
            return TsOperation.TsErrorCode.tsNoError;
        }

        #endregion TsOperation
    }
}
