using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Xml;
using System.Web;

// Left out of the build: the periodic offline-period check of floating licences. QlmTimerEvent
// needs members that exist nowhere in these sources (actionStatisticsContext, IsFloatingLicense,
// GetServerUrlAndFloatingLicenseData, CheckHasOfflinePeriodExceeded, GetOfflineLicenseExpireDate),
// and nothing but RestartQlmTimer starts it. Moved here from QlmLicense.ErrorResponses.cs and
// QlmLicense.LicenseModelTypes.cs.
namespace DorveTo
{
    public partial class QlmLicense
    {
        /// <summary>
        /// Timer callback. A call that arrives while another is running logs event 590 and returns
        /// at once.
        /// </summary>
        public void QlmTimerEvent(object stateInfo)
        {
            // Stays false unless this call is skipped as overlapping. The finally block then
            // leaves the flag set for the call still running, and clears it otherwise.
            var token = false;
            try
            {
                LogEvent_Old(EventLogEntryType.Information, 570, "QlmTimerEvent", string.Format(
                    "productID={0},serialNumber={1},actionStatisticsContext={2}",
                    ProductID,
                    OfflinePeriodExceededAction,
                    actionStatisticsContext));

                if (inTimerCallback)
                {
                    token = true;
                    LogEvent_Old(EventLogEntryType.Information, 590, "QlmTimerEvent", "QlmTimerEvent: previous call still in progress");
                    return;
                }

                // Set only after the overlap check, so every path below, including early returns
                // and exceptions, clears it in the finally block.
                inTimerCallback = true;
                var serverUrl = string.Empty;
                var floatingLicenseData = string.Empty;
                if (IsFloatingLicense)
                {
                    GetServerUrlAndFloatingLicenseData(ref serverUrl, ref floatingLicenseData);
                    // Gives up only when both values are blank. If either one is present, the
                    // offline check still runs.
                    if (string.IsNullOrWhiteSpace(serverUrl) && string.IsNullOrWhiteSpace(floatingLicenseData))
                    {
                        LogEvent_Old(EventLogEntryType.Error, 575, "QlmTimerEvent", "QlmTimerEvent Error: Server url or floating license data is empty");
                        return;
                    }

                    // Floating license data is dropped when no computer ID is set, so the check
                    // falls back to the server URL alone.
                    if (!string.IsNullOrWhiteSpace(floatingLicenseData) && string.IsNullOrWhiteSpace(computerID))
                    {
                        floatingLicenseData = string.Empty;
                        LogEvent_Old(EventLogEntryType.Warning, 760, "QlmTimerEvent", "Clear floatingLicenseData because how not use it.");
                    }

                    var ret = CheckHasOfflinePeriodExceeded(serverUrl, floatingLicenseData);
                    // Acts only when the offline check returns something other than -1 and an
                    // action other than DoNothing is configured.
                    if (ret != -1 && OfflinePeriodExceededAction != EOfflinePeriodExceededAction.DoNothing)
                    {
                        EServerErrorCode errorCode = default;
                        string errorMsg = null;
                        var hr = GetOfflineLicenseExpireDate(string.Empty, serverUrl, floatingLicenseData, computerID, ref errorCode, ref errorMsg);
                        if (hr == false)
                        {
                            LogEvent_Old(EventLogEntryType.Warning, 580, "QlmTimerEvent", "QlmTimerEvent Error: Cannot process offline period exceeded action: " + OfflinePeriodExceededAction.ToString());
                            // The actions are tested in order: exit, throw, fire event. Exit
                            // returns before the others are reached.
                            var processStr = offlinePeriodExceededAction == EOfflinePeriodExceededAction.ExitApp;
                            if (processStr == true)
                            {
                                LogEvent_Old(EventLogEntryType.Warning, 581, "QlmTimerEvent", "QlmTimerEvent Error: The exit application");
                                // Ends the process with exit code 4, so the finally block and any
                                // later action never run.
                                Environment.Exit(4);
                                return;
                            }
                            var bThrowException = offlinePeriodExceededAction == EOfflinePeriodExceededAction.ThrowException;
                            if (bThrowException == true)
                            {
                                LogEvent_Old(EventLogEntryType.Warning, 582, "QlmTimerEvent", "QlmTimerEvent Error: Throw exception");
                                // Thrown inside the outer try, so it is caught below and passed to
                                // ReportException rather than reaching the timer's caller.
                                throw new QLMException(errorMsg);
                            }
                            var bFireEvent = offlinePeriodExceededAction == EOfflinePeriodExceededAction.FireEvent;
                            if (bFireEvent == true)
                            {
                                LogEvent_Old(EventLogEntryType.Information, 583, "QlmTimerEvent", "QlmTimerEvent Error: Fire event callback");
                                var eventArgs = new OfflinePeriodExceeded_EventArgs();
                                eventArgs.ServerErrorCode = errorCode;
                                eventArgs.ErrorMsg = errorMsg;
                                eventArgs.ActivationKey = ActivationKey;
                                // The event handler takes precedence. The ref-style callback runs
                                // only when no handler is attached, so at most one of them is
                                // invoked.
                                if (offlinePeriodExceededHandler != null)
                                {
                                    offlinePeriodExceededHandler(this, eventArgs);
                                }
                                else if (offlinePeriodExceededCallack != null)
                                {
                                    IOfflinePeriodExceeded_EventArgs cbeventArgs = eventArgs;
                                    offlinePeriodExceededCallack(ref cbeventArgs);
                                }
                            }
                            
                        }
                        else
                        {
                            LogEvent_Old(EventLogEntryType.Information, 571, "QlmTimerEvent", "QlmTimerEvent Error: Get mail expireddate fail");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }
            finally
            {
                // Restores the flag on every path, including early returns and exceptions.
                inTimerCallback = token;
            }
        }

        private void RestartQlmTimer()
        {
            // The old timer is disposed first so that two timers never fire QlmTimerEvent in
            // parallel. Any failure while disposing is ignored so the restart still goes ahead.
            if (qlmTimer != null)
            {
                try
                {
                    qlmTimer.Dispose();
                }
                catch { }
            }
            try
            {
                // A frequency of -1 or server validation being off leaves no timer running,
                // because the previous timer has already been disposed above.
                if (qlmTimerFrequency != -1 && validateOnServer)
                {
                    // Minutes are converted to milliseconds in int arithmetic, so a frequency or
                    // delay above about 35791 minutes overflows; the timer constructor then sees a
                    // negative value and throws, and the catch below logs it.
                    int delayStart = qlmTimerDelayStart * 1000 * 60;
                    int repeatIn = qlmTimerFrequency * 1000 * 60;
                    LogEvent((int)EventLogEntryType.Information, 600, StringTable.GetErrorMessage(152013), string.Format("Timer starting ({0} ms delay, {1} ms interval, {2} frequency)", delayStart, repeatIn, qlmTimerFrequency));
                    // The timer passes this instance as state and fires first after delayStart,
                    // then every repeatIn milliseconds. A delay of 0 fires it at once.
                    qlmTimer = new System.Threading.Timer(QlmTimerEvent, this, delayStart, repeatIn);
                }
            }
            catch (Exception exception)
            {
                LogEvent((int)EventLogEntryType.Error, 605, StringTable.GetErrorMessage(152013), string.Format("Timer ({0} delay, {1} frequency) failed to start: {2}", qlmTimerDelayStart, qlmTimerFrequency, exception.Message));
            };
        }

    }
}
