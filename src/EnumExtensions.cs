using System;

public static class EnumExtensions
{
	public static int GetLength<T>()
	{
		return Enum.GetValues(typeof(T)).Length;
	}

	/// <summary>
	/// True when the two values share a set bit.
	/// </summary>
	public static bool IsSet<T>(this T value, T flag) where T : struct, Enum
	{
		return (Convert.ToInt64(value) & Convert.ToInt64(flag)) != 0;
	}
}
