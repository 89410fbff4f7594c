/*
 * Runs a polled state machine on a BackgroundWorker: the worker loop calls the current state's
 * Handler once per pass and sleeps tick_mS between passes. All states share one
 * StateMachineContext. Through it they swap in the next state, raise progress to the UI, and
 * signal completion or cancellation by setting StateResult. The initial state receives the context
 * through smInit in the constructor, because handlers read it from smContext.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

namespace ADM_Dataflow
{
    public enum StateResults { Running, Completed, Cancelled };

    class StateMachine : BackgroundWorker
    {
        protected StateMachineContext myContext;

        private int tick_mS;
        private StateResults StateResult;
        SuperState CurrentState;

        public StateMachine()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }
        /// <summary>
        /// Instantiate state machine controls
        /// </summary>
        /// <param name="tick_mS">
        /// Handler iteration rate.
        /// </param>
        /// <param name="InitState">
        /// Initialization State for this state machine.
        /// </param>
        /// <param name="appContext">
        /// Application specific context.
        /// </param>
        public StateMachine(int tick_mS , SuperState InitState, Object appContext) : this()
        {
            // Initial state for the state machine.
            this.tick_mS = tick_mS;
            StateResult = StateResults.Running;
            // The context holds callbacks bound to this machine, so a state can change
            // CurrentState or raise ProgressChanged without holding a reference to the machine.
            myContext = new StateMachineContext(TransitState,ReportBack,appContext);
            InitState.smInit = myContext;
            CurrentState = InitState;
        }
        /// <summary>
        /// Takes effect on the next loop pass. The new state is not given the context here, so it
        /// must already hold it.
        /// </summary>
        protected void TransitState(SuperState NewState)
        {
            CurrentState = NewState;
        }
        protected void ReportBack(int Progress,object Data)
        {
            this.ReportProgress(Progress, Data);
        }
        /// <summary>
        /// Cancellation is checked before each pass, and the current state gets one Handler(true)
        /// call before the worker reports cancelled. Otherwise the loop ends only when a handler
        /// sets the context's StateResult to Completed or Cancelled; Running keeps it polling.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            while (true)
            {
                if(CancellationPending)
                {
                    CurrentState.Handler(true);
                    e.Cancel=true;
                    return;
                }
                CurrentState.Handler(false);
                StateResult = myContext.StateResult;
                if (StateResult == StateResults.Completed) return;
                if (StateResult == StateResults.Cancelled)
                {
                    e.Cancel = true;
                    return;
                }
                Application.DoEvents();
                Thread.Sleep(tick_mS);
            }
        }
    }
    public class StateMachineContext
    {
        public StateLoader TransitState;
        public StatusReport Report;
        public StateResults StateResult;

        public Object appContext;

        public StateMachineContext(StateLoader TransitState,StatusReport Report,Object configData)
        {
            this.TransitState = TransitState;
            this.Report = Report;
            this.appContext = configData;
        }
        public delegate void StateLoader(SuperState NextState);
        public delegate void StatusReport(int Progress, Object data);
    }
    
    public class SuperState
    {
        protected StateMachineContext smContext;

        public StateMachineContext smInit
        {
            set { smContext = value; }
        }

        public SuperState()
        {
        }
        public SuperState(StateMachineContext smContext)
        {
            this.smContext = smContext;
        }
        public virtual void Handler(bool cancel)
        {
        }
    }
}
