/*
 * Runs two built Windows tools under mono against built libraries: the NVRAM utility on a user
 * module, and the header tool on the main library and on HeaderFixture. Tools.Output builds each
 * path from the solution root, project, build configuration and target framework, so the tools and
 * their inputs must already be built.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class ToolTests
    {
        static readonly string NVRamUtility = Tools.Output("NVRamUtility", "net48", "NVRamUtility.exe");
        static readonly string SimplHeader = Tools.Output("Crestron.Simpl.Header", "net48", "CrestronSimplHeader.exe");

        [Fact]
        public void NVRamUtilityReportsTheModulesUsage()
        {
            string module = Tools.Output("UserModule_RALRAREX_BLU_GENERIC_CONTROL_MODULE_V1_0", "netstandard2.0", "UserModuleRALRAREXBLUGENERICCONT.dll");

            // The second argument is the encoding.
            var (exitCode, output) = Tools.Mono(NVRamUtility, module, "1");

            Assert.Equal(0, exitCode);
            Assert.Contains("Total NVRAM Usage: 0", output);
        }

        [Fact]
        public void NVRamUtilityWantsTwoArguments()
        {
            var (exitCode, output) = Tools.Mono(NVRamUtility, "module.dll");

            // With one argument the tool prints its usage and exits with 255.
            Assert.Equal(255, exitCode);
            Assert.StartsWith("Usage: NVRAMUTILITY ModuleName.DLL Encoding", output);
        }

        static string Header(string library, string extension)
        {
            // A random name in the temp folder; the extension picks the kind of header written.
            string header = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
            Tools.Mono(SimplHeader, library, header);
            string text = File.ReadAllText(header);
            File.Delete(header);
            // Line endings are normalized so the \n patterns below match on any platform.
            return text.Replace("\r\n", "\n");
        }

        [Theory]
        [InlineData(".h")]
        [InlineData(".api")]
        public void SimplHeaderDescribesTheLibrary(string extension)
        {
            string text = Header(Tools.Output("MeltaNex", "netstandard2.0", "MeltaNex.dll"), extension);

            Assert.Contains("class StateComponent", text);
            // The .api form puts an opening brace on the line after the namespace; the .h form is
            // checked only for the namespace line.
            Assert.Contains(extension == ".api" ? "namespace MeltaNex.Components;\n{" : "namespace MeltaNex.Components;\n", text);
        }

        [Fact]
        public void SimplHeaderDeclaresAnotherNamespacesClassWhereItsArraysAreUsed()
        {
            string text = Header(Tools.Output("tests/HeaderFixture", "netstandard2.0", "HeaderFixture.dll"), ".h");

            // Everything before the Walls namespace is the Rooms part, where Wall must be declared
            // ahead of its use.
            string rooms = text.Substring(0, text.IndexOf("namespace HeaderFixture.Walls;"));
            Assert.Contains("namespace HeaderFixture.Rooms;", rooms);
            Assert.Contains("class Wall;", rooms);
            Assert.Contains("HeaderFixture.Walls.Wall Walls[];", rooms);
            Assert.Contains("HeaderFixture.Walls.Wall Tiles[][];", rooms);
            // The two-dimensional Grid is written like the jagged Tiles, as [][].
            Assert.Contains("HeaderFixture.Walls.Wall Grid[][];", rooms);
        }
    }
}
