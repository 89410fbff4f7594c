/*
 * Runs a chain of states on a BackgroundWorker thread. Starting from the constructor's state, each
 * state's RunState is called and then GetNextState picks the successor, until one returns null or
 * a cancel is pending. The shared data reaches states through DataPtr, which each state casts to
 * its own type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ADM_Dataflow
{
    public delegate void DownloadProgress(int progress);

    public class StateMachine : BackgroundWorker
    {
        private SuperState CurrentState;
        public object DataPtr;

        public StateMachine(int delay, SuperState state, object dataptr)
        {
            this.CurrentState = state;
            this.DataPtr = dataptr;
            this.WorkerReportsProgress = true;
            this.WorkerSupportsCancellation = true;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // Run the Sequence
            while (this.CurrentState != null)
            {
                // Check for cancel and abort in progress
                if (this.CancellationPending)
                {
                    // Cancellation is seen only between states, so a state busy inside RunState
                    // runs to its end first.
                    this.CurrentState.AbortState();
                    break;
                }

                // run the current state
                this.CurrentState.RunState(this);  // State returns result
                this.CurrentState = this.CurrentState.GetNextState();
            }

            // Setting e.Cancel makes RunWorkerCompleted report Cancelled to the form's handlers.
            if (this.CancellationPending)
            {
                // All done - aborted or completed
                e.Cancel = true;
            }

        }  // OnDoWork

        public delegate void Progress(int progress);

        public void SetProgress(int progress)
        {
            ReportProgress(progress);
        }
    }
}
