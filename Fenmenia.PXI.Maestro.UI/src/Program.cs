/*
 * Starts the test plan UI. It installs global exception handlers, forces the invariant culture and
 * parses command-line switches, then optionally kills other running copies of the same executable
 * before running the TestPlanGUI form. Switches are gathered once into a static table keyed by
 * lowercase name and read back through GetCommandLineArgument. Unhandled exceptions from the UI
 * thread and from the domain both go through OnExceptionEvent, which logs them, shows a dialog,
 * and exits the application when the result is Abort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using System.Reflection;
using System.Security.Permissions;
using Microsoft.Win32;

namespace Fenmenia.PXI.Maestro.UI
{
    public static class Program
    {
        /// <summary>
        /// Maps lowercase switch name to value; a switch given without '=' maps to null, and bare
        /// arguments are stored under the default keyword.
        /// </summary>
        private static Dictionary<string, string> argumentsTable = new Dictionary<string, string>();

        private static void ParseCommandLineArguments(string[] commandLineArguments, string defaultKeyword)
        {
            if (commandLineArguments != null)
            {
                string data;
                // Used to skip the first element, which from Environment.GetCommandLineArgs is the
                // executable path.
                bool first = false;

                string[] splitArg;

                foreach (string i in commandLineArguments)
                {
                    if (!first)
                    {
                        first = true;
                        continue;
                    }

                    if (i.StartsWith("/") || i.StartsWith("-"))
                    {
                        // Strips only the leading '/' or '-' and splits on the first '=' only. So
                        // '/AutoRun=2' gives key 'autorun' with value '2', '-Kill' gives key
                        // 'kill' with value null, and a value may itself contain '='.
                        string keyName = i.Substring(1);
                        splitArg = keyName.Split(new char[] { '=' }, 2);
                        // A lone '/' or '-' gives an empty key and is ignored.
                        if ((splitArg.Length > 0x00) && (splitArg[0].Length > 0x00))
                        {
                            if (splitArg.Length > 0x01)
                                data = splitArg[0x01];
                            else
                                data = null;
                            // A repeated key, or a second bare argument, replaces the
                            // earlier value.
                            argumentsTable[splitArg[0x00].ToLower()] = data; // There will be no corresponding data if there is only a flag -
                        }
                    }
                    else
                    {
                        // A bare argument such as a plan path is stored under the default keyword;
                        // when there are several, the last one wins.
                        argumentsTable[defaultKeyword.ToLower()] = i;
                    }
                }
            }
        }
        /// <summary>
        /// Returns true whenever the switch appeared, even if its value is null, so callers can
        /// tell a bare flag from an absent switch. The lookup is case-insensitive because both
        /// sides are lowercased.
        /// </summary>
        private static bool GetCommandLineArgument(string keyword, out string data)
        {
            data = null;
            if (!string.IsNullOrEmpty(keyword))
            {
                keyword = keyword.ToLower();
                if (!argumentsTable.ContainsKey(keyword))
                {
                    data = null;
                    return false;
                }
                else
                {
                    data = argumentsTable[keyword];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the process-wide default culture by reflection, trying one public static member and
        /// two non-public static fields. Each attempt is independent, and one that does not exist
        /// on the running framework throws and is silently skipped.
        /// </summary>
        public static void SetDefaultCulture(CultureInfo culture)
        {
            Type t = typeof(CultureInfo);
            try
            {
                t.InvokeMember("DefaultThreadCurrentCulture",
                   ((BindingFlags.SetField | BindingFlags.Public) |
                     BindingFlags.Static), null, culture, new object[] { culture });
            }
            catch { }
            try
            {
                t.InvokeMember("s_userDefaultCulture",
                   ((BindingFlags.SetField | BindingFlags.NonPublic) |
                     BindingFlags.Static), null, culture, new object[] { culture });
            }
            catch { }
            try
            {
                t.InvokeMember("m_userDefaultCulture",
                    ((BindingFlags.SetField | BindingFlags.NonPublic) |
                      BindingFlags.Static), null, culture, new object[] { culture });
            }
            catch { }
        }

        [STAThread]
        static void Main()
        {
            Execute(Environment.GetCommandLineArgs());
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        public static void Execute(string[] args)
        {
            // Handlers are installed before anything else so that exceptions from the setup below
            // are also reported.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            // Ignore local culture, revert to US to prevent problems passing to DLL
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Also pushes the invariant culture into the process defaults so threads created later
            // do not fall back to the user's locale.
            SetDefaultCulture(Thread.CurrentThread.CurrentCulture);

            ParseCommandLineArguments(args, "TestPlan");
            string filename = null;
            // The plan file comes from a bare argument or a '/TestPlan=' switch; null means start
            // without a plan.
            if (!GetCommandLineArgument("TestPlan", out filename))
                filename = null;

            // AutoRunFlag 1=AutoRun, 0=No AutoRun
            int autoRunFlag = 0;
            string data;
            bool autoRunSet = GetCommandLineArgument("AutoRun", out data);
            if (autoRunSet) 
            {
                // A bare '/AutoRun' means 1 and '/AutoRun=0' turns it off. A value that does not
                // parse, such as '/AutoRun=yes', makes TryParse set 0, which is then reset to 1.
                autoRunFlag = 1;
                if (data != null)
                {
                    if (!int.TryParse(data, out autoRunFlag))
                    {
                        autoRunFlag = 1;
                    }
                }
            }

            bool autoExitset, killFlagSet;
            // Only presence matters for these two switches; their values are ignored and data is
            // simply overwritten.
            autoExitset = GetCommandLineArgument("AutoExit", out data);
            killFlagSet = GetCommandLineArgument("Kill", out data);
            if (!killFlagSet)
            {
                // Without a '/Kill' switch the per-user registry value decides. Any nonzero
                // integer enables killing, while a missing value, a non-numeric value or a read
                // error leaves it off.
                try
                {
                    object o = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Fenmenia\\PXI Maestro", "KillOtherMaestroProcesses", 0);
                    int i;
                    if (o != null && int.TryParse(o.ToString(), out i))
                    {
                        killFlagSet = (i != 0);
                    }
                }
                catch { }
            }

            if (killFlagSet)
            {
                Process p = Process.GetCurrentProcess();
                if (p != null)
                {
                    string name = p.ProcessName;
                    Process[] processes = Process.GetProcessesByName(name);
                    // Every other process with the same executable name is killed, skipping this
                    // one by id; a process that cannot be killed is ignored.
                    if (processes != null && processes.Length > 1)
                    {
                        int pid = p.Id;
                        foreach (Process p2 in processes)
                        {
                            if (p2.Id != pid)
                            {
                                try
                                {
                                    p2.Kill();
                                }
                                catch { }
                            }
                        }
                    }
                }

            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // autoRunFlag is passed as parsed, so values other than 0 and 1 reach the form
            // unchanged.
            Application.Run(new TestPlanGUI(filename, autoRunFlag, autoExitset)); // filename, autorunFlag
        }

        // Catch any unhandled exceptions that came from Windows.Forms
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs t)
        {
            // UI thread exceptions are shown with the ignore option, letting the user continue.
            OnExceptionEvent(sender, t.Exception, "ThreadException", true);
        }
        // Catch any unhandled exceptions that came from other sources (this is the last resort!)
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Domain exceptions are shown without the ignore option.
            OnExceptionEvent(sender, e.ExceptionObject, "DomainException", false);
        }

        private static void OnExceptionEvent(object sender, object exceptionObject, string source, bool canIgnore)
        {
            // Write to a log
            DialogResult oResult = DialogResult.None;
            try
            {
                // Each source name gets its own event source on first use; the two names passed in
                // are ThreadException and DomainException.
                if (!EventLog.SourceExists(source))
                {
                    EventLog.CreateEventSource(source, "Application");
                }
                EventLog log = new EventLog();
                log.Source = source;
                log.WriteEntry(ExceptionDialog.GetExceptionDetails(exceptionObject));

                // Display the exception message
                oResult = ShowExceptionMessage(sender, exceptionObject, canIgnore);
            }
            catch (Exception ex)
            {
                try
                {
                    // When logging fails the dialog has not been shown yet, so oResult is still
                    // None and the finally block shows it.
                    MessageBox.Show("Failed to write event log:\n" + ex.ToString(), "Fatal PXI Maestro Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch { }
            }
            finally
            {
                // None here means logging threw before the dialog was shown, so it is shown now.
                if (oResult == DialogResult.None)
                {
                    try
                    {
                        oResult = ShowExceptionMessage(sender, exceptionObject, canIgnore);
                    }
                    catch 
                    {
                        oResult = DialogResult.Abort;
                    }
                }
                // Abort comes both from the user's choice and from a dialog that could not be
                // shown, so a failing dialog also ends the application.
                if (oResult == DialogResult.Abort)
                    Application.Exit();
            }
        }

        private static DialogResult ShowExceptionMessage(object sender, object exceptionObject, bool canIgnore)
        {
            // Defaults to Abort so that a failure to show the dialog is treated as a request to
            // exit.
            DialogResult oResult = DialogResult.Abort;
            try
            {
                oResult = ExceptionDialog.ShowDialog(sender as IWin32Window,
                                                     exceptionObject,
                                                     null,
                                                     "PXI Maestro Exception",
                                                     canIgnore);
            }
            catch (Exception ex)
            {
                try
                {
                    MessageBox.Show(ex.ToString(), "Fatal PXI Maestro Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch { }
            }
            return oResult;
        }
    }
}
