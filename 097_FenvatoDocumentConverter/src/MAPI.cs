/*
 * Collects attachment paths, then opens the mail client's compose window through Simple MAPI.
 * SendMailPopup builds an unmanaged array of file descriptors for the attachments. The array is
 * passed inside the message, and the finally block releases its strings and memory whatever the
 * outcome. The attachment list is never cleared, so later calls send every file added so far.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Fenvato.DocumentConverter
{
    /// <summary>
    /// Opens the default mail client's new-message window through Simple MAPI (MAPISendMail),
    /// with the files added by AddAttachment attached.
    /// </summary>
    public class MAPI
    {
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;
        /// <summary>
        /// Results above this value are errors; 0 and 1 are returned to the caller.
        /// </summary>
        private const int MAPI_USER_ABORT = 1;

        private readonly List<string> attachments = new List<string>();

        public void AddAttachment(string strAttachmentFileName)
        {
            attachments.Add(strAttachmentFileName);
        }

        /// <summary>Shows the mail window; returns the MAPI result (0 when sent or handed to the client, 1 when the user cancelled).</summary>
        public int SendMailPopup(string strSubject, string strBody)
        {
            var message = new MapiMessage { subject = strSubject, noteText = strBody };
            int size = Marshal.SizeOf(typeof(MapiFileDesc));
            // With no attachments no memory is allocated, and the message carries a null pointer
            // with a count of zero.
            IntPtr files = attachments.Count == 0 ? IntPtr.Zero : Marshal.AllocHGlobal(size * attachments.Count);
            try
            {
                for (int i = 0; i < attachments.Count; i++)
                {
                    // Position -1 tells MAPI not to place the attachment anywhere in the body
                    // text; the displayed name is just the file name without its folder.
                    var file = new MapiFileDesc { position = -1, path = attachments[i], name = Path.GetFileName(attachments[i]) };
                    // The slots are freshly allocated, so there is no old content to free before
                    // writing.
                    Marshal.StructureToPtr(file, new IntPtr(files.ToInt64() + i * size), false);
                }
                message.fileCount = attachments.Count;
                message.files = files;
                // No session or parent window is given; the flags let MAPI show a logon prompt and
                // the compose dialog for the user to edit.
                int result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                if (result > MAPI_USER_ABORT)
                    throw new InvalidOperationException("MAPISendMail failed with error " + result + ".");
                return result;
            }
            finally
            {
                // Frees the strings that StructureToPtr allocated in each slot, then the array
                // itself; freeing only the array would leak those strings.
                for (int i = 0; i < attachments.Count && files != IntPtr.Zero; i++)
                    Marshal.DestroyStructure(new IntPtr(files.ToInt64() + i * size), typeof(MapiFileDesc));
                if (files != IntPtr.Zero) Marshal.FreeHGlobal(files);
            }
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Declared as a class, so it is marshalled as a pointer to the structure, which
        /// MAPISendMail expects; field order must match the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }
    }
}
