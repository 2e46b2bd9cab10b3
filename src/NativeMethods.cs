/*
 * Declares a P/Invoke binding to the Windows Installer call that turns on logging, plus the enums
 * its arguments use. Each log-mode value is a single bit whose position comes from a message-type
 * code, so callers OR mode values together. They then pass the result, a file path and attribute
 * flags to MsiEnableLog.
 */
using System.Runtime.InteropServices;

namespace Gui
{
    internal class NativeMethods
    {
        /// <summary>
        /// ExactSpelling binds exactly to the Unicode entry point MsiEnableLogW, and
        /// CharSet.Unicode marshals logFile as UTF-16 to match it. The uint result is a Windows
        /// error code, where zero means success.
        /// </summary>
        [DllImport("msi.dll", EntryPoint="MsiEnableLogW", ExactSpelling=true, CharSet=CharSet.Unicode)]
        public static extern uint MsiEnableLog(
            INSTALLLOGMODE mode,
            string logFile,
            INSTALLLOGATTRIBUTES attributes
        );

        internal enum INSTALLLOGMODE
        {
            /// <summary>
            /// Bit position is the message code's top byte masked to its low four bits. ERROR is
            /// 0x01000000: shifting right by 24 gives 1, masking keeps 1, and 1 &lt;&lt; 1 gives 2.
            /// FATALEXIT gives 1 &lt;&lt; 0 = 1, and FILESINUSE (5) gives 32.
            /// </summary>
            FATALEXIT = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_FATALEXIT)     >> 24) & 0x0F)),
            ERROR = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_ERROR)           >> 24) & 0x0F)),
            WARNING = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_WARNING)         >> 24) & 0x0F)),
            USER = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_USER)            >> 24) & 0x0F)),
            INFO = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_INFO)           >> 24) & 0x0F)),
            RESOLVESOURCE = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_RESOLVESOURCE)  >> 24) & 0x0F)),
            OUTOFDISKSPACE = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_OUTOFDISKSPACE) >> 24) & 0x0F)),
            ACTIONSTART = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_ACTIONSTART)    >> 24) & 0x0F)),
            ACTIONDATA = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_ACTIONDATA)     >> 24) & 0x0F)),
            COMMONDATA = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_COMMONDATA)     >> 24) & 0x0F)),
            /// <summary>
            /// PROPERTYDUMP and PROGRESS share the 0x0A code and so both equal 1024. VERBOSE,
            /// EXTRADEBUG and LOGONLYONERROR likewise share values with INITIALIZE, TERMINATE and
            /// SHOWDIALOG.
            /// </summary>
            PROPERTYDUMP = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_PROGRESS)       >> 24) & 0x0F)),
            VERBOSE = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_INITIALIZE)     >> 24) & 0x0F)),
            EXTRADEBUG = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_TERMINATE)      >> 24) & 0x0F)),
            LOGONLYONERROR = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_SHOWDIALOG)    >> 24) & 0x0F)),
            PROGRESS = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_PROGRESS)       >> 24) & 0x0F)),
            INITIALIZE = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_INITIALIZE)     >> 24) & 0x0F)),
            TERMINATE = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_TERMINATE)      >> 24) & 0x0F)),
            SHOWDIALOG = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_SHOWDIALOG)    >> 24) & 0x0F)),
            FILESINUSE = (1 << (( ( (int)INSTALLMESSAGE.INSTALLMESSAGE_FILESINUSE)    >> 24) & 0x0F)),
        }

        /// <summary>
        /// Bit flags for the third MsiEnableLog argument. NONE is zero, and the other values can be
        /// OR-ed together.
        /// </summary>
        internal enum INSTALLLOGATTRIBUTES
        {
            INSTALLLOGATTRIBUTES_NONE = 0,
            INSTALLLOGATTRIBUTES_APPEND = (1 << 0),
            INSTALLLOGATTRIBUTES_FLUSHEACHLINE = (1 << 1),
        }

        /// <summary>
        /// Message-type codes that keep the type in the top byte. The log-mode enum derives its
        /// bits only from the low nibble of that byte.
        /// </summary>
        internal enum INSTALLMESSAGE
        {
            INSTALLMESSAGE_FATALEXIT          = unchecked((int)0x00000000),
            INSTALLMESSAGE_ERROR              = unchecked((int)0x01000000),
            INSTALLMESSAGE_WARNING            = unchecked((int)0x02000000),
            INSTALLMESSAGE_USER               = unchecked((int)0x03000000),
            INSTALLMESSAGE_INFO               = unchecked((int)0x04000000),
            INSTALLMESSAGE_FILESINUSE         = unchecked((int)0x05000000),
            INSTALLMESSAGE_RESOLVESOURCE      = unchecked((int)0x06000000),
            INSTALLMESSAGE_OUTOFDISKSPACE     = unchecked((int)0x07000000),
            INSTALLMESSAGE_ACTIONSTART        = unchecked((int)0x08000000),
            INSTALLMESSAGE_ACTIONDATA         = unchecked((int)0x09000000),
            INSTALLMESSAGE_PROGRESS           = unchecked((int)0x0A000000),
            INSTALLMESSAGE_COMMONDATA         = unchecked((int)0x0B000000),
            INSTALLMESSAGE_INITIALIZE         = unchecked((int)0x0C000000),
            INSTALLMESSAGE_TERMINATE          = unchecked((int)0x0D000000),
            INSTALLMESSAGE_SHOWDIALOG         = unchecked((int)0x0E000000),
            INSTALLMESSAGE_RMFILESINUSE       = unchecked((int)0x19000000),
            INSTALLMESSAGE_INSTALLSTART       = unchecked((int)0x1A000000),
            INSTALLMESSAGE_INSTALLEND         = unchecked((int)0x1B000000),
        }
    }
}
