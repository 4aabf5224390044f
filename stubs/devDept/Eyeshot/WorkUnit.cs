// Stand-in for the 3D CAD library (namespace devDept.Eyeshot), written from the project's calls:
// a job that a viewport runs in the background (Model.StartWork) and reports on completion.
using System;
using System.ComponentModel;

namespace devDept.Eyeshot
{
    public partial class WorkUnit
    {
        /// <summary>The job itself; runs on the worker's thread.</summary>
        protected virtual void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs) { }

        /// <summary>Percentage done, as last reported by UpdateProgress.</summary>
        internal int Progress { get; private set; }
        internal string ProgressText { get; private set; }

        internal void RunDoWork(BackgroundWorker worker, DoWorkEventArgs e) { DoWork(worker, e); }

        /// <summary>True once a cancel was asked; marks the run as cancelled.</summary>
        protected bool Cancelled(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
            if (worker != null && worker.CancellationPending)
            {
                if (doWorkEventArgs != null) doWorkEventArgs.Cancel = true;
                return true;
            }
            return false;
        }

        protected void UpdateProgress(int done, int total, string text, BackgroundWorker worker, bool checkCancelled = false)
        {
            Progress = total > 0 ? (int)Math.Round(100.0 * done / total) : 0;
            ProgressText = text;
            if (worker != null && worker.WorkerReportsProgress) worker.ReportProgress(Progress, text);
        }
    }

    public partial class WorkCompletedEventArgs : EventArgs
    {
        public WorkCompletedEventArgs(WorkUnit workUnit) { WorkUnit = workUnit; }

        public WorkUnit WorkUnit { get; private set; }
    }
}
