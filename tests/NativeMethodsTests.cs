/*
 * Checks the log-enabling call against a temporary file and pins the integer values of the log
 * mode flags. The first test seeds the file, enables logging twice, and reads the file after each
 * call to see whether the seeded text survives.
 */
using System.IO;
using Xunit;
using static Gui.NativeMethods;

namespace Gui.Tests
{
    public class NativeMethodsTests
    {
        [Fact]
        public void MsiEnableLog_OverwritesAnExistingLogUnlessAppendIsSet()
        {
            string path = Path.GetTempFileName();
            try
            {
                var mode = INSTALLLOGMODE.ERROR | INSTALLLOGMODE.WARNING | INSTALLLOGMODE.INFO;
                File.WriteAllText(path, "earlier entries");

                // With append set, the call returns zero and leaves the seeded text unchanged.
                Assert.Equal(0u, NativeMethods.MsiEnableLog(mode, path, INSTALLLOGATTRIBUTES.INSTALLLOGATTRIBUTES_APPEND));
                Assert.Equal("earlier entries", File.ReadAllText(path));

                // Without attributes, the same file comes back empty.
                Assert.Equal(0u, NativeMethods.MsiEnableLog(mode, path, INSTALLLOGATTRIBUTES.INSTALLLOGATTRIBUTES_NONE));
                Assert.Equal("", File.ReadAllText(path));
            }
            finally
            {
                // Runs even when an assertion fails, so the temporary file is removed either way.
                File.Delete(path);
            }
        }

        /// <summary>
        /// Each mode is the bit chosen by its message kind's top byte; the documented pairs share a bit.
        /// </summary>
        [Theory]
        [InlineData((int)INSTALLLOGMODE.FATALEXIT, 1)]
        [InlineData((int)INSTALLLOGMODE.ERROR, 2)]
        [InlineData((int)INSTALLLOGMODE.ACTIONSTART, 256)]
        [InlineData((int)INSTALLLOGMODE.FILESINUSE, 32)]
        [InlineData((int)INSTALLLOGMODE.PROPERTYDUMP, (int)INSTALLLOGMODE.PROGRESS)]
        [InlineData((int)INSTALLLOGMODE.VERBOSE, (int)INSTALLLOGMODE.INITIALIZE)]
        [InlineData((int)INSTALLLOGMODE.EXTRADEBUG, (int)INSTALLLOGMODE.TERMINATE)]
        [InlineData((int)INSTALLLOGMODE.LOGONLYONERROR, (int)INSTALLLOGMODE.SHOWDIALOG)]
        public void InstallLogMode_HasTheValueItsMessageKindGives(int mode, int expected)
        {
            // Each paired case passes only when both flags hold the same integer.
            Assert.Equal(expected, mode);
        }
    }
}
