/*
 * Starts the Windows Forms OCR application as a single running copy. Main first tries to end other
 * processes whose normalized name matches its own. It then records the executable path and the
 * roaming application-data folder in GlobalParams.GlobalMemory, builds OCR3_4.Form1 and runs its
 * message loop. Names on both sides are normalized the same way: lower-cased, then shortened by 4
 * or 7 trailing characters when they end with StringTable entries 186 or 198. Each process or
 * string operation goes through a small internal helper that casts an object argument and calls
 * one member.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace OcrLauncher
{
    static class Launcher
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main(string[] args)
        {
            // The static constructor has already made this same call through InitializeLibrary
            // before Main's body runs.
            Bootstrapper.kLjw4iIsCLsZtxc4lksN0j();
            try
            {
                // This runs before any global state is set or any form is created, so matching
                // copies are ended before this one shows its window.
                KillOtherInstances(Process.GetCurrentProcess());

                // These paths are stored before Form1 is constructed, so the form can read them
                // while it initializes.
                GlobalParams.GlobalMemory.AppStartFile = Application.ExecutablePath;
                GlobalParams.GlobalMemory.AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                RuntimeInitializer.hUUy6m3zVJMQU();
                OCR3_4.Form1 form = new OCR3_4.Form1();
                OCR340Library.LogFile.WriteLog(StringTable.vJJcEuMLy(94));
                Application.Run(form);
            }
            catch (Exception ex)
            {
                // Any exception from startup or from the form's message loop ends up here and is
                // only logged, after which Main returns and the process exits.
                OCR340Library.LogFile.WriteLog("Exception at Main():-", ex);
            }

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        private static void KillOtherInstances(object current)
        {
            // Lower-casing makes the later == comparison ignore letter case, so "OcrApp" and
            // "ocrapp" match.
            string name = (string)ToLowerString(GetProcessName(current));
            if (EndsWithText(name, LookupString(186)))
            {
                // Keeps all but the last 4 characters; an 8-character name "abcdefgh" becomes
                // "abcd". Both suffix checks run in order, so one name can be shortened twice.
                name = (string)SubstringOf(name, 0, GetLength(name) - 4);
            }
            if (EndsWithText(name, LookupString(198)))
            {
                name = (string)SubstringOf(name, 0, GetLength(name) - 7);
            }

            // The snapshot includes the current process, which the Id check below excludes.
            Process[] processes = (Process[])GetAllProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];
                if (GetStartInfo(process) != null)
                {
                    // Other processes' names get exactly the same normalization as the current
                    // one, so a copy named with either suffix still compares equal.
                    string otherName = (string)ToLowerString(GetProcessName(process));
                    if (EndsWithText(otherName, LookupString(186)))
                    {
                        otherName = (string)SubstringOf(otherName, 0, GetLength(otherName) - 4);
                    }
                    if (EndsWithText(otherName, LookupString(198)))
                    {
                        otherName = (string)SubstringOf(otherName, 0, GetLength(otherName) - 7);
                    }
                    // Comparing Ids keeps the current process from killing itself, since its own
                    // normalized name always equals name.
                    if (StringEquals(otherName, name) && GetProcessId(process) != GetProcessId(current))
                    {
                        try
                        {
                            // A failed kill is ignored so the loop still goes on to the remaining
                            // processes and to disposing this one.
                            KillProcess(process);
                        }
                        catch
                        {
                        }
                    }
                }
                // Every Process from the snapshot is disposed whether or not it matched, releasing
                // the handle it holds.
                DisposeComponent(process);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        static Launcher()
        {
            // The type's static constructor runs before Main first executes.
            InitializeLibrary();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetProcessName(object o)
        {
            return ((System.Diagnostics.Process) o).ProcessName;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object ToLowerString(object o)
        {
            return ((string) o).ToLower();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object LookupString(int o)
        {
            // Returns the StringTable entry for the given index. Only indexes 186 and 198 are used
            // for the suffix checks here.
            return StringTable.vJJcEuMLy(o);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool EndsWithText(object o, object z)
        {
            return ((string) o).EndsWith((string) z);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static int GetLength(object o)
        {
            return ((string) o).Length;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object SubstringOf(object o, int z, int aa)
        {
            return ((string) o).Substring(z, aa);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetAllProcesses()
        {
            return Process.GetProcesses();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetStartInfo(object o)
        {
            return ((System.Diagnostics.Process) o).StartInfo;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool StringEquals(object o, object z)
        {
            // Uses the string == operator, an ordinal, case-sensitive comparison. It relies on
            // both names having already been lower-cased.
            return (string) o == (string) z;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static int GetProcessId(object o)
        {
            return ((System.Diagnostics.Process) o).Id;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void KillProcess(object o)
        {
            ((System.Diagnostics.Process) o).Kill();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void DisposeComponent(object o)
        {
            ((System.ComponentModel.Component) o).Dispose();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void InitializeLibrary()
        {
            // Main repeats this same call.
            Bootstrapper.kLjw4iIsCLsZtxc4lksN0j();
        }
    }
}
