/*
 * Drives one Windows Installer session and turns its messages into progress state. Each Start
 * method builds a property command line from TALRETECPrepare and hands the session to Start, which
 * runs it on a background thread with OnInstallerMessage as the external UI handler. That handler
 * runs on the installer's thread, updates CurrentActionName, the progress fields and ErrorMessage,
 * and can pause or cancel the session. At the end ReturnCode and ErrorStatus are set, and
 * SetupComplete is raised through InUiThread, which must be assigned before any Start method is
 * called.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Deployment.WindowsInstaller;
using Install_UI.Frame;

namespace Install_UI.Helpers
{
    /// <summary>
    /// Runs one Windows Installer session (install, change or uninstall) on a worker thread with the
    /// installer's own UI silent, and keeps its progress and result for TALRETECSetupProgress.
    /// </summary>
    public class Setup
    {
        /// <summary>
        /// The Windows Installer code for success with a restart required. TALRETECFinish compares
        /// ReturnCode with it.
        /// </summary>
        public const int ErrorSuccessRebootRequired = 3010;

        private readonly string msiFile;
        /// <summary>
        /// Starts signaled, so messages pass until Setup_ProgressDelay(true) resets it.
        /// </summary>
        private readonly ManualResetEvent resumeEvent = new ManualResetEvent(true);
        /// <summary>
        /// 1 counts up; -1 counts down for a rollback bar.
        /// </summary>
        private int progressDirection = 1;
        /// <summary>
        /// Ticks added per ActionData message. It is set by progress messages of type 1 and starts
        /// at 0, so ActionData moves nothing until then.
        /// </summary>
        private int actionDataStep = 0;

        /// <summary>
        /// Called without a null check from the worker thread once the session ends.
        /// </summary>
        public Action<Action> InUiThread { get; set; }
        public event Action SetupComplete;

        public string CurrentActionName { get; private set; }
        public int ProgressTotal { get; private set; }
        public int ProgressCurrentPosition { get; private set; }
        /// <summary>
        /// Read at every installer message. When true, the next message answers Cancel.
        /// </summary>
        public bool CancelRequested { get; set; }

        public string ErrorStatus { get; private set; }
        public string ErrorMessage { get; private set; }
        public int ReturnCode { get; private set; }

        public Setup(string msiFile, string logFile, bool writeLog)
        {
            this.msiFile = msiFile;

            if (writeLog)
            {
                // The installer does not make the log's folder.
                Directory.CreateDirectory(Path.GetDirectoryName(logFile));
                // Installer.EnableLog sets logging for the installer sessions that follow in this
                // process.
                Installer.EnableLog(InstallLogModes.Verbose | InstallLogModes.FatalExit | InstallLogModes.Error | InstallLogModes.Warning |
                                    InstallLogModes.User | InstallLogModes.Info | InstallLogModes.ResolveSource | InstallLogModes.OutOfDiskSpace |
                                    InstallLogModes.ActionStart | InstallLogModes.ActionData | InstallLogModes.CommonData | InstallLogModes.PropertyDump, logFile);
            }
        }

        public void StartInstall()
        {
            // The property named by talretecDirIniName gets InstallPath in quotes, so a path with
            // spaces stays one value.
            string commandLine = TALRETECPrepare.talretecDirIniName + "=\"" + TALRETECPrepare.InstallPath + "\"";

            if (TALRETECPrepare.IsCustomInstall)
            {
                // The feature list comes from SelectFeature first, then IniFileSelectFeature, then
                // the full list.
                string features = TALRETECPrepare.SelectFeature;
                if (string.IsNullOrEmpty(features))
                {
                    features = TALRETECPrepare.IniFileSelectFeature;
                }
                if (string.IsNullOrEmpty(features))
                {
                    features = TALRETECPrepare.FullFeatureList;
                }

                // A disabled IME is left out of every list; that is why the install is custom then.
                if (TALRETECPrepare.IsDisableDramezaIME)
                {
                    // Compared ignoring case. For example, "A,DramezaIME,B" gives "A,B".
                    features = string.Join(",", features.Split(',').Where(feature => !feature.Equals(TALRETECPrepare.MSI_FEATURE_NAME.DramezaIME.ToString(), StringComparison.OrdinalIgnoreCase)));
                }

                commandLine += " ADDLOCAL=" + features;
            }

            if (TALRETECPrepare.IsRestart == false)
            {
                // Added only when no restart was asked for, so the installer does not restart the
                // machine itself.
                commandLine += " REBOOT=ReallySuppress";
            }

            Start(() => Installer.InstallProduct(msiFile, commandLine));
        }

        public void StartChange()
        {
            // Installed features that are no longer chosen are removed.
            string[] selectFeatures = TALRETECPrepare.SelectFeature.Split(',');
            // For example, installed "A,B,C" with "A,C" selected gives ADDLOCAL=A,C REMOVE=B. With
            // nothing to remove, no REMOVE is passed.
            string removeFeatures = string.Join(",", TALRETECPrepare.InstalledFeature.Split(',').Where(feature => !selectFeatures.Contains(feature, StringComparer.OrdinalIgnoreCase)));

            string commandLine = "ADDLOCAL=" + TALRETECPrepare.SelectFeature;
            if (removeFeatures.Length != 0)
            {
                commandLine += " REMOVE=" + removeFeatures;
            }

            // Install level 0 with the Default state applies the ADDLOCAL and REMOVE properties to
            // the installed product.
            Start(() => Installer.ConfigureProduct(TALRETECPrepare.MsiProductCode, 0, InstallState.Default, commandLine));
        }

        public void StartUnInstall()
        {
            // The Absent state removes the whole product.
            Start(() => Installer.ConfigureProduct(TALRETECPrepare.MsiProductCode, 0, InstallState.Absent, string.Empty));
        }

        /// <summary>
        /// true holds the session at its next message, false lets it go on.
        /// </summary>
        public void Setup_ProgressDelay(bool isDelay)
        {
            if (isDelay)
            {
                // After Reset, the next WaitOne in OnInstallerMessage blocks the installer's
                // thread, and the session waits until Set is called.
                resumeEvent.Reset();
            }
            else
            {
                resumeEvent.Set();
            }
        }

        private void Start(Action session)
        {
            Thread worker = new Thread(() =>
            {
                // The installer's own dialogs are silenced, so messages of the four kinds passed
                // here come to OnInstallerMessage.
                Installer.SetInternalUI(InstallUIOptions.Silent);
                ExternalUIRecordHandler previousHandler = Installer.SetExternalUI(OnInstallerMessage,
                    InstallLogModes.ActionStart | InstallLogModes.ActionData | InstallLogModes.Progress | InstallLogModes.Error);

                try
                {
                    session();
                    // A completed session gives 3010 when the installer reports a required
                    // restart, otherwise 0.
                    ReturnCode = Installer.RebootRequired ? ErrorSuccessRebootRequired : 0;
                    ErrorStatus = TALRETECPrepare.strSuccess;
                }
                catch (InstallerException ex)
                {
                    ReturnCode = ex.ErrorCode;
                    ErrorStatus = "Failure";
                    // A message already recorded from an Error message is kept in place of the
                    // exception's text.
                    if (string.IsNullOrEmpty(ErrorMessage))
                    {
                        ErrorMessage = ex.Message;
                    }
                }
                finally
                {
                    // The previous handler is put back whether the session succeeded or failed.
                    Installer.SetExternalUI(previousHandler, InstallLogModes.None);
                }

                // Raised after the result fields are set, so handlers can read them.
                InUiThread(() => SetupComplete?.Invoke());
            });
            // A background thread does not keep the process alive after the windows close.
            worker.IsBackground = true;
            worker.Start();
        }

        private MessageResult OnInstallerMessage(InstallMessage messageType, Record messageRecord, MessageButtons buttons, MessageIcon icon, MessageDefaultButton defaultButton)
        {
            // Waits here for as long as the session is paused.
            resumeEvent.WaitOne();

            if (CancelRequested)
            {
                return MessageResult.Cancel;
            }

            switch (messageType)
            {
                case InstallMessage.ActionStart:
                    // Field 1 is the action's name, field 2 its description ("Copying new files").
                    CurrentActionName = messageRecord.GetString(2);
                    break;

                case InstallMessage.ActionData:
                    // For example, a step of 10 on a rollback bar lowers the position by 10.
                    ProgressCurrentPosition += actionDataStep * progressDirection;
                    break;

                case InstallMessage.Progress:
                    // Field 1 says what the other fields mean.
                    switch (messageRecord.GetInteger(1))
                    {
                        case 0: // reset: field 2 the total, field 3 1 for a backward (rollback) bar
                            ProgressTotal = messageRecord.GetInteger(2);
                            progressDirection = messageRecord.GetInteger(3) == 1 ? -1 : 1;
                            // A rollback bar starts full and counts down. For example, a total of
                            // 500 with field 3 set to 1 starts at 500.
                            ProgressCurrentPosition = progressDirection == 1 ? 0 : ProgressTotal;
                            break;
                        case 1: // action info: each ActionData moves field 2 ticks when field 3 is 1
                            actionDataStep = messageRecord.GetInteger(3) == 1 ? messageRecord.GetInteger(2) : 0;
                            break;
                        case 2: // report: field 2 ticks done
                            ProgressCurrentPosition += messageRecord.GetInteger(2) * progressDirection;
                            break;
                        case 3: // the total grows by field 2
                            ProgressTotal += messageRecord.GetInteger(2);
                            break;
                    }
                    break;

                case InstallMessage.Error:
                    // Each Error message replaces the last, so the most recent error's text is
                    // kept.
                    ErrorMessage = messageRecord.ToString();
                    break;
            }

            return MessageResult.None;
        }
    }
}
