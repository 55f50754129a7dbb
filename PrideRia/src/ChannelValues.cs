/// <summary>
/// Holds four independent integers with a getter and setter each; all start at zero and are stored
/// without checks.
/// </summary>
internal sealed class ChannelValues
{
	private int firstValue;
	private int secondValue;
	private int thirdValue;
	private int fourthValue;

	internal int GetFirstValue()
	{
		return firstValue;
	}

	internal void SetFirstValue(int value)
	{
		firstValue = value;
	}

	internal int GetSecondValue()
	{
		return secondValue;
	}

	internal void SetSecondValue(int value)
	{
		secondValue = value;
	}

	internal int GetThirdValue()
	{
		return thirdValue;
	}

	internal void SetThirdValue(int value)
	{
		thirdValue = value;
	}

	internal int GetFourthValue()
	{
		return fourthValue;
	}

	internal void SetFourthValue(int value)
	{
		fourthValue = value;
	}
}
