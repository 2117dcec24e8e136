/*
 * Shows the Windows credential prompt from credui.dll and turns its result into a
 * NetworkCredential. Callers set Caption, Message, AuthError, IsWindowsAuthRequired and,
 * optionally, Credential, then call ShowDialog. An existing Credential is packed into a native
 * buffer that prefills the prompt. On success the buffer the prompt returns is unpacked and
 * replaces Credential; a nonzero prompt result sets Credential to null.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Net;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    class CredentialDialog
    {
        #region API Declarations

        /// <summary>
        /// The value is passed as the prompt's authError argument; zero means there is no earlier
        /// error to report.
        /// </summary>
        [Flags]
        public enum CredAuthError
        {
            ERROR_SUCCESS = 0,
            ERROR_LOGON_FAILURE = 1326
        }

        /// <summary>
        /// The field order and sequential layout must match the native structure, because it is
        /// passed by reference to credui.dll.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct CREDUI_INFO
        {
            public int cbSize;
            public IntPtr hwndParent;
            public string pszMessageText;
            public string pszCaptionText;
            public IntPtr hbmBanner;
        }

        /// <summary>
        /// Returns zero on success; ShowDialog treats any other value as failure or cancellation.
        /// </summary>
        [DllImport("credui.dll", CharSet = CharSet.Auto)]
        private static extern int CredUIPromptForWindowsCredentials(
                ref CREDUI_INFO notUsedHere,
                int authError,
                ref uint authPackage,
                IntPtr InAuthBuffer,
                uint InAuthBufferSize,
                out IntPtr refOutAuthBuffer,
                out uint refOutAuthBufferSize,
                ref bool fSave,
                int flags
            );

        /// <summary>
        /// When the buffer pointer is IntPtr.Zero, the call only writes the required size into
        /// pcbPackedCredentials; ShowDialog relies on this for a size-then-fill pair of calls.
        /// </summary>
        [DllImport("credui.dll", CharSet = CharSet.Auto)]
        public static extern bool CredPackAuthenticationBuffer(
                uint dwFlags,
                string pszUserName,
                string pszPassword,
                IntPtr pPackedCredentials,
                ref uint pcbPackedCredentials
            );

        /// <summary>
        /// Uses the same sizing pattern as packing: with null builders, the three ref counts
        /// receive the lengths the buffers need.
        /// </summary>
        [DllImport("credui.dll", CharSet = CharSet.Auto)]
        static extern bool CredUnPackAuthenticationBuffer(
                int dwFlags,
                IntPtr pAuthBuffer,
                uint cbAuthBuffer,
                StringBuilder pszUserName,
                ref int pcchMaxUserName,
                StringBuilder pszDomainName,
                ref int pcchMaxDomainame,
                StringBuilder pszPassword,
                ref int pcchMaxPassword
            );

        /// <summary>
        /// Supplies the parent window, so the prompt is owned by this thread's active window.
        /// </summary>
        [DllImport("User32.dll")]
        static extern IntPtr GetActiveWindow();

        #endregion

        #region Public Properties

        public string Caption { get; set; }
        public string Message { get; set; }
        public CredAuthError AuthError { get; set; }
        public bool IsWindowsAuthRequired { get; set; }
        public NetworkCredential Credential { get; set; }

        #endregion

        public bool ShowDialog()
        {
            CREDUI_INFO credui = new CREDUI_INFO();
            credui.hwndParent = GetActiveWindow();
            credui.pszCaptionText = this.Caption;
            credui.pszMessageText = this.Message;
            // The size is measured after the fields are set; it depends only on the struct layout,
            // not on the strings.
            credui.cbSize = Marshal.SizeOf(credui);

            uint authPackage = 0;
            IntPtr inCredBuffer = IntPtr.Zero;
            uint inCredBufferSize = 0;
            if (Credential != null)
            {
                // This first call only learns the required size, so its return value is ignored.
                CredPackAuthenticationBuffer(0, Credential.UserName, Credential.Password, IntPtr.Zero, ref inCredBufferSize);
                if (inCredBufferSize > 0)
                {
                    // Allocate the credential buffer
                    inCredBuffer = Marshal.AllocCoTaskMem((int)inCredBufferSize);
                    // Pack the credential buffer for the request
                    if (!CredPackAuthenticationBuffer(0, Credential.UserName, Credential.Password, inCredBuffer, ref inCredBufferSize))
                    {
                        // Buffer couldn't be used
                        inCredBuffer = IntPtr.Zero; 
                    }
                }
            }
            IntPtr outCredBuffer = new IntPtr();
            uint outCredBufferSize = new uint();
            bool save = false;
            // When Windows authentication is not required, flag 0x01 (CREDUIWIN_GENERIC) asks for
            // a plain user name and password instead of a Windows authentication package.
            int flags = IsWindowsAuthRequired == true ? 0x00 : 0x01;
            int result = CredUIPromptForWindowsCredentials(ref credui,
                                                           (int)AuthError,
                                                           ref authPackage,
                                                           inCredBuffer,
                                                           inCredBufferSize,
                                                           out outCredBuffer,
                                                           out outCredBufferSize,
                                                           ref save,
                                                           flags);
            if (inCredBufferSize > 0)
            {
                // Free our allocated buffer
                Marshal.FreeCoTaskMem(inCredBuffer);
            }
            //The credentials have been returned in an encrypted buffer. Call the CredUnPackAuthenticationBuffer
            //to retrieve the username and password from that buffer.
            if (result != 0)
            {
                // Any nonzero result, such as the user cancelling, clears the prefilled Credential
                // so callers cannot mistake it for a confirmed one.
                Credential = null;
                return false;
            }

            int maxUserName = 0;
            int maxDomain = 0;
            int maxPassword = 0;
            // Sizing call: the null builders make the API report the character counts the next
            // call needs.
            CredUnPackAuthenticationBuffer(0, outCredBuffer, outCredBufferSize, null, ref maxUserName, null, ref maxDomain, null, ref maxPassword);

            StringBuilder sbUserName = new StringBuilder(maxUserName);
            StringBuilder sbDomain = new StringBuilder(maxDomain);
            StringBuilder sbPassword = new StringBuilder(maxPassword);

            // True only when the user name, domain and password were all copied into the builders.
            bool packed = CredUnPackAuthenticationBuffer(0, outCredBuffer, outCredBufferSize, sbUserName, ref maxUserName, sbDomain, ref maxDomain, sbPassword, ref maxPassword);
            if (packed)
            {
                Credential = new NetworkCredential(sbUserName.ToString(), sbPassword.ToString());
            }
            // The prompt allocates the output buffer; it is released here after unpacking, whether
            // or not unpacking succeeded.
            Marshal.FreeCoTaskMem(outCredBuffer);
            return packed;
        }
    }
}
