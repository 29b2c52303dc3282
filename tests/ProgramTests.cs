/*
 * Runs the built program as a child process with typed commands on standard input, then checks
 * what it prints and its exit code. Each Run is a separate start, so state passes between runs
 * only through the database file the program keeps in the working folder. Tests therefore seed
 * rows with earlier runs and read back the listing that a later run prints before its menu.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DeltaServer.Tests
{
    /// <summary>
    /// Starts the built program as its users do, in a fresh working folder, with typed input.
    /// </summary>
    public class ProgramTests
    {
        private const string Menu = "--------------------------";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty folder and so
        /// its own database file.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("deltaserver").FullName;

        private (string Output, int ExitCode) Run(string input)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "DeltaServer.dll"))
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(input);
                // Closing input ends it after the typed lines; otherwise the child could block
                // waiting for more input while ReadToEnd waits for output.
                process.StandardInput.Close();
                // Line endings are normalized so the expected strings can use \n on any platform.
                string output = process.StandardOutput.ReadToEnd().Replace("\r\n", "\n");
                process.WaitForExit();
                return (output, process.ExitCode);
            }
        }

        private string Listing()
        {
            string output = Run("").Output;
            // Empty input prints only the listing and the menu; the text before the first dashed
            // line holds four lines per employee: id, name, city, designation.
            return output.Substring(0, output.IndexOf(Menu));
        }

        [Fact]
        public void StartListsEmployeesThatEarlierRunsInserted()
        {
            Run("i\nAnn\nParis\nDev\n");
            Run("i\nBob\nRome\nQA\n");

            Assert.Equal("1\nAnn\nParis\nDev\n2\nBob\nRome\nQA\n", Listing());
        }

        [Fact]
        public void UpdateChangesCityAndDesignationOnly()
        {
            Run("i\nAnn\nParis\nDev\n");
            Run("u\n1\nRome\nLead\n");

            Assert.Equal("1\nAnn\nRome\nLead\n", Listing());
        }

        [Fact]
        public void DeleteRemovesTheRow()
        {
            Run("i\nAnn\nParis\nDev\n");
            Run("i\nBob\nRome\nQA\n");
            Run("d\n1\n");

            Assert.Equal("2\nBob\nRome\nQA\n", Listing());
        }

        [Fact]
        public void ExitEndsAtOnceWithCodeZero()
        {
            (string output, int exitCode) = Run("e\n");

            Assert.Equal(0, exitCode);
            Assert.EndsWith("======================================\n\ne\n", output);
        }

        [Fact]
        public void HarmlessMistakesAreHandled()
        {
            string output = Run("i\n").Output;
            Assert.DoesNotContain("Exception", output);
            // A bare "i" still inserts row 1 with empty name, city and designation.
            Assert.Equal("1\n\n\n\n", Listing());

            // Id 7 does not exist, so the update and the delete leave the listing unchanged.
            Run("u\n7\nRome\nLead\n");
            Run("d\n7\n");
            Assert.Equal("1\n\n\n\n", Listing());
        }

        [Fact]
        public void EachRunEndsByPrintingCapturedChanges()
        {
            Run("i\nAnn\nParis\nDev\n");
            Run("i\nBob\nRome\nQA\n");
            Run("u\n1\nOslo\nLead\n");
            Run("d\n2\n");

            Assert.EndsWith("x\nBob\nDelete\nAnn\nInsert\nBob\nInsert\nAnn\nUpdate\n", Run("x\n").Output);
        }
    }
}
