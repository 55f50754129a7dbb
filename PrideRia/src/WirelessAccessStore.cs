/*
 * Keeps a per-user list of allow or deny decisions, each keyed by a service and display-name pair.
 * The list is loaded once when the singleton is created and rewritten to disk after each change.
 * Unknown pairs prompt the user once, and the answer is stored. Deserialization goes through a
 * binder that limits which types the file may contain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using PrideRia.Domain.Audio;
using PrideRia.Services;

/// <summary>
/// Менеджер для работы с разрешениями WiFi-букета.
/// </summary>
sealed class WirelessAccessStore
{
	private static WirelessAccessStore _instance;
	private List<WirelessAccessItem> _accessList;
	private object _syncRoot = new object();
	
	WirelessAccessStore()
	{
		// A missing or unreadable file leaves an empty list.
		_accessList = LoadAccessListInternal();
	}
	
	internal static WirelessAccessStore GetInstance()
	{
		if (_instance == null) {
			_instance = new WirelessAccessStore();
		}
		return _instance;
	}

	internal List<WirelessAccessItem> GetItems()
	{
		// Returns the live list, not a copy, so changes made through it bypass _syncRoot and are
		// not saved.
		return _accessList;
	}
	
	internal bool IsAllowed(string service, string name, string address)
	{
	    string serv = service;
	    string disp = name;
		// Only service and name form the key. The address appears solely in the prompt text.
		int pos = _accessList.FindIndex(delegate(WirelessAccessItem x) {
				return x.service == serv && x.displayName == disp;
			});

		if (pos == -1) {
			string text = string.Format(Resources2.StringResource220(), disp, address);
			DialogResult dr = MessageBox.Show(text, ResourceStrings.GetString(-782349683), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0, WinFormSupport.HelpUrl, HelpNavigator.Topic, ResourceStrings.GetString(-782273167));
			bool res = (dr == DialogResult.Yes);
			
			// The answer is persisted, so the same pair is not asked about again.
			SetAllowed(serv, disp, res);
			return res;
		}

		return _accessList[pos].allow;
	}
	
	internal void SetAllowed(string serv, string disp, bool allow)
	{
		lock (_syncRoot) {
			int pos = _accessList.FindIndex(delegate(WirelessAccessItem x) {
					return x.service == serv && x.displayName == disp;
				});
			
			if (pos == -1) {
				_accessList.Add(new WirelessAccessItem(serv, disp, allow));
			} else {
				_accessList[pos].allow = allow;
			}
		}
		// The save runs outside this lock, but SaveAccessListInternal takes _syncRoot itself.
		SaveAccessListInternal(_accessList);
	}
	
	internal void Remove(WirelessAccessItem item)
	{
        lock (_syncRoot) {
            string service     = item.service;
		    string displayName = item.displayName;

            // Matching is by key, not by reference, so an equal-key copy removes the stored entry.
            // The file is saved only when something was removed.
            int pos  = _accessList.FindIndex(delegate(WirelessAccessItem x) {
					    return x.service == service && x.displayName == displayName;
				    });

		    if (pos != -1) {
			    _accessList.RemoveAt(pos);
			    SaveAccessListInternal(_accessList);
		    }
        }
	}


	private List<WirelessAccessItem> LoadAccessListInternal()
	{
		List<WirelessAccessItem> list = new List<WirelessAccessItem>();
		try {
			lock(_syncRoot) {
				string path = PathUtil.GetUserDataPath() + Resources2.StringResource453();
				Stream stream = File.Open(path, FileMode.Open);
				using (stream) {
					BinaryFormatter b = new BinaryFormatter();
					b.Binder = new AccessListBinder();
					list = (List<WirelessAccessItem>)b.Deserialize(stream);
				}
			}
		} catch (FileNotFoundException) {
		} catch (Exception exc) {
			ExceptionHandler.HandleException(exc);
		}

		return list;
	}
	
	private void SaveAccessListInternal(List<WirelessAccessItem> list)
	{
		try {
			lock(_syncRoot) {
				string path = PathUtil.GetUserDataPath() + Resources2.StringResource453();
				// FileMode.Create truncates an existing file, so the whole list is rewritten each
				// time.
				using (Stream stream = File.Open(path, FileMode.Create)) {
					BinaryFormatter b = new BinaryFormatter();
					b.Serialize(stream, list);
				}
			}
		} catch (Exception exc) {
			ExceptionHandler.HandleException(exc);
		}
	}

	private sealed class AccessListBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type != null && IsPermitted(type)) {
				return type;
			}
			// The exception is caught in LoadAccessListInternal, which then returns an empty list.
			throw new SerializationException("Unexpected type in access list: " + typeName);
		}

		private static bool IsPermitted(Type type)
		{
			if (type.IsArray) {
				// Array types are checked through their element type.
				return IsPermitted(type.GetElementType());
			}
			// Allows the list type, strings, primitives, arrays of these, and any type from
			// WirelessAccessItem's own assembly.
			return type == typeof(List<WirelessAccessItem>) || type == typeof(string) || type.IsPrimitive
				|| type.Assembly == typeof(WirelessAccessItem).Assembly;
		}
	}
}
