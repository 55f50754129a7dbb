using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using System.IO;

namespace PrideRia.Services
{
	/// <summary>
	/// Exposes common mail functionality provided by the Messaging API (MAPI) through
	/// an easy-to-use, strongly-typed object.
	/// </summary>
	/// <example>
	///		<code>
	///		MapiMailMessage msg = new MapiMailMessage("Hello!", "How are you?");
	///		msg.Recipients.Add("friend@domain.com");
	///		msg.Send();
	///		</code>
	/// </example>
	public class MapiMailMessage
	{
		#region sub-classes

		/// <summary>
		/// The type of <see cref="Recipient"/>
		/// </summary>
		public enum RecipientType
		{
			/// <summary>
			/// The recipient is on the To: line.
			/// </summary>
			To = 1,
			/// <summary>
			/// The recipient is on the CC: line.
			/// </summary>
			CC = 2,
			/// <summary>
			/// The recipient is on the BCC: line.
			/// </summary>
			BCC = 3
		}

		#endregion

		#region interop

		/// <summary>
		/// Platform-invoke entry point and the native structures it takes. Field order and types in
		/// the nested classes must stay as they are, because sequential layout maps them one-to-one
		/// onto the native memory.
		/// </summary>
		internal sealed class MapiNative
        {
			/// <summary>
			/// Creates a MAPI message.
			/// </summary>
			[DllImport("MAPI32.DLL", EntryPoint = "MAPISendMail")]
			internal static extern int MAPISendMail(IntPtr sess, IntPtr hwnd, MapiMessage msg, int flg, int rsv);

			/// <summary>
			/// Private constructor, since only static members are used.
			/// </summary>
			private MapiNative()
			{
			}

			/// <summary>
			/// Passed to MAPISendMail as a class, so it is marshaled by reference. Reordering,
			/// adding or removing fields shifts every later field in native memory.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
			internal sealed class MapiMessage
			{
				public int Reserved;
				public string Subject2;
				public string NoteText;
				public string MessageType;
				public string DateReceived;
				public string ConversationId;
				public int Flags;
				/// <summary>
				/// Left zero, so no sender is supplied and the mail client uses its own.
				/// </summary>
				public IntPtr Originator = IntPtr.Zero;
				public int RecipientCount;
				public IntPtr Recipients2 = IntPtr.Zero;
				public int FileCount;
				public IntPtr Files2 = IntPtr.Zero;
			}

			/// <summary>
			/// Written into an unmanaged array by RecipientBuffer, one entry per recipient. EntryId
			/// stays zero, so the client resolves the recipient from Name and Address.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
			internal sealed class MapiRecipient
			{
				public int Reserved;
				public int RecipientClass;
				public string Name;
				public string Address;
				public int EntryIdSize;
				public IntPtr EntryId = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Represents a file sent with an <see cref="MapiMailMessage"/>
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
        private sealed class FileDescriptor
		{
			/// <summary>
			/// Same layout rule as the MAPI structures; instances are copied into the array built
			/// by _CreateFilesPtr.
			/// </summary>
			public int Reserved;
			public int Flags;
			public int Position;
			public string PathName;
			public string FileName;
			public IntPtr FileType = IntPtr.Zero;
		}
		#endregion

		#region members

		private string _Subject;
		private string _Body;
		private RecipientCollection _Recipients;
		private ArrayList _Files;
		/// <summary>
		/// Set by the worker thread once the native message is built, just before the blocking
		/// call. The finished event is set after _Error holds the result.
		/// </summary>
		private ManualResetEvent _Evt_MapiStarted;
		private ManualResetEvent _Evt_MapiFinished;
		/// <summary>
		/// Written by the worker thread and read by ShowDialog only after the wait returns.
		/// </summary>
		private int _Error;

		#endregion

		#region construction

