/*
 * Wraps native license and integrity routines from IxvoRix.dll and keeps their outcome in state
 * that callers query. The constructor seeds the activation pair so that IsActivated starts false,
 * takes a first integrity snapshot and starts a 15-minute timer. Each tick takes a second
 * snapshot, and CheckLong decides whether _frameMod ends up equal to _checkMod. ExecuteBranch then
 * runs the caller's InTime or TooLate action based on that equality. Static native calls are
 * serialized through lockObj0 or lockObj1, while the instance checks share one static Mutex.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Services;
using System.Reflection;
using System.IO;

sealed class ProtectionGuard : IDisposable
{
	#region DLL Imports

	[DllImport("IxvoRix.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, BestFitMapping=false, EntryPoint="Sinteg")]
	private static extern void CheckSinteg(string modulePath,
	                                       int cFileChecksum,
	                                       int cLocalFileChecksum,
	                                       ResultHandler Res);

	[DllImport("IxvoRix.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi, BestFitMapping=false, EntryPoint="Xinteg")]
	private static extern void CheckXinteg(string modulePath,
										   ref int pFileChecksum,
										   ref int pLocalFileChecksum);
	
	[DllImport("IxvoRix.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi, BestFitMapping=false, EntryPoint="Rinteg")]
	private static extern void CheckRinteg(string modulePath,
									       ref int rFileChecksum,
										   ref int rLocalFileChecksum);
	
	[DllImport("IxvoRix.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi, BestFitMapping=false, EntryPoint="sEcNZjh8")]
	private static extern void InitSecurity(IntPtr Hwnd, string nuIniFile, string setSection);

	[DllImport("IxvoRix.dll", EntryPoint="y95kNuF9", CharSet=CharSet.Ansi)]
	private static extern void SecTimeWinIni();
	
	[DllImport("IxvoRix.dll", EntryPoint="JhCZ5VJA", CharSet=CharSet.Ansi)]
	private static extern short FProtOk();
	
	[DllImport("IxvoRix.dll", EntryPoint="v4GEQZWu", CharSet=CharSet.Ansi)]
	private static extern void FPIniWeight(short nStep, ref short nFreeze);
	
	[DllImport("IxvoRix.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi, BestFitMapping=false, EntryPoint="j9AZzXTj")]
	internal static extern void GetRegistrationName(string name1, string name2);
	
	[DllImport("IxvoRix.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi, BestFitMapping=false, EntryPoint="Ktntx9GC")]
	internal static extern void SaveRegistrationName(string name1, string name2);
	
	[DllImport("IxvoRix.dll", EntryPoint="JmtT6MRm", CharSet=CharSet.Ansi)]
	internal static extern void GetVersionCodes(ref int registred, ref int kind);

	[DllImport("IxvoRix.dll", EntryPoint="EyHvrja2", CharSet=CharSet.Ansi)]
	internal static extern short ComputeCode(Int32 ofs0LOBit, Int32 ofs0HIBit, Int32 ofs1LOBit, Int32 ofs1HIBit);
	
	[DllImport("IxvoRix.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi, BestFitMapping=false, EntryPoint="xvuJy4NY")]
	internal static extern short ValidateKey(short sizeOfString, string pUserName, string pEqui);
	
	[DllImport("IxvoRix.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi, BestFitMapping=false, EntryPoint="bj4UzoAw")]
	internal static extern Int32 ActivateProduct(string checkConstrLic, string fpLic, Int32 valThresh);
	
	[DllImport("IxvoRix.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi, BestFitMapping=false, EntryPoint="hSRU7pmq")]
	private static extern Boolean CheckForFingerprintFile(string fingerprintPath);
	
	[DllImport("IxvoRix.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi, BestFitMapping=false, EntryPoint="DwvtSsoX")]
	private static extern Int64 CreateNewBinFile(	string fingerprintPath,
	                                             	string progName,
	                                             	[MarshalAs(UnmanagedType.Bool)] bool addDateTime);
	
	[DllImport("IxvoRix.dll", EntryPoint="jk5U0L8Y", CharSet=CharSet.Ansi)]
	private static extern Boolean closeCheckFile();

	#endregion
	
	#region Private members
	
	private static DateTime			_lastModify;
	private System.Threading.Timer	_timer		=	null;
	/// <summary>
	/// _cFileChecksum is the value ActivateProduct must return. _cLocalFileChecksum holds what it
	/// actually returned, and IsActivated compares the two.
	/// </summary>
	private static int				_cFileChecksum;
	private static int				_cLocalFileChecksum;
	/// <summary>
	/// Index 0 is filled by GetFPM and index 1 by GetLocalFPM. CheckLong compares the two entries
	/// of each array.
	/// </summary>
	private int[]					_fileChecksum	=	new int[2];
	private int[]					_localFileChecksum =    new int[2];
	private Random					_rand		=	new Random();
	/// <summary>
	/// Each timer tick sets this to a value in 0..9999.
	/// </summary>
	private int						_checkMod;
	/// <summary>
	/// Each tick sets this to a value in 10000..19999, so it can never equal _checkMod.
	/// </summary>
	private int						_timerDue	=	1;
	private int						_frameMod;
	private int						_randMod;
	private bool					_evilBit;
	private bool					_isDisposed;
	private static bool				_verified;
	
	static object lockObj0 = new object();
	static object lockObj1 = new object();
	/// <summary>
	/// This Mutex is static, so RefreshIfStale, OnCheckTimer and ExecuteBranch exclude each other
	/// across all instances. Because a Mutex is thread-affine, Unlock must run on the thread that
	/// called Lock.
	/// </summary>
	static Mutex _preventConcurrentCalls = new Mutex();
	
	#endregion
	
	#region CTR
	
	internal ProtectionGuard()
	{
		// These fields are static, so each new instance resets the activation state.
		// Random.Next(int.MaxValue) returns at most int.MaxValue - 1, so the seeded value never
		// equals the sentinel and IsActivated starts false.
		_cLocalFileChecksum = int.MaxValue;
		_cFileChecksum = _rand.Next(_cLocalFileChecksum);
		_lastModify = DateTime.Now;
		GetFPM();
		// The due time and the period are both 900000 ms, which matches the 900 seconds returned
		// by GetIntervalSeconds.
		_timer = new System.Threading.Timer(new TimerCallback(OnCheckTimer), null, 15 * 1000 * 60, 15 * 1000 * 60);
	}
	
	#endregion
	
	internal static int	GetIntervalSeconds()
	{
		return 60 * 15;
	}
	
	internal static string	GetProductId()
	{
		return "App.Fingerprints";
	}
	
	internal static bool GetVerified()
	{
		return _verified;
	}
	
	internal static void SetVerifiedState(bool createdValue)
	{
		_verified = createdValue;
	}
	
	internal void RegisterAssembly()
	{
		try {
			lock(lockObj1) {
				// The path is the app data path plus the product name and ".dpf". The section name
				// passed below is the same string that GetProductId returns.
				string fingerprintPath = PathUtil.GetAppDataPath() +
										 Application.ProductName + ".dpf";
				IntPtr ptr = Marshal.GetHINSTANCE(Assembly.GetExecutingAssembly().GetModules()[0]);
				InitSecurity(ptr, fingerprintPath, "App.Fingerprints");
			}
			// The snapshot in index 0 is retaken after the native setup, outside lockObj1.
			GetFPM();
		} catch (Exception exception) {
			ExceptionHandler.HandleException(exception);
		}
	}
	
	internal void ReleaseModule()
	{
		try {
			lock(lockObj1) {
				SecTimeWinIni();
			}
		} catch (Exception exception) {
			ExceptionHandler.HandleException(exception);
		}
	}

	internal static bool IsVerified()
	{
		return GetVerified();
	}
	
	internal static void SetVerified(bool createdValue)
	{
		SetVerifiedState(createdValue);
	}
	
	void Lock()
	{
		_preventConcurrentCalls.WaitOne();
	}

	void Unlock()
	{
		_preventConcurrentCalls.ReleaseMutex();
	}
	
	internal static string GetProductName()
	{
		return "App.Registration";
	}

	internal static string GetVersionString()
	{
		return "App.Registration.Name";
	}

	internal static bool ActivateLicense()
	{
		bool registered = false;
		lock(lockObj0) {
			// ActivateProduct is called only while the pair still differs. The activation succeeds
			// only when it returns exactly the seeded _cFileChecksum.
			if (IsActivated() == false) {
				_cLocalFileChecksum = ActivateProduct(GetProductName(), GetVersionString(), _cFileChecksum);
			}
			registered = IsActivated();
		}
		return registered;
	}

	internal static bool IsActivated()
	{
		return (_cLocalFileChecksum == _cFileChecksum);
	}
	
	internal static void DeactivateLicense()
	{
		lock(lockObj0) {
			if (IsActivated() == false) {
				CheckForFingerprintFile(GetProductName());
				_cLocalFileChecksum = int.MaxValue;
			}
		}
	}
	
	internal static bool CheckTrialState()
	{
		return closeCheckFile();
	}
	
	internal static long GetProductHash()
	{
		return CreateNewBinFile(Application.ProductName, Application.ProductVersion, true);
	}
	
	private static void ComputeLicenseParts(int first, int second, int third, ref int low, ref int high)
	{
		// lockObj0 serializes every BKL call in this class. The wrappers below log any exception
		// and return their default: an empty string, 0 or false.
		lock(lockObj0) {
			BKL.F3wV75bx(first, second, third, ref low, ref high);
		}
	}
	
	internal static string ReadLicenseText()
	{
		string text = string.Empty;
		try {
			lock(lockObj0) {
				text = BKL.FjBYGZ9d();
			}
		} catch (Exception exception) {
			ExceptionHandler.HandleException(exception);
		}
		return text;
	}
	
	internal static short ParseLicenseCode(string code)
	{
		short result = 0;
		try {
			lock(lockObj0) {
				result = BKL.yaJ0hYMz(code);
			}
		} catch (Exception exception) {
			ExceptionHandler.HandleException(exception);
		}
		return result;
	}
	
	internal static int GetHardwareId()
	{
		int id = 0;
		try {
			lock(lockObj0) {
				id = BKL.nRF3xXGW();
			}
		} catch (Exception exception) {
			ExceptionHandler.HandleException(exception);
		}
		return id;
	}
	
	internal static bool CheckHardwareLock()
	{
		bool locked = false;
		try {
			lock(lockObj0) {
				BKL.KnKcZpG2(6322241, ref locked);
			}
		} catch (Exception exception) {
			ExceptionHandler.HandleException(exception);
		}
		return locked;
	}
	
	internal static bool IsLicenseValid()
	{
		return QueryLicenseValid();
	}
	
	internal static bool QueryLicenseValid()
	{
		lock(lockObj0) {
			// Unlike its neighbours, this call has no try block, so exceptions reach the caller.
			return BKL.fWNQs7ct();
		}
	}
	
	internal static bool ValidateRegistration(bool report)
	{
		bool result = false;
		try {
			lock(lockObj1) {
				// The result is true only when resource 15 reports registered and resource 0x7fff
				// does not. BinCheck and DoReport take lockObj1 again on the same thread, which
				// Monitor locks allow.
				bool flag = BinCheck(15);
				flag &= !BinCheck(0x7fff);
				if (flag && report) DoReport();
				result = flag;
			}
		} catch (Exception exception) {
			ExceptionHandler.HandleException(exception);
			// Any failure counts as not registered.
			result = false;
		}

		return result;
	}
	
	private static void DoReport()
	{
		// Both buffers are 64 spaces wide and are trimmed after the native call.
		string firstPart  = new string(' ', 64);
		string secondPart = new string(' ', 64);
		lock(lockObj1) {
			GetRegistrationName(firstPart, secondPart);
		}

		firstPart = firstPart.Trim();
		secondPart = secondPart.Trim();

		// Trimmed parts "A" and "B" give "A - B". If only one part is non-empty, that part is used
		// alone, and if both are empty the result is an empty string.
		string regName = null;
		if (firstPart != string.Empty) {
			regName = firstPart;
			if (secondPart != string.Empty) {
				regName += " - " + secondPart;
			}
		} else if (secondPart != string.Empty) {
			regName = secondPart;
		} else {
			regName = string.Empty;
		}
		
		Settings.Instance().RegName = regName;
	}

	private static bool BinCheck(short resource)
	{
		bool sRegistred = false;
		
		try {
			short registred = 0;
			lock(lockObj1) {
				FPIniWeight(resource, ref registred);
			}
			// Any non-zero output counts as registered. A native exception is logged and gives
			// false.
			sRegistred = (registred != 0);
		} catch (Exception exception) {
			ExceptionHandler.HandleException(exception);
		}
		return sRegistred;
	}
	
	internal static bool IsStateActive()
	{
		lock(lockObj1) {
			return FProtOk() != 0;
		}
	}
	
	internal void RefreshIfStale()
	{
		Lock();
		try {
			// The staleness threshold is drawn anew on every call and lies between 10 and 20
			// minutes.
			if (_lastModify.AddMinutes(10.0 + 10.0 * _rand.NextDouble()).CompareTo(System.DateTime.Now) < 0)
			{
				CheckShort();
				// The timestamp is updated only after CheckShort returns without throwing.
				// Exceptions are swallowed, and the mutex is still released.
				_lastModify = System.DateTime.Now;
			}
		} catch {
		} finally {
			Unlock();
		}
	}
	
	private void OnCheckTimer(object state)
	{
		Lock();
		try {
			_checkMod = _rand.Next(0, 10000);
			_timerDue	   = _rand.Next(10000, 20000);
			// Fills index 1 of both checksum arrays, so that CheckLong can compare them with the
			// constructor's snapshot.
			GetLocalFPM();
			CheckLong();
		} catch {
			// ignore all exceptions
		}
		finally {
			Unlock();
		}
	}
	
	private void GetFPM()
	{
		string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		CheckRinteg(path, ref _fileChecksum[0], ref _localFileChecksum[0]);
	}

	private void GetLocalFPM()
	{
		string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		CheckXinteg(path, ref _fileChecksum[1], ref _localFileChecksum[1]);
	}
	
	private void CheckShort()
	{
		string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		CheckSinteg(path, _fileChecksum[0], _localFileChecksum[0], new ResultHandler(CheckResult));
	}
	
	private void CheckResult(short result)
	{
		// Once a non-zero result has been seen, _evilBit stays set, so every later callback also
		// sets the verified flag.
		if ((result != 0) || (_evilBit))
		{
			_evilBit = true;
			SetVerifiedState(true);
		}
	}

	private void CheckLong()
	{
		try	{
			slocker.Instance().Enter();
			// The default outcome is the mismatch, because _frameMod starts as _timerDue.
			_frameMod = _timerDue;
			_randMod = _checkMod;
			if (ActivateLicense()) {
				// After a successful activation IsActivated is true, so _frameMod becomes
				// _checkMod.
				_frameMod = IsActivated() ? _checkMod : _timerDue;
				_randMod = IsActivated() ? _timerDue : _checkMod;
			} else {
				// When activation fails, the code falls back to FProtOk together with resource 15
				// of FPIniWeight.
				if (FProtOk() != 0) {
					short num = 0;
					FPIniWeight(15, ref num);
					_frameMod = (num != 0) ? _checkMod : _timerDue;
					_randMod = (num == 0) ? _checkMod : _timerDue;
				}
			}
			// Any difference between the two snapshots in either checksum array forces _frameMod
			// back to _timerDue, overriding the earlier result.
			_frameMod	  = (_fileChecksum[0] == _fileChecksum[1]) ? _frameMod : _timerDue;
			_randMod	  = (_fileChecksum[0] != _fileChecksum[1]) ? _checkMod : _randMod;
			_frameMod	  = (_localFileChecksum[0] == _localFileChecksum[1]) ? _frameMod : _timerDue;
			_randMod	  = (_localFileChecksum[0] != _localFileChecksum[1]) ? _checkMod : _randMod;
		} catch (Exception exception) {
			ExceptionHandler.HandleException(exception);
		}
		finally {
			slocker.Instance().Exit();
		}
	}

	internal void ExecuteBranch(SlotAction InTime, SlotAction TooLate)
	{
		Lock();
		try	{
			// Before the first timer tick, _checkMod and _frameMod are both still 0, so InTime
			// runs.
			if (_checkMod == _frameMod) {
				InTime();
			} else {
				TooLate();
			}
		} catch  {
		} finally {
			Unlock();
		}
	}
	
	private bool IsAdministratorOrDebug()
	{
		// Returns true only when no debugger is attached and IsUserAnAdmin does not return 1.
		return ((!Debugger.IsAttached) && (NativeMethods.IsUserAnAdmin() != 1));
	}
	
	internal delegate void SlotAction();
	internal delegate void ResultHandler(short result);
	
	#region IDisposable interface

	/// <summary>
	/// Освобождает управляемые и неуправляемые ресурсы.
	/// </summary>
	public void Dispose()
	{	
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Освобождает управляемые и неуправляемые ресурсы.
	/// </summary>
	/// <param name="disposing">Освобождать управляемые ресурсы.</param>
	protected void Dispose(bool disposing)
	{
		// A second call does nothing, because _isDisposed is set on the first.
		if (this._isDisposed != true)
		{
			if (disposing)
			{
				_timer.Dispose();
				_preventConcurrentCalls.Close();
			}
			_isDisposed = true;
		}
	}

	#endregion
}
