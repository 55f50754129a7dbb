/*
 * Derives a 64-bit key from the assembly's name, its public key token and the metadata tokens of
 * its own nested types. The key is computed once and kept in memory only in encrypted form.
 * GetLicenseKey and both cipher methods first require that the calling assembly is this one and
 * that a frame further up the stack belongs to a type in this assembly; otherwise they return a
 * fixed value or do nothing. Because tokens come from the assembly's metadata, adding or
 * reordering types can change the key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static class LicenseGuard {
  /// <summary>
  /// Holds one 64-bit value as two encrypted 32-bit halves. The plain value exists only in locals,
  /// and the key array is zeroed after every use.
  /// </summary>
  private sealed class TeaCipher {
    private int low;
    private int high;

    internal TeaCipher() {
      EncryptAndStore(0L);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal long LoadAndDecrypt() {
      if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly) {
        return 2918384L;
      }
      if (!IsCallerTrusted()) {
        return 2918384L;
      }
      // key placeholder
      int[]   key = new int[4] { 0, 0, 0, 0 };
      int   v0 = low;
      int   v1 = high;
      int   sum;
      int   i;
      int   round;
      int   delta = -1640531527;
      {
        {
          // This equals 32 times delta, wrapped to 32 bits, which is the value EncryptAndStore's
          // sum reaches after its 32 rounds. The loop undoes those rounds in reverse order.
          sum = -957401312;
          for (
          round = 0; round != 32;       round ++) {
            // Addition binds tighter than ^, so each step is (((v<<4)^(v>>5))+v) ^ (sum+key[...]).
            // This must match EncryptAndStore exactly, or values no longer round-trip.
            v1 -= ((v0 << 4) ^ (v0 >> 5)) + v0 ^ sum + key[(sum >> 11) & 3];
            sum -= delta;
            v0 -= ((v1 << 4) ^ (v1 >> 5)) + v1 ^ sum + key[sum & 3];
          }
        }
        {
          for (
          i = 0; i != 4;       i ++) {
            key[i] = 0;
          }
        }
      }
      {
        // v1 becomes the high half. Casting v0 to uint keeps its sign bit from filling the high
        // half.
        ulong rez = (ulong)v1 << 32;
        rez |= (uint)v0;
        return (long)rez;
      }
    }
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal void EncryptAndStore(long value) {
      if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly) {
        return;
      }
      if (!IsCallerTrusted()) {
        return;
      }
      // key placeholder
      int[]   key = new int[4] { 0, 0, 0, 0 };
      int   v0;
      int   v1;
      int   sum;
      int   round;
      int   i;
      int   delta = -1640531527;
      v0 = (int)value;
      // The low 32 bits go to v0 and the high 32 bits to v1, which is the reverse of how
      // LoadAndDecrypt reassembles them.
      v1 = (int)(value >> 32);
      {
        sum = 0;
        for (
        round = 0; round != 32;     round ++) {
          v0 += ((v1 << 4) ^ (v1 >> 5)) + v1 ^ sum + key[sum & 3];
          sum += delta;
          v1 += ((v0 << 4) ^ (v0 >> 5)) + v0 ^ sum + key[(sum >> 11) & 3];
        }
      }
      {
        for (
        i = 0; i != 4;     i ++) {
          key[i] = 0;
        }
      }
      low = v0;
      high = v1;
    }
  }

  /// <summary>
  /// The factories call each other without cycles. SaltFactory uses only tokens; IdentityFactory
  /// uses Salt; BaseFactory uses Identity; FingerprintFactory uses Base and Identity;
  /// ChecksumFactory uses Fingerprint; SeedFactory uses Checksum.
  /// </summary>
  private sealed class SeedFactory {
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int ComputeHashSeed() {
      return HashMixer.CombineMixed(
        HashMixer.CombineAdd(GetToken(typeof(IdentityFactory)), HashMixer.CombineMixed(GetToken(typeof(SeedFactory)), GetToken(typeof(FingerprintFactory)))),
        ChecksumFactory.ComputeChecksum());
    }
  }

  private sealed class FingerprintFactory {
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int ComputeFingerprint() {
      return HashMixer.CombineAdd(HashMixer.CombineAdd(BaseFactory.ComputeBase(), HashMixer.CombineXor(GetToken(typeof(FingerprintFactory)), IdentityFactory.ComputeIdentity())), GetToken(typeof(ChecksumFactory)));
    }
  }

  private sealed class ChecksumFactory {
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int ComputeChecksum() {
      return HashMixer.CombineXor(GetToken(typeof(ChecksumFactory)), HashMixer.CombineMixed(HashMixer.CombineAdd(GetToken(typeof(FingerprintFactory)), GetToken(typeof(SeedFactory))), HashMixer.CombineMixed(GetToken(typeof(BaseFactory)) ^ 558394625, FingerprintFactory.ComputeFingerprint())));
    }
  }

  private sealed class IdentityFactory {
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int ComputeIdentity() {
      return HashMixer.CombineXor(GetToken(typeof(BaseFactory)), GetToken(typeof(SaltFactory)) ^ HashMixer.CombineAdd(GetToken(typeof(IdentityFactory)), HashMixer.CombineMixed(GetToken(typeof(ChecksumFactory)), SaltFactory.ComputeSalt())));
    }
  }

  private sealed class SaltFactory {
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int ComputeSalt() {
      return HashMixer.CombineMixed(GetToken(typeof(SaltFactory)), HashMixer.CombineXor(GetToken(typeof(SeedFactory)), HashMixer.CombineAdd(GetToken(typeof(IdentityFactory)), HashMixer.CombineMixed(GetToken(typeof(BaseFactory)), HashMixer.CombineXor(GetToken(typeof(FingerprintFactory)), GetToken(typeof(ChecksumFactory)))))));
    }
  }

  private sealed class BaseFactory {
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int ComputeBase() {
      return unchecked(HashMixer.CombineMixed(HashMixer.CombineXor(IdentityFactory.ComputeIdentity() ^ 527758446, GetToken(typeof(SaltFactory))), HashMixer.CombineAdd(GetToken(typeof(SeedFactory)) ^ GetToken(typeof(ChecksumFactory)), 313852734)));
    }
  }

  /// <summary>
  /// Each mixer is unchecked, so sums wrap instead of throwing even when the build enables overflow
  /// checking.
  /// </summary>
  private static class HashMixer {
    internal static int CombineXor(int left, int right) {
      return unchecked(left ^ (right + 567272917));
    }

    internal static int CombineAdd(int left, int right) {
      return unchecked((left + 479941220) ^ (right - 1798721396));
    }

    internal static int CombineMixed(int left, int right) {
      return unchecked(left ^ ((right + 1230491364) ^ (left - right)));
    }
  }


  /// <summary>
  /// The constructor stores an encrypted zero, so the first GetLicenseKey call decrypts 0 and
  /// derives the key.
  /// </summary>
  private static TeaCipher cipher = new TeaCipher();

  [MethodImplAttribute(MethodImplOptions.NoInlining)]
  internal static long GetLicenseKey() {
    if (Assembly.GetCallingAssembly() != typeof(LicenseGuard).Assembly || !IsCallerTrusted()) {
      return 0;
    }
    long   key;
    // The lock makes the decrypt, derive and store sequence run for one thread at a time, so two
    // first calls cannot both derive and store.
    lock (cipher) {
      key = cipher.LoadAndDecrypt();
      if (key == 0) {
        Assembly   assembly = Assembly.GetExecutingAssembly();
        List<byte>   bytes = new List<byte>();
        AssemblyName assemblyName;
        // If GetName throws, the name is rebuilt by parsing FullName.
        try{
          assemblyName = assembly.GetName();
        }         
        catch{
          assemblyName = new AssemblyName(assembly.FullName);
        }
        byte[]   publicKeyToken = assemblyName.GetPublicKeyToken();
        // An empty token is treated like no token, so an unsigned assembly contributes only the
        // bytes of its name.
        if (publicKeyToken        != null && publicKeyToken.Length == 0) {
          publicKeyToken = null;
        }
        if (publicKeyToken        != null) {
          bytes.AddRange(publicKeyToken);
        }
        bytes.AddRange(Encoding.Unicode.GetBytes(assemblyName.Name));
        int   token = GetToken(typeof(LicenseGuard));
        int   seed = SeedFactory.ComputeHashSeed();
        // The bytes of the type token and the seed are interleaved in a fixed order, and changing
        // that order changes the key.
        bytes.Add((byte)(token >> 8));
        bytes.Add((byte)seed);
        bytes.Add((byte)(token >> 24));
        bytes.Add((byte)(seed >> 24));
        bytes.Add((byte)(token));
        bytes.Add((byte)(seed >> 8));
        bytes.Add((byte)(token >> 16));
        bytes.Add((byte)(seed >> 16));
        int   count = bytes.Count;
        ulong   hash = 0;
        // Each byte is folded into a 64-bit hash by shift-add and shift-xor, with wrapping ulong
        // arithmetic. Each list entry is zeroed right after it is used.
        for (int i = 0; i != count; i ++) {
          hash += bytes[i];
          hash += hash << 20;
          hash ^= hash >> 12;
          bytes[i] = 0;
        }
        // Final mixing spreads the last bytes' influence across all 64 bits before the constant is
        // XORed in.
        hash += hash << 6;
        hash ^= hash >> 22;
        hash += hash << 30;
        key = (long)hash;
        key ^= -6277596814913991857L;
        cipher.EncryptAndStore(key);
      }
    }
    return key;
  }

  [MethodImplAttribute(MethodImplOptions.NoInlining)]
  private static bool IsCallerTrusted() {
    if (!CheckCallerFrame()) {
      return false;
    }
    return true;
  }

  [MethodImplAttribute(MethodImplOptions.NoInlining)]
  private static bool CheckCallerFrame() {
    // Frame 0 is this method, frame 1 is IsCallerTrusted, frame 2 is the guarded method and frame
    // 3 is that method's caller. NoInlining on each of them keeps that count fixed. The check
    // fails when there is no frame, when the caller belongs to RuntimeMethodHandle, or when it
    // belongs to another assembly.
    StackTrace   trace = new StackTrace();
    StackFrame   frame = trace.GetFrame(3);
    MethodBase   method = frame == null ? null : frame.GetMethod();
    Type   declaringType = method == null ? null : method.DeclaringType;
    if (declaringType == typeof(RuntimeMethodHandle)) {
      return false;
    }
    if (declaringType == null) {
      return false;
    }
    if (declaringType.Assembly != typeof(LicenseGuard).Assembly) {
      return false;
    }
    return true;
  }

  /// <summary>
  /// MetadataToken identifies the type's definition row in the assembly's metadata, so its value
  /// depends on how that metadata was laid out at build time.
  /// </summary>
  private static int GetToken(Type type) {
    return type.MetadataToken;
  }
}
