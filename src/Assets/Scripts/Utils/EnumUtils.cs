using System;

public class EnumUtils
{
	// the number of values in an enum
	public static int EnumCount<T>()
	{
		return Enum.GetValues(typeof(T)).Length;
	}
}
