/*
 * Encrypts and decrypts files and UTF-8 text with Rijndael, hashes files with SHA-256 and produces
 * random Base64 tokens. Every cipher method gets its algorithm from CreateAlgorithm. It derives
 * the key from the password and hash name given to the constructor, and the IV from a per-call
 * phrase. Decryption therefore reverses encryption only when the password, hash name and phrase
 * all match. File methods stream through a CryptoStream in 1024-byte chunks, while text methods go
 * through a MemoryStream and Base64.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

sealed class FileEncryptor : IDisposable
{
    private string password;

    private string hashName;

    private bool disposed;

    internal FileEncryptor(string password, string hashName)
    {
        this.password = password;
        this.hashName = hashName;
    }

    /// <summary>
    /// Reads the whole file through SHA-256 and returns the 32-byte digest as a 44-character Base64
    /// string; a missing file throws from the FileStream constructor.
    /// </summary>
    internal string ComputeFileHash(string path)
    {
        string hash = string.Empty;
        SHA256Managed sha = new SHA256Managed();
        try
        {
            using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                hash = Convert.ToBase64String(sha.ComputeHash(stream));
            }
        }
        finally
        {
            ((IDisposable)sha).Dispose();
        }
        return hash;
    }

    /// <summary>
    /// Fills length bytes from the cryptographic generator and Base64-encodes them, so the string
    /// is longer than length, e.g. 16 bytes give 24 characters; a negative length throws at the
    /// array allocation.
    /// </summary>
    internal string GenerateRandomToken(short length)
    {
        byte[] bytes = new byte[length];
        new RNGCryptoServiceProvider().GetBytes(bytes);
        return Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// The input file is wrapped in a read-mode CryptoStream, so each Read already yields
    /// ciphertext that is copied as is into the output file, which is created or truncated.
    /// </summary>
    internal void EncryptFile(string inputPath, string outputPath, string ivPhrase)
    {
        FileStream input = new FileStream(inputPath, FileMode.Open, FileAccess.Read);
        Stream output = new FileStream(outputPath, FileMode.Create, FileAccess.Write);
        CryptoStream cryptoStream;
        RijndaelManaged algorithm = this.CreateAlgorithm(ivPhrase);
        int read;
        byte[] buffer;
        ICryptoTransform transform = algorithm.CreateEncryptor();
        cryptoStream = new CryptoStream(input, transform, CryptoStreamMode.Read);
        buffer = new byte[1024];
        // Every chunk is written, including a last zero-length write, and the loop ends only when
        // Read returns 0, which comes after the padded final block has been produced.
        do
        {
            read = cryptoStream.Read(buffer, 0, 1024);
            output.Write(buffer, 0, read);
        }
        while (read > 0);
        output.Flush();
        cryptoStream.Clear();
        cryptoStream.Close();
        algorithm.Dispose();
        output.Dispose();
    }

    /// <summary>
    /// Mirrors EncryptFile with the decryptor; a mismatched password, hash name or phrase typically
    /// surfaces as a CryptographicException during Read, and the finally block still closes both
    /// files.
    /// </summary>
    internal void DecryptFile(string inputPath, string outputPath, string ivPhrase)
    {
        Stream output;
        RijndaelManaged algorithm;
        CryptoStream cryptoStream;
        int read;
        byte[] buffer;
        Stream input = new FileStream(inputPath, FileMode.Open, FileAccess.Read);
        output = new FileStream(outputPath, FileMode.Create, FileAccess.Write);
        algorithm = this.CreateAlgorithm(ivPhrase);
        try
        {
            ICryptoTransform transform = algorithm.CreateDecryptor();
            cryptoStream = new CryptoStream(input, transform, CryptoStreamMode.Read);
            buffer = new byte[1024];
            do
            {
                read = cryptoStream.Read(buffer, 0, 1024);
                output.Write(buffer, 0, read);
            }
            while (read > 0);
            output.Flush();
            cryptoStream.Clear();
            cryptoStream.Close();
        }
        finally
        {
            if (algorithm != null)
            {
                ((IDisposable)algorithm).Dispose();
            }
            input.Close();
            output.Close();
        }
    }

    /// <summary>
    /// Encrypts the UTF-8 bytes of text into memory and returns Base64; key and IV are derived
    /// deterministically, so the same text and phrase always give the same output.
    /// </summary>
    internal string EncryptText(string text, string ivPhrase)
    {
        RijndaelManaged algorithm = this.CreateAlgorithm(ivPhrase);
        MemoryStream memory = new MemoryStream();
        ICryptoTransform transform = algorithm.CreateEncryptor();
        CryptoStream cryptoStream = new CryptoStream(memory, transform, CryptoStreamMode.Write);
        byte[] plainBytes = Encoding.UTF8.GetBytes(text);
        cryptoStream.Write(plainBytes, 0, plainBytes.Length);
        // FlushFinalBlock has to run before ToArray, otherwise the padded last block is absent
        // from the buffer and DecryptText could not read the result back.
        cryptoStream.FlushFinalBlock();
        byte[] cipherBytes = memory.ToArray();
        cryptoStream.Clear();
        cryptoStream.Close();
        return Convert.ToBase64String(cipherBytes, 0, cipherBytes.Length);
    }

    /// <summary>
    /// Reverses EncryptText; text that is not valid Base64 throws FormatException, and the finally
    /// block clears and closes the stream before the exception leaves.
    /// </summary>
    internal string DecryptText(string text, string ivPhrase)
    {
        RijndaelManaged algorithm = this.CreateAlgorithm(ivPhrase);
        CryptoStream cryptoStream;
        MemoryStream memory = new MemoryStream();
        string result;
        byte[] cipherBytes, plainBytes;
        ICryptoTransform transform = algorithm.CreateDecryptor();
        cryptoStream = new CryptoStream(memory, transform, CryptoStreamMode.Write);
        result = string.Empty;
        try
        {
            cipherBytes = Convert.FromBase64String(text);
            cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
            cryptoStream.FlushFinalBlock();
            plainBytes = memory.ToArray();
            result = Encoding.UTF8.GetString(plainBytes, 0, plainBytes.Length);
        }
        finally
        {
            cryptoStream.Clear();
            cryptoStream.Close();
        }
        return result;
    }

    /// <summary>
    /// Key and IV come from two separate PasswordDeriveBytes instances sharing one eight-byte salt,
    /// the stored hash name and 10 iterations; taking 16 bytes from each gives a 128-bit key and a
    /// 128-bit IV matching the block size.
    /// </summary>
    private RijndaelManaged CreateAlgorithm(string ivPhrase)
    {
        RijndaelManaged algorithm = new RijndaelManaged();
        byte[] salt = new byte[8];
        salt.Initialize();
        PasswordDeriveBytes keyBytes = new PasswordDeriveBytes(this.password, salt, this.hashName, 10);
        algorithm.Key = keyBytes.GetBytes(16);
        keyBytes.Reset();
        PasswordDeriveBytes ivBytes = new PasswordDeriveBytes(ivPhrase, salt, this.hashName, 10);
        algorithm.IV = ivBytes.GetBytes(16);
        return algorithm;
    }

    public void Dispose()
    {
        this.Dispose2(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only marks the instance as disposed; the fields are two strings and a flag, so there is
    /// nothing else to release.
    /// </summary>
    protected void Dispose2(bool disposing)
    {
        if (!this.disposed)
        {
            this.disposed = true;
        }
    }
}
