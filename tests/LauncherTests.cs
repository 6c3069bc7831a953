/*
 * The tests run the built program as a child process and judge it by its exit state and by Log.txt
 * in the test folder. Each test deletes the log and starts the program with Start. It then waits
 * with WaitForLog until the start-up line has been counted, and uses End in finally so that no
 * copy keeps running after a failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace OcrLauncher.Tests
{
    /// <summary>
    /// Starts the built program as the README does. Every test that starts it stays in this class,
    /// so they run one after another: each start ends the other running copies.
    /// </summary>
    public class LauncherTests
    {
        static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Log = Path.Combine(Folder, "Log.txt");
        static readonly string StartUpLine = StringTable.vJJcEuMLy(94);

        static Process Start(bool display = true)
        {
            // The quotes keep a path with spaces as one argument.
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Folder, "OcrLauncher"), "\"" + Path.Combine(Folder, "OcrLauncher.exe") + "\"");
            // EnvironmentVariables only reaches the child when UseShellExecute is false.
            info.UseShellExecute = false;
            if (!display)
            {
                // The removal changes only the child's copy of the environment and leaves it no
                // display.
                info.EnvironmentVariables.Remove("DISPLAY");
            }
            return Process.Start(info);
        }

        static int CountInLog(string text)
        {
            try
            {
                // Regex.Escape makes the text match literally, and a missing log counts as zero.
                return File.Exists(Log) ? Regex.Matches(File.ReadAllText(Log), Regex.Escape(text)).Count : 0;
            }
            catch (IOException)
            {
                // A failed read counts as zero, so WaitForLog polls again instead of failing.
                return 0;
            }
        }

        static void WaitForLog(string text, int count)
        {
            // This is at most 600 polls 100 ms apart, about 60 seconds.
            for (int i = 0; i < 600 && CountInLog(text) < count; i++)
            {
                Thread.Sleep(100);
            }
            // The check is exact, so an extra start-up line fails it too.
            Assert.Equal(count, CountInLog(text));
        }

        static void End(Process process)
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
            process.Dispose();
        }

        [Fact]
        public void StartLogsItsLineAndKeepsTheWindowOpen()
        {
            File.Delete(Log);
            Process program = Start();
            try
            {
                WaitForLog(StartUpLine, 1);
                // The program must still be running two seconds after the line appears.
                Thread.Sleep(2000);
                Assert.False(program.HasExited);
                Assert.DoesNotContain("Exception", File.ReadAllText(Log));
            }
            finally
            {
                End(program);
            }
        }

        [Fact]
        public void StartWithoutDisplayLogsTheErrorAndExitsNormally()
        {
            File.Delete(Log);
            using (Process program = Start(display: false))
            {
                Assert.True(program.WaitForExit(60000));
                Assert.Equal(0, program.ExitCode);
            }
            Assert.Matches(@"Exception at Main\(\):-\s+System\.\w+Exception", File.ReadAllText(Log));
            // The error came before start-up finished.
            Assert.Equal(0, CountInLog(StartUpLine));
        }

        [Fact]
        public void SecondStartEndsTheCopyAlreadyRunning()
        {
            File.Delete(Log);
            Process first = Start();
            Process second = null;
            try
            {
                WaitForLog(StartUpLine, 1);
                second = Start();
                Assert.True(first.WaitForExit(60000));
                // The log was not deleted between starts, so it holds both start-up lines.
                WaitForLog(StartUpLine, 2);
                Thread.Sleep(2000);
                Assert.False(second.HasExited);
            }
            finally
            {
                End(first);
                if (second != null)
                {
                    End(second);
                }
            }
        }
    }
}
