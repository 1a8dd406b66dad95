// Stand-in for CppEncryption.WelnezaEncryption (the native gateway encryption library), which no
// registry here serves. Only the members PriveNo calls. The work is done with the framework's
// RSA and TripleDES: the client exports a key name and an RSA public key blob, the gateway
// answers with a session key encrypted under that public key, and data is then encrypted with the
// session key (TripleDES-CBC, the 8-byte IV in front of the cipher text). Every call returns 0 on
// success and a nonzero code otherwise, with the error text (NUL-terminated ASCII) in the error
// buffer where the call has one.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CppEncryption
{
    public unsafe class WelnezaEncryption : IDisposable
    {
        private RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
        private byte[] sessionKey;

        /// <summary>
        /// Names the cryptographic provider; this stand-in has one built-in provider, so the name
        /// is not read.
        /// </summary>
        public int SetSecurityProvider(byte* provider, byte* error, int errorLength)
        {
            return 0;
        }

        /// <summary>
        /// Writes into <paramref name="output"/> the key name (the NUL-terminated ASCII text at
        /// <paramref name="keyName"/>, terminator included) followed by the public key blob.
        /// Gives back the total, the name length and the key length.
        /// </summary>
        public int ExportKeyAndNameEx(byte* keyName, byte* output, uint* total, uint* nameLength, uint* keyLength, byte* error, int errorLength)
        {
            try
            {
                int n = 0;
                while (keyName[n] != 0) n++;
                byte[] key = rsa.ExportCspBlob(false);
                for (int i = 0; i <= n; i++) output[i] = keyName[i];
                for (int i = 0; i < key.Length; i++) output[n + 1 + i] = key[i];
                *nameLength = (uint)(n + 1);
                *keyLength = (uint)key.Length;
                *total = *nameLength + *keyLength;
                return 0;
            }
            catch (Exception ex)
            {
                return Fail(ex, error, errorLength);
            }
        }

        /// <summary>
        /// Imports the session key that the gateway encrypted with the exported public key, and
        /// copies the gateway's key name into <paramref name="newName"/>.
        /// </summary>
        public int ImportKeyAndName(byte* name, uint nameLength, byte* key, uint keyLength, byte* newName, int newNameLength)
        {
            try
            {
                byte[] encrypted = Copy(key, keyLength);
                byte[] plain = rsa.Decrypt(encrypted, false);
                if (plain.Length != 16 && plain.Length != 24) return 2;
                sessionKey = plain;
                int count = (int)Math.Min(nameLength, (uint)(newNameLength - 1));
                for (int i = 0; i < count; i++) newName[i] = name[i];
                newName[count] = 0;
                return 0;
            }
            catch (CryptographicException)
            {
                return 1;
            }
        }

        /// <summary>Encrypts <paramref name="inLength"/> bytes with the session key.</summary>
        public int EncryptData(byte* input, uint inLength, byte* output, uint* outLength, byte* error, int errorLength)
        {
            return Transform(true, input, inLength, output, outLength, error, errorLength);
        }

        /// <summary>Decrypts what <see cref="EncryptData"/> gave.</summary>
        public int DecryptData(byte* input, uint inLength, byte* output, uint* outLength, byte* error, int errorLength)
        {
            return Transform(false, input, inLength, output, outLength, error, errorLength);
        }

        public void Dispose()
        {
            if (rsa != null) rsa.Clear();
            rsa = null;
            sessionKey = null;
        }

        private int Transform(bool encrypt, byte* input, uint inLength, byte* output, uint* outLength, byte* error, int errorLength)
        {
            *outLength = 0;
            if (sessionKey == null)
                return Fail(new CryptographicException("No session key imported."), error, errorLength);
            try
            {
                byte[] data = Copy(input, inLength);
                byte[] result;
                using (TripleDES des = TripleDES.Create())
                {
                    des.Key = sessionKey;
                    if (encrypt)
                    {
                        des.GenerateIV();
                        byte[] cipher = des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                        result = new byte[8 + cipher.Length];
                        des.IV.CopyTo(result, 0);
                        cipher.CopyTo(result, 8);
                    }
                    else
                    {
                        if (data.Length < 8) throw new CryptographicException("Cipher text too short.");
                        byte[] iv = new byte[8];
                        Array.Copy(data, iv, 8);
                        des.IV = iv;
                        result = des.CreateDecryptor().TransformFinalBlock(data, 8, data.Length - 8);
                    }
                }
                for (int i = 0; i < result.Length; i++) output[i] = result[i];
                *outLength = (uint)result.Length;
                return 0;
            }
            catch (CryptographicException ex)
            {
                return Fail(ex, error, errorLength);
            }
        }

        private static byte[] Copy(byte* source, uint length)
        {
            byte[] copy = new byte[length];
            for (int i = 0; i < length; i++) copy[i] = source[i];
            return copy;
        }

        private static int Fail(Exception ex, byte* error, int errorLength)
        {
            byte[] text = Encoding.ASCII.GetBytes(ex.Message);
            int count = Math.Min(text.Length, errorLength - 1);
            for (int i = 0; i < count; i++) error[i] = text[i];
            error[count] = 0;
            return 1;
        }
    }
}
