using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Tests
{
    /// <summary>Runs the built host as a player would: a fresh save folder, commands on standard input.</summary>
    public sealed class GameHost : IDisposable
    {
        /// <summary>The guide's next button; three clicks page through the first-launch guide and past it.</summary>
        private const string NextGuidePage = "click Canvas/View_Main_Guide/View_Main_Guide/_next";

        public string SaveDir { get; } = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        public string Out { get; private set; }

        public string Log { get; private set; }

        /// <summary>The commands of a first launch: the guide paged through, then these.</summary>
        public static string[] AfterGuide(params string[] commands)
        {
            var all = new string[3 + commands.Length];
            all[0] = all[1] = all[2] = NextGuidePage;
            commands.CopyTo(all, 3);
            return all;
        }

        /// <summary>Starts the game, feeds it the commands and then quit, and keeps what it printed.</summary>
        public GameHost Run(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            start.Environment["GAME_SAVE_DIR"] = SaveDir;
            using (Process process = Process.Start(start))
            {
                var err = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                var input = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false));
                foreach (string command in commands) input.WriteLine(command);
                input.WriteLine("quit");
                input.Close();
                if (!process.WaitForExit(120000)) process.Kill();
                Out = output.Result;
                Log = err.Result;
            }
            return this;
        }

        /// <summary>What one command printed: the lines after its echo, up to the next command.</summary>
        public string After(string command, int occurrence = 0)
        {
            int at = -1;
            for (int i = 0; i <= occurrence; i++)
            {
                at = Out.IndexOf("> " + command + "\n", at + 1, StringComparison.Ordinal);
                if (at < 0) return null;
            }
            int start = at + command.Length + 3;
            int next = Out.IndexOf("\n> ", start - 1, StringComparison.Ordinal);
            return next < 0 ? Out.Substring(start) : Out.Substring(start, next - start + 1);
        }

        /// <summary>Leaves a file in the save folder, as an earlier run or build would have.</summary>
        public void WriteSave(string file, string content)
        {
            Directory.CreateDirectory(SaveDir);
            File.WriteAllText(Path.Combine(SaveDir, file), content, new UTF8Encoding(false));
        }

        public string SavedTable(string table)
        {
            return File.ReadAllText(Path.Combine(SaveDir, table + ".csv"), Encoding.UTF8);
        }

        public void Dispose()
        {
            if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
        }
    }
}
