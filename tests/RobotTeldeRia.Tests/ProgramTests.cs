/*
 * Checks the console program end to end. Each test writes a map file into a fresh temporary
 * folder, starts the program there with chosen arguments, feeds moves on standard input and
 * compares what it prints. Run and FolderWith share no state, so every test gets its own folder
 * and process.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace RobotTeldeRia.Tests
{
    /// <summary>
    /// Runs the built program as a user does: dotnet ConsoleApplication1.dll with its arguments,
    /// moves on standard input, in a temp folder that holds the maps.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Three rows walled by X. The middle row holds S, one empty cell and F, so two Right moves
        /// reach the finish.
        /// </summary>
        const string Corridor = "XXXXX\nXS-FX\nXXXXX\n";

        static string Run(string folder, string moves, params string[] args)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            // The program is started from the test output folder, but its working folder is the
            // temp folder, so a bare map name finds the file that FolderWith wrote.
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ConsoleApplication1.dll"));
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(moves);
                // Closing input marks the end of the moves, so the program is not left waiting for
                // more.
                process.StandardInput.Close();
                // Output is read to its end before WaitForExit, because waiting first could stall
                // once the output pipe fills.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        static string FolderWith(string fileName, string map)
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, fileName), map);
            return folder;
        }

        [Fact]
        public void MovesThatReachFinishPrintFinishedAndTheTrail()
        {
            string output = Run(FolderWith("map.txt", Corridor), "RR\n", "map.txt");

            Assert.EndsWith("X X X X X \nX S + F X \nX X X X X \nRobot finished!!!\n", output);
        }

        [Fact]
        public void MoveIntoStoneStopsWithItsMessageAndMakesNoLaterMove()
        {
            string output = Run(FolderWith("map.txt", Corridor), "DRR\n", "map.txt");

            // A refused move leaves the empty cell as it was and prints its message after a blank
            // line.
            Assert.EndsWith("X X X X X \nX S - F X \nX X X X X \n\nCan't move Down\n", output);
            Assert.DoesNotContain("finished", output);
        }

        [Fact]
        public void MoveIntoMovableBlockPushesItOneCell()
        {
            string output = Run(FolderWith("map.txt", "XXXXXX\nXSM-FX\nXXXXXX\n"), "R", "map.txt");

            Assert.EndsWith("X S o M F X \nX X X X X X \n", output);
        }

        [Theory]
        [InlineData("-help")]
        [InlineData("map.txt", "0")]
        public void HelpAndBadCommandLinePrintHelpAndLoadNoMap(params string[] args)
        {
            // The folder holds only input.txt, so the absence of any "X X" row text shows that no
            // map was printed.
            string output = Run(FolderWith("input.txt", Corridor), "", args);

            Assert.StartsWith("Check program for task\n", output);
            Assert.DoesNotContain("X X", output);
        }

        [Fact]
        public void MissingMapFilePrintsNotFound()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;

            string output = Run(folder, "", "missing.txt");

            Assert.Equal("Could not find file '" + Path.Combine(folder, "missing.txt") + "'.\n", output);
        }

        [Theory]
        [InlineData("input.txt")]
        [InlineData("input.txt", "-t", "1")]
        [InlineData("map.txt", "map.txt", "-t", "1")]
        [InlineData("map.txt", "-t", "1", "map.txt")]
        public void LoadsInputTxtByDefaultAndTheNamedFileAfterOrBeforeDelay(string fileName, params string[] args)
        {
            // With no name given, input.txt is loaded. A named file is also found whether it comes
            // before or after the -t option and its value.
            string output = Run(FolderWith(fileName, Corridor), "RR\n", args);

            Assert.EndsWith("Robot finished!!!\n", output);
        }
    }
}
