/*
 * Allows only one running instance by holding a named mutex. When another copy already holds the
 * mutex, it tries to end that copy or bring its window to the front. CheckMutex tries to take the
 * mutex without waiting. If that fails, it asks activateMainProcess, and only when a windowless
 * copy was killed does it wait and try a fresh mutex. ActivateProcess uses the same
 * kill-or-activate rule for any process name and does not involve the mutex.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.ComponentModel;

namespace Dorlania.CYTETEC.Presentation.Common.Check
{
    class CustomMutex
    {
        /// <summary>
        /// Only SW_RESTORE is used here, to restore a minimised window before it is brought to the
        /// front.
        /// </summary>
        public enum ShowWindowEnum
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11
        }

        [DllImport("USER32.DLL", CharSet = CharSet.Auto, SetLastError = false)]
        static extern bool IsIconic(IntPtr hWnd);
        [DllImport("USER32.DLL", CharSet = CharSet.Auto, SetLastError = false)]
        static extern int ShowWindowAsync(IntPtr hWnd, ShowWindowEnum nCmdShow);
        [DllImport("USER32.DLL", CharSet = CharSet.Auto, SetLastError = false)]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Returns a mutex this thread owns when it is the only holder of mutexName, or null when
        /// another copy keeps it.
        /// </summary>
        public static Mutex CheckMutex(string mutexName, bool isActivate = true)
        {
            Mutex mutex = new Mutex(false, mutexName);
            
            // A zero timeout makes WaitOne a non-blocking check: false means another holder owns
            // the mutex right now.
            if (!mutex.WaitOne(0, false))
            {
                bool activate = false;
                if (isActivate)
                {
                    activate = activateMainProcess();
                }

                GC.KeepAlive(mutex);
                mutex.Close();

                // activate is true only when a windowless copy was killed; merely bringing a
                // window forward yields false, so this instance returns null.
                if (activate)
                {
                    // The pause gives the killed process time to exit, so its ownership is
                    // released or abandoned before the retry.
                    System.Threading.Thread.Sleep(1000);

                    Mutex cmutex = new Mutex(false, mutexName);
                    bool owned;
                    try
                    {
                        owned = cmutex.WaitOne(0, false);
                    }
                    catch (AbandonedMutexException)
                    {
                        // The killed copy left the mutex abandoned; ownership passes to this thread.
                        owned = true;
                    }
                    if (owned)
                    {
                        return cmutex;
                    }
                }
                return null;
            }

            return (mutex);
        }

        /// <summary>
        /// Compares other processes with the same process name by executable file name, ignoring
        /// case. The first windowless, untitled match is killed and true is returned. Matches that
        /// have a window are restored and brought forward, and the result is false.
        /// </summary>
        private static bool activateMainProcess()
        {
            Process currentProcess = Process.GetCurrentProcess();

            Process[] procs = Process.GetProcessesByName(currentProcess.ProcessName);
            try
            {
                foreach (Process proc in procs)
                {
                    if (proc.Id != currentProcess.Id)
                    {
                        // Reading MainModule of another process can throw Win32Exception, so that
                        // process is skipped and the loop goes on.
                        try
                        {
                            if (string.Compare(Path.GetFileName(proc.MainModule.FileName), Path.GetFileName(currentProcess.MainModule.FileName), true) == 0)
                            {
                                if (proc.MainWindowHandle == IntPtr.Zero && string.IsNullOrEmpty(proc.MainWindowTitle))
                                {
                                    proc.Kill();
                                    return (true);
                                }

                                if (IsIconic(proc.MainWindowHandle))
                                {
                                    ShowWindowAsync(proc.MainWindowHandle, ShowWindowEnum.SW_RESTORE);
                                }
                                SetForegroundWindow(proc.MainWindowHandle);
                            }
                        }
                        catch (Win32Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            { 
            }

            return (false);
        }

        /// <summary>
        /// Windowless copies named ProcessName are killed and the scan continues. The first copy
        /// with a window is restored and brought forward, which ends the scan with true. Exceptions
        /// only skip that process.
        /// </summary>
        public static bool ActivateProcess(string ProcessName)
        {
            bool activated = false;
            Process currentProcess = Process.GetCurrentProcess();

            Process[] procs = Process.GetProcessesByName(ProcessName);
            foreach (Process proc in procs)
            {
                if (proc.Id != currentProcess.Id)
                {
                    try
                    {
                        if (proc.MainWindowHandle == IntPtr.Zero && string.IsNullOrEmpty(proc.MainWindowTitle))
                        {
                            proc.Kill();
                        }
                        else
                        {
                            if (IsIconic(proc.MainWindowHandle))
                            {
                                ShowWindowAsync(proc.MainWindowHandle, ShowWindowEnum.SW_RESTORE);
                            }
                            SetForegroundWindow(proc.MainWindowHandle);
                            activated = true;
                            break;
                        }
                    }
                    catch
                    {
                        activated = false;
                    }
                }
            }
            return (activated);
        }
    }
}
