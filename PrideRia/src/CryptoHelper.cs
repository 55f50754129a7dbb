/*
 * Hashes files, produces random tokens, and encrypts or decrypts files and strings with Rijndael.
 * The password and salt passed to the constructor feed the key of every cipher, while each call's
 * vector string feeds the IV. A value can therefore be decrypted only with the same password, salt
 * and vector that encrypted it. CreateCryptoProvider is the shared step behind all four cipher
 * methods; strings travel as UTF-8 plaintext and base64 ciphertext.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

internal sealed class CryptoHelper : IDisposable
{
    private string _password;
    private string _salt;
    private bool _disposed;

    internal CryptoHelper(string password, string salt)
    {
        _password = password;
        _salt = salt;
    }

    /// <summary>
    /// Reads the whole file through SHA-256 and returns the 32-byte digest as a 44-character base64
    /// string.
    /// </summary>
    internal string ComputeFileHash(string fileName)
    {
        string hash = string.Empty;
        using (SHA256Managed SHA256 = new SHA256Managed())
        { 
            using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                hash = Convert.ToBase64String(SHA256.ComputeHash(stream));
            }
        }
        return hash;
    }

    /// <summary>
    /// Fills the requested number of bytes from the cryptographic random generator; base64 output
    /// is 4·ceil(bytes/3) characters, so 32 bytes give 44.
    /// </summary>
    internal string GenerateRandomToken(short bytes)
    {
        byte[] data = new byte[bytes];
        RNGCryptoServiceProvider csp = new RNGCryptoServiceProvider();
        csp.GetBytes(data);
        return Convert.ToBase64String(data);
    }

    /// <summary>
    /// Pulls the source through an encrypting CryptoStream in 1024-byte chunks into a target that
    /// is created or overwritten.
    /// </summary>
    internal void EncryptFile(string sourceFileName, string targetFileName, string vector)
    {
        Stream fout = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read);
        Stream fin = new FileStream(targetFileName, FileMode.Create, FileAccess.Write);
        RijndaelManaged rm = this.CreateCryptoProvider(vector);
        ICryptoTransform ict = rm.CreateEncryptor();
        CryptoStream inStream = new CryptoStream(fout, ict, CryptoStreamMode.Read);
        byte[] buffer = new byte[1024];
        int len;
        // The loop ends after a read returns 0; the last padded block has already come out of the
        // CryptoStream, and the final zero-length write adds nothing.
        do
        {
            len = inStream.Read(buffer, 0, 1024);
            fin.Write(buffer, 0, len);
        }
        while (len > 0);            
        fin.Flush();
        inStream.Clear();
        inStream.Close();
        rm.Dispose();
        fin.Dispose();
    }

    internal void DecryptFile(string sourceFileName, string targetFileName, string vector)
    {
        Stream fin = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read);
        Stream fout = new FileStream(targetFileName, FileMode.Create, FileAccess.Write);
        RijndaelManaged rm = this.CreateCryptoProvider(vector);
        // The finally block disposes the cipher and closes both files even when reading or padding
        // removal fails, leaving whatever was written in the target.
        try
        {
            ICryptoTransform ict = rm.CreateDecryptor();
            CryptoStream outStream = new CryptoStream(fin, ict, CryptoStreamMode.Read);
            byte[] buffer = new byte[1024];
            int len;
            do
            {
                len = outStream.Read(buffer, 0, 1024);
                fout.Write(buffer, 0, len);
            }
            while (len > 0);
            fout.Flush();
            outStream.Clear();
            outStream.Close();
        }
        finally
        {
            if (rm != null)
            {
                rm.Dispose();
            }
            fin.Close();
            fout.Close();
        }            
    }

    internal string EncryptString(string strToEncrypt, string vector)
    {
        RijndaelManaged rm = this.CreateCryptoProvider(vector);
        MemoryStream ms = new MemoryStream();
        ICryptoTransform ict = rm.CreateEncryptor();
        CryptoStream cs = new CryptoStream(ms, ict, CryptoStreamMode.Write);
        byte[] str = Encoding.UTF8.GetBytes(strToEncrypt);
        cs.Write(str, 0, str.Length);
        // FlushFinalBlock writes the padded last block into the MemoryStream; calling ToArray
        // before it would lose that block.
        cs.FlushFinalBlock();
        byte[] enc = ms.ToArray();
        cs.Clear();
        cs.Close();
        string base64 = Convert.ToBase64String(enc, 0, enc.Length);
        return base64;
    }

    internal string DecryptString(string strToEncrypt, string vector)
    {
        RijndaelManaged rm = this.CreateCryptoProvider(vector);
        MemoryStream ms = new MemoryStream();
        ICryptoTransform ict = rm.CreateDecryptor();
        CryptoStream cs = new CryptoStream(ms, ict, CryptoStreamMode.Write);
        string result = string.Empty;
        try
        {
            // Invalid base64 throws here, before anything is decrypted; the finally block still
            // clears the stream.
            byte[] enc = Convert.FromBase64String(strToEncrypt);
            cs.Write(enc, 0, enc.Length);
            cs.FlushFinalBlock();
            byte[] buffer = ms.ToArray();
            result = Encoding.UTF8.GetString(buffer, 0, buffer.Length);
        }
        finally
        {
            cs.Clear();
            cs.Close();
        }
        return result;
    }

    /// <summary>
    /// Key and IV are each 16 bytes from PasswordDeriveBytes (password or vector, an 8-byte array,
    /// the stored salt string, 10 iterations); 16 bytes matches the default 128-bit block size of
    /// RijndaelManaged.
    /// </summary>
    private RijndaelManaged CreateCryptoProvider(string vector)
    {
        RijndaelManaged rm = new RijndaelManaged();
        byte[] key = new byte[8];
        key.Initialize();
        PasswordDeriveBytes pdb = new PasswordDeriveBytes(_password, key, _salt, 10);
        rm.Key = pdb.GetBytes(16);
        pdb.Reset();
        PasswordDeriveBytes pdb2 = new PasswordDeriveBytes(vector, key, _salt, 10);
        rm.IV = pdb2.GetBytes(16);
        return rm;
    }

    public void Dispose()
    {
        // By convention, object.Dispose() methods must be callable multiple times    
        // without throwing an exception.    
        Dispose4(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose4(bool disposing)
    {
        // If disposed already return    
        if (!_disposed)
        {
            _disposed = true;
        }
    }
}
