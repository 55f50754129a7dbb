namespace PrideRia.Services.UI
{
	/// <summary>
	/// This class represents an Item in the ListBoxEx
	/// </summary>
	/// <typeparam name="T">Any data type</typeparam>
	public class ListItemEx<T>
	{
		/// <summary>
		/// ToString returns this text, and a ListBox uses that for display.
		/// </summary>
		public string ItemString;	// text displayed in the ListBox
		public T ItemData;			// for access in code
		/// <summary>
		/// Left at default(T) when the two-argument constructor is used.
		/// </summary>
		public T ItemData2;			// for access in code

		/// <summary>
		/// Constructs new ListItemEx
		/// </summary>
		/// <param name="itemString">text displayed in the ListBox</param>
		/// <param name="itemData">data, e.g. file name, filter ID</param>
		public ListItemEx(string itemString, T itemData)
		{
			this.ItemString = itemString;
			this.ItemData = itemData;
		}

		/// <summary>
		/// Constructs new ListItemEx whose text is a message's name
		/// </summary>
		public ListItemEx(Messages message, T itemData) : this(message.ToString(), itemData)
		{
		}

		/// <summary>
		/// Constructs new ListItemEx with two T data fields
		/// </summary>
		/// <param name="itemString">text displayed in the ListBox</param>
		/// <param name="itemData">data, e.g. file name, filter ID</param>
		/// <param name="itemData2">data, e.g. file name, filter ID</param>
		public ListItemEx(string itemString, T itemData, T itemData2)
		{
			this.ItemString = itemString;
			this.ItemData = itemData;
			this.ItemData2 = itemData2;
		}

		public override string ToString()
		{
			return this.ItemString;
		}
	}
}