		/// <summary>
		/// Initializes a new instance of the <see cref="MapiMailMessage"/> class.
		/// </summary>
		public MapiMailMessage()
		{
			_Files = new ArrayList();
			_Recipients = new RecipientCollection();
			_Evt_MapiStarted = new ManualResetEvent(false);
			_Evt_MapiFinished = new ManualResetEvent(false);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MapiMailMessage"/> class.
		/// </summary>
		/// <param name="subject">The subject of the new message.</param>
		public MapiMailMessage(string subject) : this()
        {
            _Subject = subject;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="MapiMailMessage"/> class.
		/// </summary>
		/// <param name="subject">The subject of the new message.</param>
		/// <param name="body">The contents of the new message</param>
		public MapiMailMessage(string subject, string body) : this()
		{
			_Subject = subject;
			_Body = body;
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets or sets the subject of the message.
		/// </summary>
		public string Subject
		{
			get => _Subject;
			set => _Subject = value;
		}

		/// <summary>
		/// Gets or sets the content of the message.
		/// </summary>
		public string Body
		{
			get => _Body;
			set => _Body = value;
		}

		/// <summary>
		/// Gets the <see cref="Recipient"/> collection.
		/// </summary>
		public RecipientCollection Recipients => _Recipients;

		/// <summary>
		/// Gets the files attached to this message.
		/// </summary>
		public ArrayList Files => _Files;

		#endregion

		#region methods

		/// <summary>
		/// Shows the underlying mail client with the message completed.
		/// </summary>
		/// <returns>Returns <c>true</c> indicating successful completion. Returns <c>false</c> if the user choose to cancel the message.</returns>
		public bool ShowDialog()
		{
			// Both events are manual-reset, so they must be cleared or a second call would pass
			// straight through on the previous signals.
			_Evt_MapiStarted.Reset();
			_Evt_MapiFinished.Reset();
			_Error = 0;

			Thread t = new Thread(new ThreadStart(_ShowMail_ThreadProc));
			// A background thread does not keep the process alive at exit while the mail window is
			// still open.
			t.IsBackground = true;
			// The apartment can only be set before Start. The mail client's window is hosted on
			// this thread, not on the caller's.
			t.SetApartmentState(ApartmentState.STA);
			t.Start();

			_Evt_MapiStarted.WaitOne();
			// Waits at most 10000 ms. If the mail window is still open by then, the method returns
			// with _Error still 0, so the result is true.
			_Evt_MapiFinished.WaitOne(10000, false);

			// Any nonzero MAPI code gives false, including a user cancel.
			return _Error == 0;
		}
		/// <summary>
		/// Builds the native message, sends it and frees all unmanaged memory on this thread.
		/// </summary>
		void _ShowMail_ThreadProc(object oParam)
		{
			var msg = new MapiNative.MapiMessage();
			// The using block keeps the recipient array alive until MAPISendMail has returned.
			// Msg.Recipients2 points into it.
			using (RecipientCollection.RecipientBuffer d = _Recipients.CreateBuffer())
			{
				try
				{
					msg.Subject2 = _Subject;
					msg.NoteText = _Body;
					msg.Recipients2 = d.GetPointer();
					msg.RecipientCount = _Recipients.Count;
					// With no files, Files2 and FileCount stay zero. _CreateFilesPtr also returns zero
					// with a count of 0 for more than 100 files.
					if (_Files.Count > 0)
					{
						msg.Files2 = _CreateFilesPtr(out msg.FileCount);
					}
					
					// Signaled before the call, because MAPISendMail can block for as long as the mail
					// client is open.
					_Evt_MapiStarted.Set();
					
					// No session and no parent window handle are passed. A return of 0 means success.
					_Error = MapiNative.MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, 8, 0);
				}
				catch (DllNotFoundException)
				{
					_Error = 999;
				}
				catch (Exception)
				{
					_Error = 1;
				}
				finally
				{
					if (_Files.Count > 0)
					{
						// File descriptors are freed only after the native call no longer uses them.
						_DestroyFilesPtr(msg);
					}
				}
				
				if (_Error != 0)
				{
					_ShowError(_Error);
				}

				// Also signaled here, so ShowDialog does not wait forever when building failed.
				_Evt_MapiStarted.Set();
				// Set last, so ShowDialog reads the final error code unless its wait has already
				// timed out.
				_Evt_MapiFinished.Set();
			}
		}

		/// <summary>
		/// Each descriptor holds marshaled strings. DestroyStructure releases them before the block
		/// itself is freed.
		/// </summary>
		void _DestroyFilesPtr(MapiNative.MapiMessage msg)
		{
			if (msg.Files2 != IntPtr.Zero)
			{
				Type t = typeof(FileDescriptor);
				int size = Marshal.SizeOf(t);

				// Pointer arithmetic is done in long so it works for 32-bit and 64-bit pointers.
				long fp = (long) msg.Files2;
				for (int i = 0; i < msg.FileCount; i++)
				{
					Marshal.DestroyStructure((IntPtr) fp, t);
					fp += size;
				}

				Marshal.FreeHGlobal(msg.Files2);
			}
		}

		/// <summary>
		/// Allocates one unmanaged block of Count × descriptor size, e.g. 3 files × size bytes. The
		/// caller must release it with _DestroyFilesPtr. Returns zero with nFiles 0 for a null
		/// list, an empty list or more than 100 entries.
		/// </summary>
		IntPtr _CreateFilesPtr(out int nFiles)
		{
			nFiles = 0;
			if (_Files == null)
			{
				return IntPtr.Zero;
			}
			if (_Files.Count <= 0 || _Files.Count > 100)
			{
				return IntPtr.Zero;
			}

			Type t = typeof (FileDescriptor);
			int size = Marshal.SizeOf(t);
			IntPtr mem = Marshal.AllocHGlobal(_Files.Count*size);

			// One descriptor object is reused. StructureToPtr copies it, so each slot gets its own
			// strings.
			FileDescriptor f = new FileDescriptor();
			f.Position = -1;
			long ptr = (long) mem;
			string path;

			for (int i = 0 ; i < _Files.Count ; i++)
			{
				// Entries that are not strings become null here.
				path = _Files[i] as string;
				f.FileName = Path.GetFileName(path);
				f.PathName = path;

				// The memory is fresh from AllocHGlobal, so there is no old structure to destroy
				// (fDeleteOld false).
				Marshal.StructureToPtr(f, (IntPtr) ptr, false);

				ptr += size;
			}
            
			nFiles = _Files.Count;
			return mem;
		}

		/// <summary>
		/// Parameterless overload so the method fits the ThreadStart delegate.
		/// </summary>
		void _ShowMail_ThreadProc()
		{
			_ShowMail_ThreadProc(null);
		}

		/// <summary>
		/// Only traces the failure. An unlisted code leaves the text empty, but the number is still
		/// logged.
		/// </summary>
		void _ShowError(int nError)
		{
			string error = string.Empty;
			switch (nError)
			{
				case 1:
					error = "Unknown";
					break;
				case 2:
					error = "Not Supported";
					break;
				case 3:
					error = "App Memory";
					break;
				case 4:
					error = "Invalid Recips";
					break;
				case 5:
					error = "Invalid Session";
					break;
				case 6:
					error = "Type Not Supported";
					break;
				case 8:
					error = "Login Fail";
					break;
				case 9:
					error = "User Abort";
					break;
				case 10:
					error = "Disk Full";
					break;
				case 11:
					error = "Insufficient Memory";
					break;
				case 12:
					error = "Blk Too Small";
					break;
				case 13:
					error = "Too Many Sessions";
					break;
				case 14:
					error = "Too Many Files";
					break;
				case 15:
					error = "Too Many Recipients";
					break;
				case 16:
					error = "Attachment Not Found";
					break;
				case 17:
					error = "Attachment Open Fail";
					break;
				case 18:
					error = "Attachment Write Fail";
					break;
				case 19:
					error = "Unknown Recipient";
					break;
				case 20:
					error = "Bad RecipType";
					break;
				case 21:
					error = "No Messages";
					break;
				case 22:
					error = "Invalid Message ID";
					break;
				case 23:
					error = "Text Too Large";
					break;
				case 24:
					error = "Invalid Session";
					break;
				case 25:
					error = "Type Not Supported";
					break;
				case 26:
					error = "AMBIGUOUS_RECIPIENT";
					break;
				case 999:
					error = "Mapi Dll not found";
					break;
				case 998:
					error = "Invalid Recipient";
					break;
			}

			Trace.TraceError(string.Format("SendMail failed with error {0} (error code {1}).", error, nError));
		}

		#endregion
	}

	/// <summary>
	/// Defines a mail message recipient. In addition to its address, it also has
	/// a <see cref="Recipient.RecipientType"/>
	/// </summary>
	/// <seealso cref="RecipientCollection"/>
	public class Recipient
	{
		/// <summary>
		/// The address of the recipient
		/// </summary>
		public string Address;
		/// <summary>
		/// The display name of the recipient (optional)
		/// </summary>
		public string DisplayName;
		/// <summary>
		/// The type of recipient
		/// </summary>
		public MapiMailMessage.RecipientType RecipientType = MapiMailMessage.RecipientType.To;

		/// <summary>
		/// Initializes a new instance of the <see cref="Recipient"/> class.
		/// </summary>
		/// <param name="address">The address of the recipient.</param>
		public Recipient(string address)
		{
			Address = address;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Recipient"/> class.
		/// </summary>
		/// <param name="address">The address of the recipient.</param>
		/// <param name="displayName">The display name of the recipient.</param>
		public Recipient(string address, string displayName)
		{
			Address = address;
			DisplayName = displayName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Recipient"/> class.
		/// </summary>
		/// <param name="address">The address of the recipient.</param>
		/// <param name="recipientType">The type of recipient.</param>
		public Recipient(string address, MapiMailMessage.RecipientType recipientType)
		{
			Address = address;
			RecipientType = recipientType;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Recipient"/> class.
		/// </summary>
		/// <param name="address">The address of the recipient.</param>
		/// <param name="displayName">The display name of the recipient.</param>
		/// <param name="recipientType">The type of recipient.</param>
		public Recipient(string address, string displayName, MapiMailMessage.RecipientType recipientType)
		{
			Address = address;
			DisplayName = displayName;
			RecipientType = recipientType;
		}

		/// <summary>
		/// With no display name, the address goes into Name and Address stays null. Otherwise both
		/// are set. RecipientClass takes the enum value 1 to 3.
		/// </summary>
		internal MapiMailMessage.MapiNative.MapiRecipient ToNative()
		{
			var rd = new MapiMailMessage.MapiNative.MapiRecipient();
			if (DisplayName == null)
			{
				rd.Name = Address;
			}
			else
			{
				rd.Name = DisplayName;
				rd.Address = Address;
			}
			rd.RecipientClass = (int) RecipientType;
			return rd;
		}
	}

	/// <summary>
	/// A strongly-typed collection of <see cref="Recipient"/> objects.
	/// </summary>
	/// <seealso cref="Recipient"/>
	public class RecipientCollection : CollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RecipientCollection"/> class.
		/// </summary>
		public RecipientCollection(){}

		/// <summary>
		/// Adds a Recipient object to this collection.
		/// </summary>
		/// <param name="value">A Recipient object to add to the collection.</param>
		public void Add(Recipient value)
		{
			List.Add(value);
		}
            
		/// <summary>
		/// Creates a Recipient object using the specified SMTP address and adds it to the collection.
		/// </summary>
		/// <param name="address">The SMTP address of the recipient to add.</param>
		public void Add(string address)
		{
			Add(new Recipient(address));
		}
            
		/// <summary>
		/// Creates a recipient object using the specified SMTP address and display name and adds it to the collection.
		/// </summary>
		/// <param name="address">The SMTP address of the recipient to add.</param>
		/// <param name="displayName">The display name of the recipient to add.</param>
		public void Add(string address, string displayName)
		{
			Add(new Recipient(address, displayName));
		}
            
		/// <summary>
		/// Creates a new recipient object using the specified SMTP address and recipient type and adds it to the collection.
		/// </summary>
		/// <param name="address">The SMTP address of the recipient to add.</param>
		/// <param name="recipientType">The recipient type of the recipient to be added.</param>
		public void Add(string address, MapiMailMessage.RecipientType recipientType)
		{
			Add(new Recipient(address, recipientType));
		}

		/// <summary>
		/// Creates a new recipient object using the specified SMTP address, display name and adds it to the collection.
		/// </summary>
		/// <param name="address">The SMTP address of the recipient to add.</param>
		/// <param name="displayName">The display name of the recipient to add.</param>
		/// <param name="recipientType">The recipient type of the recipient to be added.</param>
		public void Add(string address, string displayName, MapiMailMessage.RecipientType recipientType)
		{
			Add(new Recipient(address, displayName, recipientType));
		}

		/// <summary>
		/// Gets the <see cref="Recipient"/> object at the specified index.
		/// </summary>
		public Recipient this[int index] => (Recipient) List[index];

		/// <summary>
		/// The caller owns the returned buffer and must dispose it after the native call.
		/// </summary>
		internal RecipientBuffer CreateBuffer()
		{
			return new RecipientBuffer(this);
		}

		/// <summary>
		/// As a struct, a copy carries the same pointer, so only one copy may be disposed.
		/// </summary>
		internal struct RecipientBuffer : IDisposable
		{
			private IntPtr _Memory;
			private int _Count;

			public RecipientBuffer(RecipientCollection c)
			{
				_Count = c.Count;
				if (_Count > 0)
				{
					Type t = typeof(MapiMailMessage.MapiNative.MapiRecipient);
					int size = Marshal.SizeOf(t);
					// One block of Count × marshaled size. It stays zero for an empty collection.
					_Memory = Marshal.AllocHGlobal(_Count*size);
					long mem = (long) _Memory;
					// Enumeration follows index order, so slot i holds recipient i.
					foreach (Recipient r in c)
					{
						MapiMailMessage.MapiNative.MapiRecipient desc = r.ToNative();

						// Fresh memory, so there is nothing old to destroy (fDeleteOld false).
						Marshal.StructureToPtr(desc, (IntPtr) mem, false);
						mem += size;
					}
				}
				else
				{
					_Memory = IntPtr.Zero;
				}
			}

			public IntPtr GetPointer()
			{
				return _Memory;
			}

			public void Dispose()
			{
				// Fields are reset after freeing, so a second Dispose on the same instance does
				// nothing.
				if (_Memory != IntPtr.Zero)
				{
					Type t = typeof(MapiMailMessage.MapiNative.MapiRecipient);
					int size = Marshal.SizeOf(t);
					long mem = (long) _Memory;
					for (int i = 0; i < _Count; i++)
					{
						// Releases the strings marshaled into each entry before the block is
						// freed.
						Marshal.DestroyStructure((IntPtr) mem, typeof(MapiMailMessage.MapiNative.MapiRecipient));
						mem += size;
					}
					Marshal.FreeHGlobal(_Memory);
					_Memory = IntPtr.Zero;
					_Count = 0;
				}
			}
		}
	}
}
